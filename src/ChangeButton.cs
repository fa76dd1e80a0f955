/*
 * Drives the large equipment button. A select call stores a candidate key and allows a change only
 * if it differs from what is equipped now. PushButton then acts according to buttonType. Update
 * copies canChange into the Button's interactable flag every frame for both change types, so the
 * button greys out after a change, and again on re-enable, until a different key is picked.
 */
using UnityEngine;
using UnityEngine.UI;


public class ChangeButton : MonoBehaviour
{
	public enum ChangeType
	{
		TYPE_MOVE_EQUIP = 0,
		TYPE_CHANGE_EQUIP,
		TYPE_CHANGE_UTI_EQUIP,
	}

	[SerializeField]
	public ChangeType buttonType;

	bool canChange = false;
	string changeEquipKey;

	public string ChangeEquipKey
	{
		get { return changeEquipKey; }
	}

	void OnEnable()
	{
		// Resetting on enable makes a reopened panel start with the button disabled.
		canChange = false;
	}

	public void SetSelectEquipKey(string key)
	{
		changeEquipKey = key;
		var now = EquipmentDataManager.Instance.GetNowEquipmentData();
		// Picking the item already worn leaves the button disabled; for example, selecting the
		// current outfit's name yields false.
		canChange = now.name != key;
	}

	public void SetSelectUtinekoEquipKey(string key)
	{
		changeEquipKey = key;

		string utinekoKey = PlayerDataManager.Instance.equipUtinekoKey;

		var utinekoData = EquipmentDataManager.Instance.GetEquipmentData(utinekoKey);
		// Same rule for the utineko slot, compared against the equipment data looked up from the
		// player's stored utineko key.
		canChange = utinekoData.name != key;
	}

	public void PushButton()
	{
		switch(buttonType)
		{
		case ChangeType.TYPE_CHANGE_EQUIP:
			ProcessChangeEquip();
			break;

		// The move type ignores canChange and opens the ActiveButton on the same object.
		case ChangeType.TYPE_MOVE_EQUIP:
			ProcessMoveEquip();
			break;

		case ChangeType.TYPE_CHANGE_UTI_EQUIP:
			ProcessChangeUtinekoEquip();
			break;

		default:
			break;
		}

		return;
	}
	void ProcessMoveEquip()
	{
		var button = GetComponent<ActiveButton>();
		button.OpenButton();
		return;
	}

	void ProcessChangeEquip()
	{
		var playerDataManager = PlayerDataManager.Instance;
		playerDataManager.SetSelectEquipKey(changeEquipKey);

		var itemDataManager = ItemDataManager.Instance;
		itemDataManager.BackItems();

		AudioManager.instance.PlaySE("11_wear", false);

		// Disabling right after applying stops a second press until another key is selected.
		canChange = false;
		return;
	}

	void ProcessChangeUtinekoEquip()
	{
		PlayerDataManager.Instance.SetSelectUtinekoEquipKey(changeEquipKey);

		AudioManager.instance.PlaySE("11_wear", false);
		canChange = false;
	}

	void Update()
	{
		switch(buttonType)
		{

		case ChangeType.TYPE_CHANGE_EQUIP:
		case ChangeType.TYPE_CHANGE_UTI_EQUIP:
			// TYPE_MOVE_EQUIP is left out, so its interactable state is not touched here.
			GetComponent<Button>().interactable = canChange;
			break;

		default:
			break;
		}
		return;
	}
}
