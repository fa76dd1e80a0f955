/*
 * Shows the equipped item's name, its level as count over maximum, and its parameter and skill
 * lines. PanelUpdate runs on enable and calls SetEquipText with the same key.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoEquipmentDataPanel : MonoBehaviour {

	[SerializeField]
	private Text equipNameText;

    [SerializeField]
    private Text nowLevelText;

    [SerializeField]
    private Text maxLevelText;

	[SerializeField]
	private Text skillText;

	void OnEnable()
	{
		PanelUpdate();
	}

	public void SetEquipText( string key)
	{
		Text content = null;

		EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
		Component[] parmaterCompments = EquipmentDataManager.Instance.GetEquipmentParamater(key);
		Component[] skillComponents = EquipmentDataManager.Instance.GetEquipmentSkill(key); 

		content =  skillText;
		// Cleared first so repeated calls replace the text instead of adding to it.
		content.text = string.Empty;

		//パラメーターのテキスト
		foreach( InterfaceParameter param in parmaterCompments )
		{
			// The foreach casts each component, so every one must implement InterfaceParameter;
			// each adds one line ending in CRLF.
			content.text += "能力： " + param.GetParamString();
			content.text += "\r\n";
		}
		//スキルのテキスト
		foreach( InterfaceSkill skill in skillComponents )
		{
			content.text += "能力： " + skill.GetSkillName();
			content.text += "\r\n";
		}

	}

	public void PanelUpdate()
	{
		string key = PlayerDataManager.Instance.equipKey;
		EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);

		//ネコの名前
		equipNameText.text = equipData.EquipName;
		//ネコのレベル
		nowLevelText.text = "" + equipData.Count;
		maxLevelText.text = "/  " + EquipmentDataManager.Instance.GetEquipmentMaxLevel(equipData);

		SetEquipText(key);
	}
}
