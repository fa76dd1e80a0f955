/*
 * Fills price labels from the shared price table. For each key in kk, the first matching entry's
 * value is written with a yen sign into the Text at the same index in ll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WelletecPrice : MonoBehaviour
{
    public List<Text> ll;
    public List<string> kk;

    //価格表は CheckBuyDonyatsuPanel が受け取ったもの
    static Welletec8MapData priceTable { get { return CheckBuyDonyatsuPanel.priceTable; } }

    // Use this for initialization
    void Start()
    {
        if (priceTable != null && priceTable.maplist != null)
        {
            // ll must have at least kk.Count entries. A key without a match leaves its label
            // unchanged, and with no table nothing is written.
            for (int i = 0; i < kk.Count; i++)
            {
                foreach (Welletec8MapData.PairData pair in priceTable.maplist)
                {
                    if (pair.key == kk[i])
                    {
                        ll[i].text = "￥" + pair.value;
                        break;
                    }
                }

            }
        }
    }

}
