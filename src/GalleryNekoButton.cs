/*
 * Backs one cat button in the gallery. A tap stores the cat as the player's selection, moves the
 * shared "CheckFrameN" cursor onto the button and dresses the gallery cat in its first equipment
 * entry. It then updates the name and profile image on GalleryManager and rebuilds the equipment
 * buttons. CheckSelectNeko puts the cursor on the button that matches the current selection while
 * the buttons are built.
 */
using UnityEngine;


public class GalleryNekoButton : MonoBehaviour {

    private GalleryManager galleryManager;
    private GameObject     checkCursor;
    ListIconMaker          listIconMaker;

    public NekoData.NekoId nekoId;

    void Awake () {
        galleryManager = FindObjectOfType<GalleryManager>();
        checkCursor    = GameObject.Find("CheckFrameN");
        listIconMaker = FindObjectOfType<ListIconMaker>();
    }

    public void CheckSelectNeko()
    {
        if(nekoId == PlayerDataManager.Instance.nekoId)
        {
            SetButtonTransform();
        } 
    }

    public void PushButton () {
        // This must come before Reload, because the equipment maker reads the selected nekoId to
        // choose which list to build.
        SetButtonID();
        SetButtonTransform();

        // Index 0 picks the cat's first equipment key, which the equipment maker always sets up as
        // a normal button.
        string key = EquipmentDataManager.Instance.GetEquipmentDataKey(nekoId,0);
        EquipmentData dat = EquipmentDataManager.Instance.GetEquipmentData(key);
        EquipmentManager.instance.SetGalleryAnimator(EquipmentManager.EQUIPSTATE.EQUIP_GALLERY,dat);

        NekoData data = NekoDataManager.Instance.GetNekoData(nekoId);
        galleryManager.nameText.text     = data.Name;
        galleryManager.nekoProfileImage.sprite = data.NekoGalleryProfileSprite;

        GalleryEquipButtonMaker equipMaker = FindObjectOfType<GalleryEquipButtonMaker>();
        equipMaker.Reload();
    }

    public void SetButtonID()
    {
        PlayerDataManager.Instance.SetSelectNeko(nekoId);
        galleryManager.nowNekoId = nekoId;
    }

    public void SetButtonTransform()
    {
        checkCursor.transform.localPosition = transform.localPosition;
        checkCursor.SetActive(true);
    }

    //指定した親オブジェクトの子要素を全て消す
    public static void DestroyChildObject(Transform parent_trans)
    {
        for (int i = 0; i < parent_trans.childCount; i++) {
            Destroy(parent_trans.GetChild(i).gameObject);
        }
    }
}
