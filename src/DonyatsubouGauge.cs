/*
 * Shows the purchasable currency count from PurchasableCurrencyManager in a child Text, setting it
 * once in Start and then rewriting it only on frames where the count has changed.
 */
using UnityEngine;
using UnityEngine.UI;

//課金通貨の所持数を表示するスクリプト
public class DonyatsubouGauge : MonoBehaviour {

	private Text text;
    private int prevDonyatsuCount;
    private int nowDonyatsuCount;

    // Use this for initialization
    void Start () {
        text = GetComponentInChildren<Text>();
        nowDonyatsuCount = PurchasableCurrencyManager.instance.currencyCount;
        text.text = nowDonyatsuCount.ToString();
    }
	
	// Update is called once per frame
	void Update () {
        // Keeping the last seen count means the label is rewritten only on a change: 10 then 10
        // leaves the text alone, while 10 then 12 sets "12".
        prevDonyatsuCount = nowDonyatsuCount;
        nowDonyatsuCount = PurchasableCurrencyManager.instance.currencyCount;

        if (prevDonyatsuCount != nowDonyatsuCount){
			text.text = nowDonyatsuCount.ToString();
        }
    }
}
