/*
 * Backs one equipment button in the gallery. A tap stores the button's equipment key and id, moves
 * the shared "CheckFrameE" cursor onto the button and dresses the gallery cat in that equipment.
 * Holding the button for defaultEventStartTime seconds opens the equipment detail panel through
 * GalleryManager. PushDown and PushUp must be wired to press and release so that Update can time
 * the hold.
 */
using UnityEngine;
using UnityEngine.UI;


public class GalleryEquipButton : MonoBehaviour {
    [SerializeField]
    private float defaultEventStartTime = 1f;
    private float eventStartTime;
    private bool  isPush;

    private GalleryManager galleryManager;
    private GameObject     checkCursor;


    public NekoData.NekoId nekoId;
    public int             equipId;
    public string          equipKey;

    private void Awake () {
        checkCursor = GameObject.Find("CheckFrameE");
        galleryManager = FindObjectOfType<GalleryManager>();

        eventStartTime = defaultEventStartTime;
    }

    //選択猫装備ならチェックフレームを押されたボタンの前に出す
    public bool CheckSelectEquip()
    {
        // Called by the button maker after creating the button, so the cursor starts on the
        // player's currently selected equipment.
        if(equipKey == PlayerDataManager.Instance.equipKey)
        {
            SetButtonTransform();
            return true;
        }    
        return false;
    }

    //猫装備を押したら猫を着替えさせる
	public void PushButton () {
        // SetButtonID must run before the lookup below, because the equipment data is read back
        // from the PlayerDataManager equipKey that it sets.
        SetButtonID();
        SetButtonTransform();

        string equipKey = PlayerDataManager.Instance.equipKey;
        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(equipKey);
		EquipmentManager.instance.SetGalleryAnimator(EquipmentManager.EQUIPSTATE.EQUIP_GALLERY, data);
	}

    public void SetButtonID()
    {
        galleryManager.nowEquipmentID = equipId;
        PlayerDataManager.Instance.SetSelectEquipKey(equipKey);
    }

    public void SetButtonTransform()
    {
        checkCursor.transform.localPosition = transform.localPosition;
        checkCursor.SetActive(true);
    }

    //猫装備を押した時の処理　入力が来た時に実行され、一定時間たったら詳細を表示する
    public void PushDown()
    {
        isPush = true;
    }

    //猫装備を離した時の処理　入力が来なくなったら実行され、時間をもとに戻す
    public void PushUp()
    {
        isPush = false;
        eventStartTime = defaultEventStartTime;
    }

    private void Update()
    {
        if (isPush)
        {
            // Example: with the default 1 s and 0.02 s frames, the panel opens on about the 51st
            // held frame. The timer is then reset and isPush cleared, so the panel opens once per
            // hold.
            eventStartTime -= Time.deltaTime;
            if (eventStartTime < 0)
            {
                eventStartTime = defaultEventStartTime;
                isPush = false;
                galleryManager.OpenEquipmentDetilePanel();
            }
        }
    }
}
