/*
 * Refreshes the footer's small button and ticket-number image each time it is enabled, based on
 * the image id reported by the main scene's current state. Id 2 enables the button only while at
 * least one image-change ticket is held, and only id 4 shows the ticket-number image.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUtinekoTicket : MonoBehaviour
{
    [SerializeField] private Button _moveUtinekoMakeSceneButton;
    [System.NonSerialized]
    public int setImageId;
    private MainSceneManager mainSceneManager;
    private void Awake()
    {
        mainSceneManager = GameObject.FindObjectOfType<MainSceneManager>();
    }
    void Start()
    {

    }

    private void OnEnable()
    {
        TicketUpdate();
    }

    private void TicketUpdate()
    {
        // Both objects are found by hierarchy path on every refresh, which replaces the serialized
        // button reference.
        _moveUtinekoMakeSceneButton = GameObject.Find("FooterCanvas/SmallButton").GetComponent<Button>();
        GameObject ticketNumber = GameObject.Find("FooterCanvas/SmallButton").transform.Find("ImageTicketNum").gameObject;
        // With no current state nothing is changed, so the ticket image keeps its previous
        // visibility.
        if (mainSceneManager._nowState == null) { return; }
        setImageId = mainSceneManager._nowState.GetImageId();
        if (setImageId == 2) 
        {
            OtherItemData data = OtherItemDataManager.Instance.GetItemData(OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET);

            if (data.Count > 0)
            {
                _moveUtinekoMakeSceneButton.enabled = true;
            }
            else
            {
                _moveUtinekoMakeSceneButton.enabled = false;
            }
        }
        if (setImageId == 4)
        {
            ticketNumber.SetActive(true);
        }
        else
        {
            ticketNumber.SetActive(false);
        }
    }
}
