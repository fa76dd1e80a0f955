/*
 * Places a row of labels matching ItemKind, centred the same way as the purchase buttons. For each
 * kind, it uses hasItemPrefab showing the held count when that count is nonzero, and
 * needFishPrefab showing the price otherwise. itemList is filled once in Awake and kept. The
 * labels are built on enable, destroyed on disable and rebuilt by UpdateButton.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 購入可能か文字表示クラス
/// </summary>
public class ItemTextMaker : ButtonMaker
{
    /// <summary>
    /// countの数
    /// </summary>
    private enum prefabID
    {
        NONE, /** 0 */
        STOCK, /** 売り切れ */
    };

    /// <summary>
    /// 位置
    /// </summary>
    private Vector3 position;

    /// <summary>
    /// 購入できない時のprefab
    /// </summary>
    [SerializeField]
    public GameObject needFishPrefab;

    /// <summary>
    /// 購入できるときのprefab
    /// </summary>
    public GameObject hasItemPrefab;

    /// <summary>
    /// 選択しているアイテム
    /// </summary>
    public ItemData.ITEM_KIND[] ItemKind;

    /// <summary>
    /// 座標のオフセット
    /// </summary>
    private float offsetX;

    /// <summary>
    /// アイテムデータのみ
    /// </summary>
    private List<ItemData> itemList = new List<ItemData>();

    /// <summary>
    /// 初期化
    /// アイテムデータの取得
    /// </summary>
    private void Awake()
    {
        // This runs once per component and nothing clears itemList, so list positions keep
        // matching kind values for the life of the object.
        for (int i = (int)ItemData.ITEM_KIND.ITEM_JUMP_UP; i < (int)ItemData.ITEM_KIND.ITEM_MIKETU_MAX; i++)
        {
            var itemData = ItemDataManager.Instance.GetItemData((ItemData.ITEM_KIND)i);
            itemList.Add(itemData);
        }
    }

    /// <summary>
    /// 生成
    /// </summary>
    private void OnEnable()
    {
        // offsetX comes out the same on every pass. With 4 kinds it is 1.5, and with 5 kinds it is
        // 5/2 = 2. Label i is then placed at betweenX * (i - offsetX), centred on 0.
        for (int i = 0; i < ItemKind.Length; i++)
        {
            if (ItemKind.Length % 2 == 0)
            {
                offsetX = ItemKind.Length / 2 - 0.5f;
            }
            else
            {
                offsetX = ItemKind.Length / 2;
            }
            int num = (int)ItemKind[i];

            // A count of zero shows the price prefab. Any other count, including a negative one,
            // shows the count prefab.
            if (itemList[num].Count != 0)
            {
                ProcessHasItemPrefab(i, num);
            }
            else
            {
                ProcessNeedFishPrefab(i, num);
            }
        }
    }

    /// <summary>
    /// ボタン削除
    /// </summary>
    private void OnDisable()
    {
        DestroyItemButton();
    }

    /// <summary>
    /// ボタン削除
    /// </summary>
    private void DestroyItemButton()
    {
        // Destroys only the first ItemKind.Length children, which matches the number of labels one
        // build creates.
        for (int i = 0; i < ItemKind.Length; i++)
        {
            var obj = transform.GetChild(i);
            Object.Destroy(obj.gameObject);
        }
    }

    /// <summary>
    /// 外部から呼び出す再生成処理
    /// </summary>
    public void UpdateButton()
    {
        // The destroyed labels stay in the hierarchy until the frame ends. The new labels are
        // therefore appended after them, and GetChild(i) still returns an old one.
        DestroyItemButton();
        int buttonNum = ItemKind.Length;

        for (int i = 0; i < buttonNum; i++)
        {
            var obj = transform.GetChild(i).gameObject;
            var num = (int)ItemKind[i];

            if (itemList[num].Count != 0)
            {
                ProcessHasItemPrefab(i, num);
            }
            else
            {
                ProcessNeedFishPrefab(i, num);
            }
        }
    }

    /// <summary>
    /// 購入できない時のprefab生成
    /// </summary>
    private void ProcessNeedFishPrefab(int i, int itemNo)
    {
        // The two builders differ only in prefab and text: this one shows the price, and the other
        // shows the held count.
        var obj = Instantiate(needFishPrefab);
        obj.transform.parent = transform;
        var rect = obj.GetComponent<RectTransform>();
        rect.localPosition = new Vector2(betweenX * (i - offsetX), 0);
        rect.localScale = new Vector3(1, 1, 1);
        Text text = obj.GetComponentInChildren<Text>();
        text.text = itemList[itemNo].Price.ToString();
    }

    /// <summary>
    /// 購入できるときのprefab生成
    /// </summary>
    private void ProcessHasItemPrefab(int i, int itemNo)
    {
        var obj = Instantiate(hasItemPrefab);
        obj.transform.parent = transform;
        var rect = obj.GetComponent<RectTransform>();
        rect.localPosition = new Vector2(betweenX * (i - offsetX), 0);
        rect.localScale = new Vector3(1, 1, 1);
        Text text = obj.GetComponentInChildren<Text>();
        text.text = itemList[itemNo].Count.ToString();
    }
}
