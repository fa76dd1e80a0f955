/*
 * Computes a group bonus percentage from an equipment item's level. It formats the bonus for
 * display, adding a max-level suffix in the Gallery scene, and writes it to the shared
 * NekoParameter as the extra perfect bonus. GrowParamater must refresh nowBonus before either path
 * reads it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GroupBonus : MonoBehaviour,InterfaceParameter
{
    float nowBonus;
    public float scoreUpDefaultSnackPerfect;
    public float scoreUpSnackPerfect;
    string paramMeritName = "小组奖励";
    string paramDemeritName = "小组奖励";


    void Awake()
    {
       
    }

    public string GetParamName()
    {
        // Below 100 picks the demerit label, which holds the same text as the merit label.
        if(nowBonus < 100.0f)
        {
            return paramDemeritName;
        }
        return paramMeritName;
    }
    public string GetParamString(string key = "")
    {
        GrowParamater(key);
        string str = GetParamName() + "  " + nowBonus.ToString() + " ％";
        // The AddMaxParamString suffix is added only when the active scene is named "Gallery".
        if (SceneManager.GetActiveScene().name == "Gallery")
        {
            str = EquipmentDataManager.Instance.AddMaxParamString(str,
           scoreUpDefaultSnackPerfect, scoreUpSnackPerfect);
        }
        return str;
    }
    public void AddParamater()
    {
        GrowParamater();

        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_EX_PERFECT_BONUS, nowBonus);

    }

    public void GrowParamater(string key = "")
    {
        if (key == string.Empty)
        {
            key = PlayerDataManager.Instance.equipKey;
        }
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        // For example, default 100 and step 20 at Count 3 give 100 + 2*20 = 140.
        int count = equipData.Count - 1;
        float upValue = count * scoreUpSnackPerfect;
        nowBonus = scoreUpDefaultSnackPerfect + upValue;
    }
}
