/*
 * Confirmation panel for buying the premium currency: SetUpPanel records the purchase key and
 * shows the amount and yen price, and Buy passes that key to the purchase manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckBuyDonyatsuPanel : MonoBehaviour
{
    [SerializeField]
    private Text DonyatsuCountText;

    [SerializeField]
    private Text RequireYenText;

    /// <summary>
    /// Stays empty until SetUpPanel runs, so Buy must come after it.
    /// </summary>
    private string PurchaseKey = string.Empty;

    public static Welletec8MapData priceTable = null;
    public void SetUpPanel(int donyatsuCount, int requireYen, string purchaseKey)
    {
        PurchaseKey = purchaseKey;

        DonyatsuCountText.text = donyatsuCount.ToString();
        RequireYenText.text = "￥" + requireYen.ToString();

        // A price from the shared static table replaces the passed price when an entry's key
        // equals the purchase key; with no match, the price set above remains.
        if (priceTable != null && priceTable.maplist != null)
        {
            foreach (Welletec8MapData.PairData data in priceTable.maplist)
            {
                if (data.key == purchaseKey)
                {
                    RequireYenText.text = "￥" + data.value;
                    break;
                }
            }
        }
        else
        {
            RequireYenText.text = "￥" + requireYen.ToString();
        }
    }
    
    public void Buy()
    {
        PurchasableCurrencyManager.instance.Buy(PurchaseKey);
    }
}
