/*
 * Shows one present's count as "x N" with the item sprite copied from the given PresentObject, and
 * GivePresent hands the claim back to that PresentObject, which applies the reward and removes it
 * from the stock.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneGetExplainPanel : MonoBehaviour
{
    public PresentObject presentObject;

    [SerializeField]
    private Text AmountText;

    [SerializeField]
    private Image itemImage;

    public void GivePresent()
    {
        presentObject.GivePresent();
    }

    public void SetPresentData(PresentObject obj)
    {
        presentObject = obj;
        PresentData dat = presentObject.dat;

        AmountText.text = "x " + dat.presentNum;
        itemImage.sprite = presentObject.GetPresentimage();
    }
}
