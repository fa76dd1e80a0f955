/*
 * Fills a panel with the selected cat equipment's name, its current and maximum level, a list of
 * its parameters and skills, and a cat image. OnEnable reads the equipment key stored in
 * PlayerDataManager and shows the running sprite. DetailUpdate takes the data and key from its
 * caller and shows the sitting sprite. Both build the parameter and skill list through
 * SetEquipText.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailPanel : MonoBehaviour {
    [SerializeField]
    private UnityEngine.UI.Text maxLevelText;
    [SerializeField]
    private Text equipNameText;         //猫装備の名前
    [SerializeField]
    private Text nowLevelText;          //猫装備現在レベル
    [SerializeField]
    private Image nekoSprite;           //猫の画像
    [SerializeField]
    [Space(15)]
    private Text[] SkillText;        //獲得したスキルの名前

    private void Awake() {
    }

    private void Update() {
    }

    private void OnEnable() {
        string key = PlayerDataManager.Instance.equipKey;
        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(key);
        equipNameText.text = data.EquipName;                        //猫装備の名前
        // Prefixing string.Empty turns the numeric Count into text for the label.
        nowLevelText.text = string.Empty + data.Count;              //強化現在レベル
        // The "/  " prefix makes this label read as the limit after the current level, e.g. "3"
        // beside "/  10".
        maxLevelText.text = "/  " + EquipmentDataManager.Instance.GetEquipmentMaxLevel(data);      //最大レベル
        SetEquipText(key);
        Sprite before = nekoSprite.sprite;
        SpriteChanger.ChangeSprite(nekoSprite, data.GetRunSprite(),true);   //猫の画像を変更する
    }

    public void DetailUpdate (EquipmentData dat,string key) {
        equipNameText.text = dat.EquipName;                        //猫装備の名前
        nowLevelText.text = string.Empty + dat.Count;              //強化現在レベル
        maxLevelText.text = "/  " + EquipmentDataManager.Instance.GetEquipmentMaxLevel(dat);      //最大レベル

        SetEquipText(key);

        //猫の画像を変更する
        SpriteChanger.ChangeSprite(nekoSprite, dat.GetSitSprite(),true);
    }

    /// <summary>
    /// Every parameter and skill line goes into the first SkillText entry only; the other entries
    /// are left untouched.
    /// </summary>
    public void SetEquipText(string key)
    {
        Text text;
        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(key);
        Component[] param = EquipmentDataManager.Instance.GetEquipmentParamater(key);
        Component[] skill = EquipmentDataManager.Instance.GetEquipmentSkill(key);
        text = SkillText[0];
        // The text is cleared first because the loops below append to it; without this, each call
        // would add to the previous list.
        text.text = string.Empty;
        // The foreach casts each Component to InterfaceParameter, so every returned component must
        // implement it or the loop throws InvalidCastException.
        foreach (InterfaceParameter com in param) {
            text.text += "能力： " + com.GetParamString(key);
            text.text += "\r\n";
        }
        foreach (InterfaceSkill com in skill) {
            text.text += "能力： " + com.GetSkillName();
            text.text += "\r\n";
        }
    }

    private void MakeSkillText()
    {
    }
}
