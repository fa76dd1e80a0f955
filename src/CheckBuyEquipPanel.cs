/*
 * Fills the buy confirmation from an EquipmentData, showing its sit sprite, name and price. Buy
 * then closes the current panel, checks the currency against that price, and either opens the
 * shortage notice or deducts the price, adds one to the item's owned count and plays the decide
 * sound. SetEquipment must be called before Buy, because Buy reads the stored data.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 服屋で服を買う前の確認のパネル. 服の絵と名前と値段 (ドニャツボウ) を出し, OK で払って服を手に入れる.
/// </summary>
public class CheckBuyEquipPanel : MonoBehaviour
{
    [SerializeField]
    private Image _equipImage;
    [SerializeField]
    private Text _nameText;
    [SerializeField]
    private Text _priceText;
    //ドニャツボウが足りないときのお知らせ
    [SerializeField]
    private GameObject _donyatsubouEmptyPanel;

    private EquipmentData _equipmentData;

    public void SetEquipment(EquipmentData data)
    {
        _equipmentData = data;
        _equipImage.sprite = data.GetSitSprite();
        _nameText.text = data.EquipName;
        _priceText.text = data.price.ToString();
    }

    //OK: 足りなければお知らせを出し, 足りれば払って服を手に入れる
    public void Buy()
    {
        PanelManager panelManager = FindObjectOfType<PanelManager>();
        // The panel is closed before the check, so it closes in both the shortage branch and the
        // purchase branch.
        panelManager.destroyPanel();
        if (!PurchasableCurrencyManager.instance.IsDonyatubouEnough(_equipmentData.price))
        {
            panelManager.MakeNoticePanel(_donyatsubouEmptyPanel);
            return;
        }
        // The price is spent by adding its negative to the currency.
        PurchasableCurrencyManager.instance.AddCurrency(-_equipmentData.price);
        EquipmentDataManager.Instance.AddEquipmentHasCount(_equipmentData.name, 1);
        AudioManager.instance.PlaySE("01_decide_1", false);

        //持っている服はもう買えない
        FindObjectOfType<ClothShopSceneManager>().rightBottomBigButton.interactable = false;
    }
}
