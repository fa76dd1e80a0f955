/*
 * Each time it is enabled, shows the name and gallery profile image of the cat selected in
 * PlayerDataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoProfilePanel : MonoBehaviour {

	[SerializeField]
	private Text nameText;
	[SerializeField]
	private Image nekoProfileImage;

	void OnEnable () {
		PanelUpdate();
	}


	public void PanelUpdate()
	{

		NekoData data = NekoDataManager.Instance.GetNekoData( PlayerDataManager.Instance.nekoId );

		nameText.text = data.Name;

        nekoProfileImage.sprite = data.NekoGalleryProfileSprite;
	}
}
