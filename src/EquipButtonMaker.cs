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
    private void OnEnable()
    {
        // Order matters: SearchDefault needs the list loaded by SetUp and the iconMaker found
        // here, and it sets nowGroupNum, which Create then reads.
        iconMaker = GameObject.Find("ListIconEquip").GetComponent<ListIconMaker>();
        SetUp();
        SearchDefault();
        iconMaker.Initialize();
        Create();
        Transform content = GameObject.Find("ContentEquip").transform;
        // Page width is betweenX times DrawNumGroup. Example: betweenX 200, DrawNumGroup 4 and
        // page 2 give x = -2 * 800 - 115 = -1715.
        float pageWidth = betweenX * iconMaker.DrawNumGroup;
        content.localPosition = new Vector3
        {
            x = -iconMaker.nowGroupNum * pageWidth - 115f
        };
    }

    public void SetUp()
    {
        // Loads the list for the current character and clears the selection and the page records.
        list = EquipmentDataManager.Instance.GetEquipmentDataList(PlayerDataManager.Instance.nekoId);
        selectEquipKey = string.Empty;
        createButtonList.Clear();
    }

    public void Destroy()
    {
        // Destroys every child button, then empties the list and lets iconMaker clean up; Unity
        // carries out the destruction at the end of the frame.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        list.Clear();
        iconMaker.Destroy();
    }

    public override void DestroyOldCreateButton()
    {
        // Create appends pages, so index 0 is the oldest. This throws if no page is recorded.
        List<EquipButton> page = createButtonList[0];
        for (int i = 0; i < page.Count; i++)
        {
            Destroy(page[i].gameObject);
        }
        createButtonList.RemoveAt(0);
    }

    public override void UpdateButtonCreate()
    {
        Create();
    }

    private void SearchDefault()
    {
        // Example: with DrawNumGroup 4, an equipped item at index 9 selects page 2. If nothing
        // matches, selectEquipKey stays empty and nowGroupNum keeps its previous value.
        int drawNumGroup = iconMaker.DrawNumGroup;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].name.Equals(PlayerDataManager.Instance.equipKey))
            {
                iconMaker.nowGroupNum = i / drawNumGroup;
                selectEquipKey = list[i].name;
            }
        }
    }

    private void Create()
    {
        List<EquipButton> page = new List<EquipButton>();
        for (int i = 0; i < _rowCount; i++)
        {
            // Slot index is page * _rowCount + i. Example: page 1 with _rowCount 4 gives indices 4
            // to 7.
            int index = iconMaker.nowGroupNum * _rowCount + i;
            if (index >= 0)
            {
                // Indices up to and including list.Count are built. The extra slot at list.Count
                // becomes the coming soon button.
                if (list.Count >= index)
                {
                    GameObject button = (GameObject)ButtonMake(baseObject, transform.position);
                    button.transform.SetParent(transform);
                    RectTransform rectTransform = button.GetComponent<RectTransform>();
                    // Each button sits at betweenX times its absolute index with y fixed at 10, so
                    // pages line up side by side inside the content.
                    rectTransform.localPosition = new Vector2(betweenX * index, 10f);
                    rectTransform.localScale = new Vector3(1f, 1f, 1f);
                    // Index 0 is always treated as equippable. Beyond that, an entry whose Count
                    // is 0 is shown as locked.
                    if (index == 0)
                    {
                        ProcessEquip(button, index);
                    }
                    else if (index == list.Count)
                    {
                        PrcessComingSoon(button);
                    }
                    else if (list[index].Count == 0)
                    {
                        ProcessLock(button, index);
                    }
                    else
                    {
                        ProcessEquip(button, index);
                    }
                    // baseObject must carry an EquipButton, Image and Button, which the styling
                    // methods read.
                    page.Add(button.GetComponent<EquipButton>());
                }
            }
        }
        // A page is recorded even when it produced no buttons, so each DestroyOldCreateButton call
        // removes exactly one page.
        createButtonList.Add(page);
    }

    private void ProcessEquip(GameObject obj, int num)
    {
        // Sprite, id and key come from the entry. ChangeChoiceButton then replaces the sprite if
        // this is the selected item.
        obj.GetComponent<Image>().sprite = list[num].GetNormalButtonSprite();
        obj.GetComponent<EquipButton>().nekoId = list[num].Id;
        obj.GetComponent<EquipButton>().equipKey = list[num].name;
        ChangeChoiceButton(obj);
    }

    public void ChangeChoiceButton(GameObject obj)
    {
        // Only the selected item changes. It gets its entry's select sprite, and its Button
        // component is disabled so it cannot be pressed again.
        if (obj.GetComponent<EquipButton>().equipKey == selectEquipKey)
        {
            EquipmentData equipmentData = EquipmentDataManager.Instance.GetEquipmentData(selectEquipKey);
            obj.GetComponent<Image>().sprite = equipmentData.GetSelectButtonSprite();
            obj.GetComponent<Button>().enabled = false;
        }
    }

    private void ProcessNeked(GameObject obj)
    {
        obj.GetComponent<Image>().sprite = nakedSprite;
        obj.GetComponent<EquipButton>().nekoId = PlayerDataManager.Instance.nekoId;
        obj.GetComponent<EquipButton>().equipKey = list[0].name;
    }

    private void ProcessLock(GameObject obj, int num)
    {
        // The marker is parented without keeping its world position, so it sits at its prefab's
        // local offset inside the button. The button stays visible but cannot be pressed.
        GameObject unknown = Instantiate(UnknownObject);
        unknown.transform.SetParent(obj.transform, false);
        obj.GetComponent<Button>().interactable = false;
        obj.GetComponent<Image>().sprite = list[num].GetNormalButtonSprite();
        obj.GetComponent<EquipButton>().nekoId = list[num].Id;
        obj.GetComponent<EquipButton>().equipKey = list[num].name;
    }

    private void PrcessComingSoon(GameObject obj)
    {
        // Coming soon buttons get no id or key.
        obj.GetComponent<Button>().interactable = false;
        obj.GetComponent<Image>().sprite = comingSoonSprite;
    }

    public EquipButton GetEquipButtonAsKey()
    {
        // Searches only the oldest recorded page and returns null if the selected key is not
        // there.
        List<EquipButton> page = createButtonList[0];
        foreach (EquipButton equipButton in page)
        {
            if (equipButton.equipKey.Equals(selectEquipKey))
            {
                return equipButton;
            }
        }
        return null;
    }

    [SerializeField]
    private int _rowCount;

    private float offsetX;

    [SerializeField]
    private Sprite nakedSprite;

    [SerializeField]
    private GameObject UnknownObject;

    [SerializeField]
    private Sprite comingSoonSprite;

    public GameObject baseObject;

    private List<EquipmentData> list;

    private ListIconMaker iconMaker;

    private List<List<EquipButton>> createButtonList = new List<List<EquipButton>>();

    public string selectEquipKey = string.Empty;
}
