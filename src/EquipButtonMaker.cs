/*
 * Builds the equipment selection buttons for the current character, one page at a time. On enable
 * it loads the equipment list, finds the page that holds the equipped item, initialises the shared
 * ListIconMaker, builds that page and shifts the content so the page is in view. Each later page
 * is built when an arrow button calls UpdateButtonCreate. Each page's buttons are stored as one
 * entry in createButtonList, so the oldest page can be destroyed from the front. Every button is
 * styled from the list entry at its index as equippable, locked or coming soon, and the equipped
 * item is drawn selected and disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipButtonMaker : ButtonMaker
{
    // Token: 0x0600155B RID: 5467 RVA: 0x000C91F0 File Offset: 0x000C73F0
    private void OnEnable()
    {
        // Order matters: SearchDefault needs the list loaded by SetUp and the iconMaker found
        // here, and it sets nowGroupNum, which Create then reads.
        this.iconMaker = GameObject.Find("ListIconEquip").GetComponent<ListIconMaker>();
        this.SetUp();
        this.SearchDefault();
        this.iconMaker.Initialize();
        this.Create();
        Transform transform = GameObject.Find("ContentEquip").transform;
        // Page width is betweenX times DrawNumGroup. Example: betweenX 200, DrawNumGroup 4 and
        // page 2 give x = -2 * 800 - 115 = -1715.
        float num = this.betweenX * (float)this.iconMaker.DrawNumGroup;
        transform.localPosition = new Vector3
        {
            x = -(float)this.iconMaker.nowGroupNum * num - 115f
        };
    }

    // Token: 0x0600155F RID: 5471 RVA: 0x000C952C File Offset: 0x000C772C
    public void SetUp()
    {
        // Loads the list for the current character and clears the selection and the page records.
        this.list = EquipmentDataManager.Instance.GetEquipmentDataList(PlayerDataManager.Instance.nekoId);
        this.selectEquipKey = string.Empty;
        this.createButtonList.Clear();
    }

    // Token: 0x06001560 RID: 5472 RVA: 0x000C9588 File Offset: 0x000C7788
    public void Destroy()
    {
        // Destroys every child button, then empties the list and lets iconMaker clean up; Unity
        // carries out the destruction at the end of the frame.
        for (int i = 0; i < base.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(base.transform.GetChild(i).gameObject);
        }
        this.list.Clear();
        this.iconMaker.Destroy();
    }

    // Token: 0x06001564 RID: 5476 RVA: 0x000C95D8 File Offset: 0x000C77D8
    public override void DestroyOldCreateButton()
    {
        // Create appends pages, so index 0 is the oldest. This throws if no page is recorded.
        List<EquipButton> list = this.createButtonList[0];
        for (int i = 0; i < list.Count; i++)
        {
            UnityEngine.Object.Destroy(list[i].gameObject);
        }
        this.createButtonList.RemoveAt(0);
    }

    // Token: 0x06001565 RID: 5477 RVA: 0x00005A15 File Offset: 0x00003C15
    public override void UpdateButtonCreate()
    {
        this.Create();
    }

    // Token: 0x06001566 RID: 5478 RVA: 0x000C9624 File Offset: 0x000C7824
    private void SearchDefault()
    {
        // Example: with DrawNumGroup 4, an equipped item at index 9 selects page 2. If nothing
        // matches, selectEquipKey stays empty and nowGroupNum keeps its previous value.
        int drawNumGroup = this.iconMaker.DrawNumGroup;
        for (int i = 0; i < this.list.Count; i++)
        {
            if (this.list[i].name.Equals(PlayerDataManager.Instance.equipKey))
            {
                this.iconMaker.nowGroupNum = i / drawNumGroup;
                this.selectEquipKey = this.list[i].name;
            }
        }
    }

    // Token: 0x06001567 RID: 5479 RVA: 0x000C96B4 File Offset: 0x000C78B4
    private void Create()
    {
        List<EquipButton> list = new List<EquipButton>();
        for (int i = 0; i < this._rowCount; i++)
        {
            // Slot index is page * _rowCount + i. Example: page 1 with _rowCount 4 gives indices 4
            // to 7.
            int num = this.iconMaker.nowGroupNum * this._rowCount + i;
            if (num >= 0)
            {
                // Indices up to and including list.Count are built. The extra slot at list.Count
                // becomes the coming soon button.
                if (this.list.Count >= num)
                {
                    GameObject gameObject = (GameObject)base.ButtonMake(this.baseObject, base.transform.position);
                    gameObject.transform.SetParent(base.transform);
                    RectTransform component = gameObject.GetComponent<RectTransform>();
                    // Each button sits at betweenX times its absolute index with y fixed at 10, so
                    // pages line up side by side inside the content.
                    component.localPosition = new Vector2(this.betweenX * (float)num, 10f);
                    component.localScale = new Vector3(1f, 1f, 1f);
                    // Index 0 is always treated as equippable. Beyond that, an entry whose Count
                    // is 0 is shown as locked.
                    if (num == 0)
                    {
                        this.ProcessEquip(gameObject, num);
                    }
                    else if (num == this.list.Count)
                    {
                        this.PrcessComingSoon(gameObject);
                    }
                    else if (this.list[num].Count == 0)
                    {
                        this.ProcessLock(gameObject, num);
                    }
                    else
                    {
                        this.ProcessEquip(gameObject, num);
                    }
                    // baseObject must carry an EquipButton, Image and Button, which the styling
                    // methods read.
                    list.Add(gameObject.GetComponent<EquipButton>());
                }
            }
        }
        // A page is recorded even when it produced no buttons, so each DestroyOldCreateButton call
        // removes exactly one page.
        this.createButtonList.Add(list);
    }

    // Token: 0x06001568 RID: 5480 RVA: 0x000C9830 File Offset: 0x000C7A30
    private void ProcessEquip(GameObject obj, int num)
    {
        // Sprite, id and key come from the entry. ChangeChoiceButton then replaces the sprite if
        // this is the selected item.
        obj.GetComponent<Image>().sprite = this.list[num].GetNormalButtonSprite();
        obj.GetComponent<EquipButton>().nekoId = this.list[num].Id;
        obj.GetComponent<EquipButton>().equipKey = this.list[num].name;
        this.ChangeChoiceButton(obj);
    }

    // Token: 0x0600156B RID: 5483 RVA: 0x000C98B0 File Offset: 0x000C7AB0
    public void ChangeChoiceButton(GameObject obj)
    {
        // Only the selected item changes. It gets its entry's select sprite, and its Button
        // component is disabled so it cannot be pressed again.
        if (obj.GetComponent<EquipButton>().equipKey == this.selectEquipKey)
        {
            EquipmentData equipmentData = EquipmentDataManager.Instance.GetEquipmentData(this.selectEquipKey);
            obj.GetComponent<Image>().sprite = equipmentData.GetSelectButtonSprite();
            obj.GetComponent<Button>().enabled = false;
        }
    }

    // Token: 0x06001569 RID: 5481 RVA: 0x000C98FB File Offset: 0x000C7AFB
    private void ProcessNeked(GameObject obj)
    {
        obj.GetComponent<Image>().sprite = this.nakedSprite;
        obj.GetComponent<EquipButton>().nekoId = PlayerDataManager.Instance.nekoId;
        obj.GetComponent<EquipButton>().equipKey = this.list[0].name;
    }

    // Token: 0x0600156A RID: 5482 RVA: 0x000C9938 File Offset: 0x000C7B38
    private void ProcessLock(GameObject obj, int num)
    {
        // The marker is parented without keeping its world position, so it sits at its prefab's
        // local offset inside the button. The button stays visible but cannot be pressed.
        GameObject gameObject = UnityEngine.Object.Instantiate(this.UnknownObject);
        gameObject.transform.SetParent(obj.transform, false);
        obj.GetComponent<Button>().interactable = false;
        obj.GetComponent<Image>().sprite = this.list[num].GetNormalButtonSprite();
        obj.GetComponent<EquipButton>().nekoId = this.list[num].Id;
        obj.GetComponent<EquipButton>().equipKey = this.list[num].name;
    }

    // Token: 0x0600156C RID: 5484 RVA: 0x000C98C3 File Offset: 0x000C7AC3
    private void PrcessComingSoon(GameObject obj)
    {
        // Coming soon buttons get no id or key.
        obj.GetComponent<Button>().interactable = false;
        obj.GetComponent<Image>().sprite = this.comingSoonSprite;
    }

    // Token: 0x0600156D RID: 5485 RVA: 0x000C9AA0 File Offset: 0x000C7CA0
    public EquipButton GetEquipButtonAsKey()
    {
        // Searches only the oldest recorded page and returns null if the selected key is not
        // there.
        List<EquipButton> list = this.createButtonList[0];
        foreach (EquipButton equipButton in list)
        {
            if (equipButton.equipKey.Equals(this.selectEquipKey))
            {
                return equipButton;
            }
        }
        return null;
    }

    // Token: 0x04001CE4 RID: 7396
    [SerializeField]
    private int _rowCount;

    // Token: 0x04001CE5 RID: 7397
    private float offsetX;

    // Token: 0x04001CE6 RID: 7398
    [SerializeField]
    private Sprite nakedSprite;

    // Token: 0x04001CE7 RID: 7399
    [SerializeField]
    private GameObject UnknownObject;

    // Token: 0x04001CE8 RID: 7400
    [SerializeField]
    private Sprite comingSoonSprite;

    // Token: 0x04001CE9 RID: 7401
    public GameObject baseObject;

    // Token: 0x04001CEA RID: 7402
    private List<EquipmentData> list;

    // Token: 0x04001CEB RID: 7403
    private ListIconMaker iconMaker;

    // Token: 0x04001CEC RID: 7404
    private List<List<EquipButton>> createButtonList = new List<List<EquipButton>>();

    // Token: 0x04001CED RID: 7405
    public string selectEquipKey = string.Empty;
}
