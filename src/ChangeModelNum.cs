/*
 * On Start, builds three strings for display: comma-separated saved equipment counts for the cats
 * whose child objects are listed in strNekoID, summed counts of the small utineko clothes, and the
 * large utineko count. It then writes them to the three Text fields.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


// ゲーム内の番号が数字だけで成り立ってないのでStringでとりました。
public class ChangeModelNum : MonoBehaviour {
	
	// ネコのIDを指定
	[SerializeField]
	private string[] strNekoID;
	public Text nekoText;
    public Text utinekoText;
	public Text utinekoEquipmentText;

	private string changeModelNekoNum;
	private string changeModelUtinekoNum;
	private string changeModelUtinekoEquipmentNum;


	// うちねこの服の数を足す
	int stock = 0;

	/// <summary>
	/// Names of the clothing children that close a group of small utineko counts; reaching one
	/// writes the group's total and starts a new one.
	/// </summary>
	string nextUtineko1 = "uti115";
	string nextUtineko2 = "uti215";
	string nextUtineko3 = "uti315";
	string nextUtineko4 = "uti415";

	int next = 1;

	void Start ()
	{
		foreach(Transform child in this.transform)
		{
			GameObject obj = child.gameObject;
			for(int count = 0;count < strNekoID.Length;count++)
			{
				if (strNekoID [count].Equals (obj.name)) {
					
					List<EquipmentData> _nekoEquipment;
					_nekoEquipment = new List<EquipmentData> ();

					for (int j = 0; j < child.childCount; j++) {
						EquipmentData equip = child.GetChild (j).GetComponent<EquipmentData> ();

						if (equip != null && equip.gameObject != null) {
							// The saved count key is "Neko[" + numeric cat id + "]" + LocalKey,
							// and a missing key reads as 0.
							equip.Count = SaveManager.Instance.GetInt("Neko["+(int)equip.Id+"]"+equip.LocalKey, 0, false); 
										
							//ちっちゃいウチネコ
							if (equip.Id == NekoData.NekoId.ID_UTINEKO)
							{
								//ちっちゃいウチネコの服
								if (equip.gameObject.name == nextUtineko1 || equip.gameObject.name == nextUtineko2
									|| equip.gameObject.name == nextUtineko3 || equip.gameObject.name == nextUtineko4)
								{
									// Example: children counted 2 and 3, then a marker child
									// counted 1, append "6," and reset the total to zero.
									stock += equip.Count;
									changeModelUtinekoEquipmentNum = changeModelUtinekoEquipmentNum  + stock + ",";
									stock = 0;
								} 
								else 
								{
									stock += equip.Count;
								}
							} 
							else 
							{
								// Concatenating onto the initial null string yields just the
								// count, so the first entry has no leading comma.
								changeModelNekoNum = changeModelNekoNum + equip.Count+",";
							}
						}
					}
				}
             }
		}
        //おおきいねこの家用
        changeModelUtinekoNum = UtinekoManager.Instance.GetUtinekoCount().ToString();

		TextUpdate ();
	}
	
	private void TextUpdate()
	{
		nekoText.text = changeModelNekoNum;
        utinekoText.text = changeModelUtinekoNum;
		utinekoEquipmentText.text = changeModelUtinekoEquipmentNum;
	}
}
