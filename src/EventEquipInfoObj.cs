/*
 * Fills an info card in Awake from one equipment object: its name, its run sprite, and one line
 * for each parameter and skill component attached to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventEquipInfoObj : MonoBehaviour {

    [SerializeField]
    private GameObject EquipDataObj;
    [SerializeField]
    private Text EquipNameText;
    [SerializeField]
    private Image EquipImage;
    [SerializeField]
    private Text EquipParamText;

    void Awake()
    {
        if (EquipDataObj != null)
        {
            // The object's name is passed to each parameter's GrowParamater call.
            string btn = EquipDataObj.name;
            var data = EquipDataObj.GetComponent<EquipmentData>();
            var param = EquipDataObj.GetComponents(typeof(InterfaceParameter));
            var skill = EquipDataObj.GetComponents(typeof(InterfaceSkill));

            EquipNameText.text = data.EquipName;

            SpriteChanger.ChangeSprite(EquipImage, data.GetRunSprite(), true);

            // Cleared first so the loops below append to empty text; each line ends with CRLF.
            EquipParamText.text = string.Empty;

            // Parameters are listed before skills, each in component order.
            foreach(InterfaceParameter p in param)
            {
                p.GrowParamater(btn);
                EquipParamText.text += "能力： " + p.GetParamName();
                EquipParamText.text += "\r\n";
            }

            foreach (InterfaceSkill s in skill)
            {
                EquipParamText.text += "能力： " + s.GetSkillName();
                EquipParamText.text += "\r\n";
            }
        }
    }
}
