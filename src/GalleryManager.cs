/*
 * Holds the gallery screen's shared references and selection: the name and profile image of the
 * cat shown, the cat and equipment ids written by the buttons, and the detail panel. Start fills
 * these from the player's selected cat and turns on the gallery animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryManager : MonoBehaviour {
    public NekoData.NekoId nowNekoId;       //現在選択されている猫ID
    public int             nowEquipmentID;  //現在選択されている猫装備
    public Text            nameText;        //表示する猫の名前
    public Image           nekoProfileImage;//表示する猫のプロフィール画像
    public GameObject      detailPanel;     //装備詳細を表示するパネル

    private void Start () {
        NekoData data = NekoDataManager.Instance.GetNekoData(PlayerDataManager.Instance.nekoId);
        nameText.text = data.Name;
        nekoProfileImage.sprite = data.NekoGalleryProfileSprite;
        EquipmentManager.instance.SetActiveAnimator(EquipmentManager.EQUIPSTATE.EQUIP_GALLERY, true);
        EquipmentManager.instance.NekoEquipmentAnimatorUpdate(EquipmentManager.EQUIPSTATE.EQUIP_GALLERY);
    }

    public void OpenEquipmentDetilePanel()
    {
        // Called by an equipment button after a long press.
        detailPanel.SetActive(true);
    }

}
