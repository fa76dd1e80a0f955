/*
 * Shows the player's image-ticket count in a Text, set in Start and rewritten every frame in
 * Update so that changes elsewhere appear immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageTicketNum : MonoBehaviour
{
    public Text text;
	// Use this for initialization
	void Start ()
    {
        OtherItemData data = OtherItemDataManager.Instance.GetItemData(OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET);
        text.text = data.Count.ToString();
	}
	
	// Update is called once per frame
	void Update ()
    {
        OtherItemData data = OtherItemDataManager.Instance.GetItemData(OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET);
        text.text = data.Count.ToString();
    }
}
