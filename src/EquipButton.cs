/*
 * Handles a press on one equipment icon. It hands the key to the big change button and shows the
 * item in the DetailPanel. It then keeps this icon in its pressed look by disabling its Button.
 * Next it restores the previously selected icon, found through the parent EquipButtonMaker, and
 * records this item as the maker's new selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipButton : MonoBehaviour 
{
    //CheckPoint: 何かに使用されているか不明
	private GameObject checkCursor;
	private ChangeButton changeButton;
	public NekoData.NekoId nekoId;
	public string equipKey;
	private EquipButtonMaker maker;

	void Awake()
	{
		
	}
	public bool CheckSelectEquip()
	{
		// Compares against the player's saved equipKey, not against the maker's current selection.
		if( equipKey == PlayerDataManager.Instance.equipKey )
		{
			return true;
		}
		return false;
	}
 
	public void PushButton()
	{
		//お着替え切り替え
		changeButton = GameObject.Find("RightBottomBigButton").GetComponent<ChangeButton>();

		SetButtonID();

		//オブジェを取得
		var key = equipKey;
		var equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
		var detailPanel = FindObjectOfType<DetailPanel>();
		detailPanel.DetailUpdate(equipData, key);

		//ボタンが凹んだ状態で固定させるための処理
		GetComponent<Button>().enabled = false;

        //あんまり良くないか
		maker = transform.parent.GetComponent<EquipButtonMaker>();
		// Without a maker on the parent, the method stops after the detail update, leaving this
		// Button disabled and its sprite unchanged.
		if(maker == null)
		{
			return;
		}
		// Runs while maker.selectEquipKey still holds the previous selection; that key is
		// overwritten only at the end of PushButton.
		BeforeButtonInit();
            
		var buttonImage = gameObject.GetComponent<Image>();
		//凹んだ状態の画像に変更
		buttonImage.sprite = equipData.GetSelectButtonSprite();

		var equipPanel = FindObjectOfType<EquipmentPanel>();
		equipPanel.nowEquipmentObject = gameObject;

		//前のボタンをスクリプトに登録
		maker.selectEquipKey = equipData.name;
		return;
	}

	public void BeforeButtonInit()
	{
		var oldButton = maker.GetEquipButtonAsKey();
		if(oldButton == null)
		{
			return;
		}

		var old = oldButton.gameObject;
		if(old == null)
		{
			return;
		}

		// The key is read from the old button itself, so its normal sprite matches that item.
		var oldKey = old.GetComponent<EquipButton>().equipKey;
		var oldData = EquipmentDataManager.Instance.GetEquipmentData(oldKey);

		var buttonImage = old.GetComponent<Image>();
		//基本状態の画像に変更
		buttonImage.sprite = oldData.GetNormalButtonSprite();
		// Re-enabling lets the previous icon be pressed again.
		old.GetComponent<Button>().enabled = true;
	}

	public void SetButtonID()
	{
		changeButton.SetSelectEquipKey(equipKey);
	}
}
