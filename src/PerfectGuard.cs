/*
 * Computes how many perfect guards an equipment item grants from its level. It shows the count
 * with a suffix from AddParfectGutsMaxParamString in every scene, and stores it in NekoParameter
 * as a whole number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PerfectGuard : MonoBehaviour,InterfaceParameter
{
    int nowGuts;
    public float GutsDefaultCount;
    public float AddGutsCount;
    string paramName = "防御";

    void Awake()
    {
        
    }
    public string GetParamName()
    {
        return paramName;
    }

    public string GetParamString(string key = "")
    {
        GrowParamater(key);
        string str = GetParamName() + "  " + nowGuts + " 次";

        str = EquipmentDataManager.Instance.AddParfectGutsMaxParamString(str,
            GutsDefaultCount, AddGutsCount);
        return str;
    }
    public void AddParamater()
    {
        GrowParamater();

        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_PERFECT_GUARD, nowGuts);
    }

    public void GrowParamater(string key = "")
    {
        if (key == string.Empty)
        {
            key = PlayerDataManager.Instance.equipKey;
        }
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        int count = equipData.Count - 1;
        float upValue = count * AddGutsCount;
        // The inspector values are in hundredths of a use, and the cast drops fractions. For
        // example, default 150 and step 50 at Count 2 give (150+50)/100 = 2.
        nowGuts = (int)((GutsDefaultCount + upValue) / 100.0f);
    }
}
