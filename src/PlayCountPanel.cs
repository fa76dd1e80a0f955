/*
 * On Awake, fills one entry per released cat in the play-count list. Each entry gets the cat's
 * standard sprite if it can be used, otherwise the unknown sprite, and its use count as text.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayCountPanel : MonoBehaviour {
    /// <summary> 解除されているネコではない場合に代わりに表示するSprite </summary>
    [SerializeField]
    private Sprite _unknownSprite;

    void Awake()
    {
        NekoData.NekoId[] nekoList = NekoDataManager.Instance.GetReleaseNekoList();
        Transform Content = transform.Find ("PaparMiddle/PlayCountMask/ContentPlayCount");
        List<Transform> countImageList = new List<Transform> ();
        //一度ここで変数に格納する。
        for (int i = 0; i < Content.childCount; i++)
        {
            countImageList.Add(Content.GetChild(i));
        }
        // Each cat index pairs with the child at the same index, so the content needs at least as
        // many children as released cats; extra children are left untouched.
        for(int count = 0;count < nekoList.Length; count++)
        {
            int playCount = PlayerDataManager.Instance.GetUseCountNeko(nekoList[count]);
            NekoData nekoData = NekoDataManager.Instance.GetNekoData(nekoList[count]);
            if(nekoData.CanUse)
            {
                countImageList[count].GetComponent<Image>().sprite = nekoData.GetStandardSprite();
            }
            else
            {
                countImageList[count].GetComponent<Image>().sprite = _unknownSprite;
            }
            // Uses the first Text found on the child or below it.
            countImageList[count].GetComponentInChildren<Text>().text = playCount.ToString();
        }
    }
}
