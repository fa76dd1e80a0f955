/*
 * Each time this object is enabled, it clears the selection, disables the shop's buy button and
 * makes one button per outfit of the rarity chosen in ClothShopSceneManager. The buttons are laid
 * out as a grid under this transform. Clicking one stores its key, refreshes the cat preview and
 * enables buying only for an outfit with a count of 0. Destroy removes the child buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 服屋の服のボタンを作る. 選んだレアリティのウチネコの服 (はだかは除く) を並べ, 押すとその服を試着させる.
/// </summary>
public class ClothShopEquipButtonMaker : ButtonMaker
{
    [SerializeField]
    private GameObject _baseObject;

    [SerializeField]
    private int _rowCount;

    //選んでいる服のキー
    public string _selectEquipKey = string.Empty;

    private void OnEnable()
    {
        _selectEquipKey = string.Empty;
        ClothShopSceneManager manager = FindObjectOfType<ClothShopSceneManager>();
        //服を選ぶまで買えない
        manager.rightBottomBigButton.interactable = false;

        List<EquipmentData> list = EquipmentDataManager.Instance.GetEquipmentDataByRarity(NekoData.NekoId.ID_UTINEKO, manager.selectRarity, false);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = (GameObject)ButtonMake(_baseObject, transform.position);
            obj.transform.SetParent(transform);
            // The column is i % _rowCount and the row is i / _rowCount, going downward. With
            // _rowCount = 3, i = 4 goes to (betweenX, -betweenY). _rowCount must not be 0.
            obj.GetComponent<RectTransform>().localPosition = new Vector2(i % _rowCount * betweenX, i / _rowCount * -betweenY);
            obj.GetComponent<Image>().sprite = list[i].GetNormalButtonSprite();

            // The item is copied to a local first, so each listener captures its own outfit.
            EquipmentData data = list[i];
            obj.GetComponent<Button>().onClick.AddListener(() => PushButton(data));
        }
    }

    //服のボタン: 試着して値段と名前を出す. 持っている服は買えない
    private void PushButton(EquipmentData data)
    {
        _selectEquipKey = data.name;
        FindObjectOfType<ClothShopEquipmentPanel>().UpdateNekoSprite();
        // The buy button follows the count of the outfit clicked last, so clicking an owned outfit
        // disables it again.
        FindObjectOfType<ClothShopSceneManager>().rightBottomBigButton.interactable = data.Count == 0;
    }

    public void Destroy()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
