/*
 * Shows the price and name of the outfit picked in the clothing shop, using the selected key held
 * by the button maker. Enabling starts a coroutine that waits until the button maker is active and
 * enabled, and disabling tells the button maker to destroy its buttons. UpdateNekoSprite refreshes
 * the cat's equipment sprite and both labels, and InitializeText hides the name and resets the
 * price to "0".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClothShopEquipmentPanel : MonoBehaviour
{

    [SerializeField]
    private ClothShopEquipButtonMaker _equipButtonMaker;


    [SerializeField]
    private NowUtinekoInfoChanger _nekoInfo;

    [SerializeField]
    private Text _priceText;

    [SerializeField]
    private GameObject _clothTextObj;

    private void OnEnable()
    {
        StartCoroutine(Initialize());
    }

    private void OnDisable()
    {
        _equipButtonMaker.Destroy();
    }

    IEnumerator Initialize()
    {
        while (this._equipButtonMaker.isActiveAndEnabled == false)
        {
            yield return null;
        }
        
    }

    public void UpdateNekoSprite()
    {
        //値段更新
        _nekoInfo.ChangeEquipSprite(4, _equipButtonMaker._selectEquipKey);
        EquipmentData eData = EquipmentDataManager.Instance.GetEquipmentData(_equipButtonMaker._selectEquipKey);
        _priceText.text = eData.price.ToString();
        _clothTextObj.gameObject.SetActive(true);
        // The name object is activated on the line above first, because GetComponentInChildren
        // without includeInactive only finds components on active objects.
        Text text = _clothTextObj.GetComponentInChildren<Text>();
        text.text = eData.EquipName;
    }

    public void InitializeText()
    {
        _clothTextObj.gameObject.SetActive(false);
        _priceText.text = "0";
    }
}
