/*
 * Computes the fish-gain percentage for an equipment item from its level, and labels it as a gain
 * or a loss. When applied, it writes the percentage into the shared NekoParameter. GrowParamater
 * refreshes nowSnackRatio before either path reads it.
 */
using UnityEngine;
using UnityEngine.UI;

//魚捕捉メリット
public class FishUp : MonoBehaviour,InterfaceParameter
{
    float nowSnackRatio;
    public float rateUpDefaultGetSnack;
    public float rateUpGetSnack;
    string paramMeritName = "鱼获得量提升";
    string paramDemeritName = "鱼获得量下降";

    public string GetParamName()
    {
        // 100 is the neutral value, e.g. 80 shows the loss label, while 100 and above show the
        // gain label.
        if (nowSnackRatio < 100.0f)
        {
            return paramDemeritName;
        }
        return paramMeritName;
    }

    public string GetParamString(string key = "")
    {
        GrowParamater(key);
        string str;
        str = GetParamName() + "  " + nowSnackRatio.ToString() + "  ％";
        return str;
    }
    public void AddParamater()
    {
        GrowParamater();

        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_FISH_UP, nowSnackRatio);
    }

    public void GrowParamater(string key = "")
    {
        if (key == string.Empty)
        {
            key = PlayerDataManager.Instance.equipKey;
        }
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        int count = equipData.Count - 1;
        // For example, default 100 and step 10 at Count 4 give 100 + 3*10 = 130.
        float upValue = count * rateUpGetSnack;
        nowSnackRatio = rateUpDefaultGetSnack + upValue;
    }
}
