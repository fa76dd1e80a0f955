using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WelletecPrice : MonoBehaviour
{
    public List<Text> ll;
    public List<string> kk;

    //価格表は CheckBuyDonyatsuPanel が受け取ったもの
    static Welletec8MapData lyl { get { return CheckBuyDonyatsuPanel.lyl; } }

    // Use this for initialization
    void Start()
    {
        if (lyl != null && lyl.maplist != null)
        {
            for (int i = 0; i < kk.Count; i++)
            {
                foreach (Welletec8MapData.PairData xx in lyl.maplist)
                {
                    if (xx.key == kk[i])
                    {
                        ll[i].text = "￥" + xx.value;
                        break;
                    }
                }

            }
        }
    }

}
