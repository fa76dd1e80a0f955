/*
 * On enable, sets this object's Image to the run or sit sprite of the equipped item, chosen by
 * kind. ChangeSprite is virtual so subclasses can redraw differently.
 */
using UnityEngine;
using UnityEngine.UI;

public class NowEquipmentNekoSpriteChanger : MonoBehaviour {

	protected enum KIND
	{
		RUN,
		SIT
	}
	[SerializeField]
	protected KIND kind;

	void OnEnable()
	{
		ChangeSprite();
	}

	public virtual void ChangeSprite()
	{
		string key = PlayerDataManager.Instance.equipKey;
		EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);

		Image img = this.GetComponent<Image>();
		switch( kind )
		{
		case KIND.RUN:
			SpriteChanger.ChangeSprite (img, equipData.GetRunSprite(), true);	
			break;

		case KIND.SIT:
			SpriteChanger.ChangeSprite (img, equipData.GetSitSprite(), true);	
			break;
		}
	}
}
