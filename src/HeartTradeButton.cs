/*
 * Sends the player to the trade panel when their purchasable currency reaches
 * RequiredDonyatubouNum, otherwise to the purchase panel.
 */
using UnityEngine;
using UnityEngine.UI;
//	ハート屋さんボタン
//	押されたら　課金の幅を確認して交換画面か購入画面を出す
public class HeartTradeButton : MonoBehaviour  {

	public int RequiredDonyatubouNum;	//必要なドンヤツボウの数
	public GameObject tradePanel;	//トレードできますか？画面
	public GameObject purchasePanel;	//購入画面
	void Start () {
		
	}
	
	void Update () {
		
	}

	public void CheckDonyatubouTrade()
	{
		//ドンヤツボウが必要数以上ならば取引画面へ
		if(PurchasableCurrencyManager.instance.currencyCount >= RequiredDonyatubouNum)
		{
			tradePanel.SetActive(true);
		}
		//ドンヤツボウが必要数より少なければ購入画面へ
		if((PurchasableCurrencyManager.instance.currencyCount < RequiredDonyatubouNum))
		{
			purchasePanel.SetActive(true);
		}
	}
}
