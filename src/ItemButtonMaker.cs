/*
 * Builds a centred row of purchase buttons under this object, one per entry in buttonList, plus an
 * optional disabled placeholder at the end. Enabling the object first refreshes the equipped-skill
 * flags on RunReadyManager, then loads item data into itemList, then creates the buttons.
 * Disabling destroys the buttons and empties itemList, so the next enable starts fresh. Each
 * button is put in one of two states. In the normal state it is interactable and isUse is cleared.
 * In the marked state isUse is set, the button is disabled and it gets an ImageYet overlay. The
 * item kind and RunReadyManager.hasSkill decide which state applies, and UpdateButton reapplies
 * these states to the existing children without recreating them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 購入時のアイテムボタン生成クラス
/// </summary>
public class ItemButtonMaker : ButtonMaker
{
    /// <summary>
    /// ボタンのGameObject
    /// </summary>
    public GameObject baseObject;

    /// <summary>
    /// 装備中にするスプライト
    /// </summary>
    [SerializeField]
    private Sprite yetSprite;

    /// <summary>
    /// 購入画面に表示するボタン
    /// </summary>
    [SerializeField]
    private ItemData.ITEM_KIND[] buttonList;

    /// <summary>
    /// アイテムに表示する文字のスクリプト
    /// </summary>
    [SerializeField]
    private ItemTextMaker itemTextMaker;

    /// <summary>
    /// アイテムデータのみ
    /// </summary>
    private List<ItemData> itemList = new List<ItemData>();

    /// <summary>
    /// 生成
    /// </summary>
    [SerializeField]
    private bool makeComingSoon;

    /// <summary>
    /// 生成
    /// </summary>
    [SerializeField]
    private Sprite itemComingSoonSprite;

    // Use this for initialization
    private void OnEnable()
    {
        // The order matters: hasSkill must be current before Create reads it, and SetUp must fill
        // itemList before Create indexes into it.
        RunReadyManager.Instance.SetEquipSkill();
        SetUp();
        Create();
    }

    private void OnDisable()
    {
        // Clears both the children and itemList. Without the clear, each re-enable would append
        // another full set to itemList.
        Destroy();
    }

    /// <summary>
    /// アイテムデータの取得
    /// </summary>
    public void SetUp()
    {
        // Appends one entry per kind in the range, so calling SetUp twice without Destroy leaves
        // duplicates. Later code indexes this list by a kind's integer value, so list position is
        // treated as the kind.
        for (int i = (int)ItemData.ITEM_KIND.ITEM_JUMP_UP; i < (int)ItemData.ITEM_KIND.ITEM_MIKETU_MAX; i++)
        {
            var itemData = ItemDataManager.Instance.GetItemData((ItemData.ITEM_KIND)i);
            itemList.Add(itemData);
        }
    }

    /// <summary>
    /// ボタン削除
    /// </summary>
    private void Destroy()
    {
        // Object.Destroy takes effect after the current frame, so childCount does not change
        // during the loop and every child is reached.
        for (int i = 0; i < transform.childCount; i++)
        {
            Object.Destroy(transform.GetChild(i).gameObject);
        }
        itemList.Clear();
    }

    /// <summary>
    /// 購入画面に表示するボタンを生成
    /// </summary>
    private void Create()
    {
        int buttonNum = buttonList.Length;
        if (makeComingSoon)
        {
            buttonNum++;
        }

        for (int i = 0; i < buttonNum; i++)
        {
            // offset centres the row on x = 0 using integer halving. With 4 buttons, offset is 4/2
            // - 0.5 = 1.5, giving positions -1.5, -0.5, 0.5 and 1.5 times betweenX. With 3
            // buttons, offset is 3/2 = 1, giving positions -1, 0 and 1.
            float offset = 0;
            if (buttonNum % 2 == 0)
            {
                offset = buttonNum / 2 - 0.5f;
            }
            else
            {
                offset = buttonNum / 2;
            }

            //ボタン生成
            var obj = (GameObject)ButtonMake(baseObject, transform.position);
            obj.transform.SetParent(transform);
            var rect = obj.GetComponent<RectTransform>();
            // i is always below buttonNum here, so i % buttonNum is simply i.
            rect.localPosition = new Vector2(betweenX * (i % buttonNum - offset), 0);
            rect.localScale = new Vector3(1, 1, 1);

            // The placeholder is the extra last slot. Returning ends the loop, which was on its
            // final pass anyway, and skips the item wiring, since the placeholder has no
            // buttonList entry.
            if (makeComingSoon && i == buttonNum - 1)
            {
                obj.GetComponent<Image>().sprite = itemComingSoonSprite;
                obj.GetComponent<Button>().interactable = false;
                return;
            }
            // Links the button to its data, then picks its state. Kinds at or above
            // ITEM_EQUIPMENT_KIND_MAX always get the normal state. Lower kinds are marked when
            // hasSkill is set for them, and get the normal state otherwise.
            obj.GetComponent<ItemButton>().itemData = itemList[(int)buttonList[i]];

            //装備画面用
            if ((int)buttonList[i] >= (int)ItemData.ITEM_KIND.ITEM_EQUIPMENT_KIND_MAX)
            {
                ProcessNormalButton(obj, i);
            }
            else if (RunReadyManager.Instance.hasSkill[(int)buttonList[i]])
            {
                ProcessYetButton(obj, i);
            }
            else
            {
                ProcessNormalButton(obj, i);
            }
        }
    }

    private void MakeComingSoon()
    {
        
    }

    /// <summary>
    /// 外部から呼び出す再生成処理
    /// </summary>
    public void UpdateButton()
    {
        // Reapplies states in place. Child i is taken to be the button that Create made for
        // buttonList[i], and itemList from the last SetUp is reused. Any placeholder is left alone
        // because the loop stops at buttonList.Length.
        RunReadyManager.Instance.SetEquipSkill();
        int buttonNum = buttonList.Length;

        for (int i = 0; i < buttonNum; i++)
        {
            var obj = transform.GetChild(i).gameObject;

            if ((int)buttonList[i] >= (int)ItemData.ITEM_KIND.ITEM_EQUIPMENT_KIND_MAX)
            {
                ProcessNormalButton(obj, i);
            }
            else if (RunReadyManager.Instance.hasSkill[(int)buttonList[i]])
            {
                ProcessYetButton(obj, i);
            }
            else
            {
                ProcessNormalButton(obj, i);
            }
        }
    }

    /// <summary>
    /// 通常時のボタンスプライトを変更
    /// </summary>
    /// <param name="obj">現在インスタンス化したボタン</param>
    /// <param name="num">ボタン管理ナンバー</param>
    private void ProcessNormalButton(GameObject obj, int num)
    {
        // Clears isUse for this kind, re-enables the button and copies the item's IsUse onto its
        // ItemButton.
        RunReadyManager.Instance.isUse[(int)buttonList[num]] = false;
        obj.GetComponent<Image>().sprite = itemList[(int)buttonList[num]].GetNormalButtonSprite();
        obj.GetComponent<Button>().interactable = true;

        //購入画面の処理
        var itemButton = obj.GetComponent<ItemButton>();
        itemButton.kind = buttonList[num];
        itemButton.IsUse = itemList[(int)buttonList[num]].IsUse;
        var yetIcon = obj.transform.Find("ImageYet");

        if (yetIcon != null)
        {
            // Destroy is deferred, so the overlay is also detached at once. Otherwise a later
            // Find("ImageYet") in the same frame would still see it.
            Destroy(yetIcon.gameObject);
            yetIcon.parent = null;
        }
    }

    /// <summary>
    /// 選択時や装備時のボタンスプライトを変更
    /// </summary>
    /// <param name="obj">現在インスタンス化したボタン</param>
    /// <param name="num">ボタン管理ナンバー</param>
    private void ProcessYetButton(GameObject obj, int num)
    {
        // isUse is set on every call, but the overlay and the rest of the setup run only when the
        // button has no ImageYet child yet. Repeat calls therefore leave an already marked button
        // unchanged.
        RunReadyManager.Instance.isUse[(int)buttonList[num]] = true;

        var baseRect = baseObject.GetComponent<RectTransform>();

        //１つ目の装備画像を生成し、ボタンにくっつける
        Transform yetIcon = obj.transform.Find("ImageYet");

        if (yetIcon == null)
        {
            GameObject yetIconObject = new GameObject("ImageYet");
            Image image = yetIconObject.AddComponent<Image>();
            image.sprite = yetSprite;
            // The overlay copies the button's world position and scale and baseObject's size. It
            // ends up as a child of the button, which is where Find("ImageYet") looks for it.
            yetIconObject.transform.parent = transform;
            yetIconObject.transform.position = obj.transform.position;
            yetIconObject.transform.localScale = obj.transform.localScale;
            yetIconObject.GetComponent<RectTransform>().sizeDelta = new Vector2(baseRect.sizeDelta.x, baseRect.sizeDelta.y);
            yetIconObject.transform.parent = obj.transform;
            obj.GetComponent<Button>().interactable = false;
            obj.GetComponent<Image>().sprite = itemList[(int)buttonList[num]].GetNormalButtonSprite();

            //購入画面の処理
            var itemButton = obj.GetComponent<ItemButton>();
            itemButton.kind = buttonList[num];
            // An item that the ItemButton still has in use is handed to BackItem once its button
            // is disabled.
            if (itemButton.itemData.IsUse)
            {
                itemButton.BackItem();
            }
        }
    }
    /// <summary>
    /// スコアログ画面から戻った際に各アイテムボタンのスプライトを変更するメソッド
    /// </summary>
    public void ItemButtonInitAll()
    {
        // Searches every active ItemButton in the scene, not only this maker's children, and calls
        // BackItem on each one whose IsUse is set.
        var itemButtons = FindObjectsOfType(typeof(ItemButton)) as ItemButton[];
        foreach (ItemButton child in itemButtons)
        {
            if (child.IsUse)
            {
                child.BackItem();
            }
        }
    }
}
