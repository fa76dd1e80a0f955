/*
 * Shows the custom cat's equipment as pages of _rowCount by _columnCount buttons. On enable it
 * loads the equipment list and finds the equipped item, which sets the starting page and the
 * selected key. It then prepares iconMaker, builds that page, scrolls to it and asks the equipment
 * panel to refresh its cat sprite. Each page built is appended to createButtonList.
 * UpdateButtonCreate adds the page for the current nowGroupNum and DestroyOldCreateButton removes
 * the oldest, so the list holds pages in creation order. Unowned entries are disabled and covered
 * with UnknownObject, and the selected entry shows its select sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UtinekoEquipButtonMaker : ButtonMaker
{
    [SerializeField]
    private int _rowCount;

    [SerializeField]
    private int _columnCount;

    /// <summary>
    /// くりぬき時のスプライト
    /// </summary>
    [SerializeField]
    private Sprite _nakedSprite;

    /// <summary>
    /// 未取得の時に表示するObject
    /// </summary>
    [SerializeField]
    private GameObject UnknownObject;

    [SerializeField]
    private GameObject _baseObject;

    private List<EquipmentData> _list;

    /// <summary>
    /// 生成したボタンを保持しておくリスト
    /// </summary>
    private List<List<UtinekoEquipButton>> createButtonList = new List<List<UtinekoEquipButton>>();

    /// <summary>
    /// 選択している装備
    /// ScrollRectの位置決めでしてる
    /// </summary>
    public string selectEquipKey = string.Empty;

    [SerializeField]
    private UtinekoListIconMaker iconMaker;

    private void OnEnable()
    {
        SetUp();
        // SearchDefault must run before Create, because Create reads both the nowGroupNum and the
        // selectEquipKey that it sets.
        SearchDefault();
        iconMaker.SetCreateCount(_list.Count);
        iconMaker.Initialize();

        Create();

        var scroll = transform.parent;

        var nextPosition = betweenX * iconMaker.rowCount;
        var newPosition = new Vector3();
        // x is -(group * betweenX * rowCount) - 115, and y and z are 0. For example, group 2 with
        // betweenX 100 and rowCount 4 gives x = -915.
        newPosition.x = -(iconMaker.nowGroupNum * nextPosition) - 115;

        scroll.localPosition = newPosition;

        var equipmentPanel = FindObjectOfType<UtinekoEquipmentPanel>();
        equipmentPanel.UpdateNekoSprite();
    }

    public void SetUp()
    {
        _list = EquipmentDataManager.Instance.GetEquipmentDataList(NekoData.NekoId.ID_UTINEKO);
        selectEquipKey = string.Empty;

        // Resets the page queue, so page 0 is the one built during this enable.
        createButtonList.Clear();
    }

    public void Destroy()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Object.Destroy(transform.GetChild(i).gameObject);
        }
        _list.Clear();
        iconMaker.Destroy();
    }

    public override void DestroyOldCreateButton()
    {
        // Removes the oldest page by destroying its buttons and removing its entry, which makes
        // the next page index 0. This throws if no page exists.
        List<UtinekoEquipButton> destroyList = createButtonList[0];
        for (int i = 0; i < destroyList.Count; ++i)
        {
            Destroy(destroyList[i].gameObject);
        }

        createButtonList.RemoveAt(0);
    }

    public override void UpdateButtonCreate()
    {
        Create();
    }

    public void SearchDefault()
    {
        for (int i = 0; i < _list.Count; ++i)
        {
            // If several entries match the equipped key, the last one wins. With no match,
            // nowGroupNum and selectEquipKey keep their earlier values.
            if (_list[i].name.Equals(PlayerDataManager.Instance.equipUtinekoKey))
            {
                iconMaker.nowGroupNum = i / iconMaker.DrawNumGroup;
                selectEquipKey = _list[i].name;
            }
        }
    }

    /// <summary>
    /// ボタンの生成
    /// </summary>
    private void Create()
    {
        List<UtinekoEquipButton> buttons = new List<UtinekoEquipButton>();

        int number = _rowCount * _columnCount;
        for (int i = 0; i < number; i++)
        {
            // With _rowCount 4 and _columnCount 2, a page holds 8. On group 1, slot 5 is entry 13,
            // placed at x = (13 % 4 + 1 * 4) * betweenX = 5 * betweenX and y = ((13 / 4) % 2) *
            // -betweenY = -betweenY. Entries past the end of _list are skipped, so the last page
            // can be short.
            int num = iconMaker.nowGroupNum * number + i;
            
            if (_list.Count <= num)
            {
                continue;
            }

            float xPosition = ((num % _rowCount)
                                    + ((num / number) * _rowCount)
                                    ) * betweenX;

            float yPosition = ((num / _rowCount) % _columnCount) * -betweenY;

            var obj = (GameObject)ButtonMake(_baseObject, transform.position);
            obj.transform.SetParent(transform);
            var rect = obj.GetComponent<RectTransform>();
            rect.localPosition = new Vector2(xPosition, yPosition);
            rect.localScale = new Vector3(1, 1, 1);

            // Entry 0 is always shown as available. Any other entry with a count of zero is shown
            // as unknown.
            if (num == 0)
            {
                ProcessEquip(obj, 0);
            }
            else if (_list[num].Count == 0)
            {
                ProcessUnknown(obj, num);
            }
            else
            {
                ProcessEquip(obj, num);
            }
            buttons.Add(obj.GetComponent<UtinekoEquipButton>());
        }
        createButtonList.Add(buttons);
    }

    private void ProcessEquip(GameObject obj, int num)
    {
        obj.GetComponent<Image>().sprite = _list[num].GetNormalButtonSprite();
        obj.GetComponent<UtinekoEquipButton>().equipKey = _list[num].name;
        ChangeChoiceButton(obj);
    }

    public void ChangeChoiceButton(GameObject obj)
    {
        // Only the button whose key equals selectEquipKey changes. It gets the select sprite, and
        // its Button component is disabled rather than just made non-interactable.
        var buttonKey = obj.GetComponent<UtinekoEquipButton>().equipKey;
        if (buttonKey == selectEquipKey)
        {
            var equipData = EquipmentDataManager.Instance.GetEquipmentData(selectEquipKey);
            obj.GetComponent<Image>().sprite = equipData.GetSelectButtonSprite();
            obj.GetComponent<Button>().enabled = false;
        }
    }

    /// <summary>
    /// 未取得の時のくりぬい処理
    /// </summary>
    private void ProcessUnknown(GameObject obj, int num)
    {
        var unknown = Instantiate(UnknownObject);
        // Passing false for worldPositionStays keeps the overlay's prefab layout relative to the
        // button.
        unknown.transform.SetParent(obj.transform, false);
        obj.GetComponent<Button>().interactable = false;
        obj.GetComponent<Image>().sprite = _list[num].GetNormalButtonSprite();
        obj.GetComponent<UtinekoEquipButton>().equipKey = _list[num].name;
    }

    public UtinekoEquipButton GetEquipButtonAsKey()
    {
        // Searches only the oldest page, and returns null when no button there has the selected
        // key.
        List<UtinekoEquipButton> buttons = createButtonList[0];

        foreach (var button in buttons)
        {
            if (button.equipKey.Equals(selectEquipKey))
            {
                return button;
            }
        }

        return null;
    }
}
