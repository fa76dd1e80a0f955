/*
 * Computes a signed percentage for the kawara shot probability from an equipment item's level. For
 * display it picks a label by sign and shows the magnitude, with a max-level suffix in the Gallery
 * scene. When applied, it stores the signed value in NekoParameter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class KawaraProbabilityShot : MonoBehaviour, InterfaceParameter
{
    float nowRatio;
    public float rateUpDefaultShot;
    public float rateUpShot;
    string paramMeritName = "瓦版减少";
    string paramDemeritName = "瓦版增加";
    public string GetParamName()
    {
        // A negative ratio picks the increase label, and a value of zero or above picks the
        // decrease label.
        if(nowRatio < 0.0f)
        {
            return paramDemeritName;
        }
        return paramMeritName;
    }
    public string GetParamString(string key = "")
    {
        GrowParamater(key);
        // The sign and fraction are dropped for display, e.g. -12.5 shows as 12.
        int probabilityShot = (int)System.Math.Abs(nowRatio);
        string str = GetParamName() + "  "+ probabilityShot.ToString() + " ％";
        if(SceneManager.GetActiveScene().name == "Gallery")
        {
            str = EquipmentDataManager.Instance.AddMaxParamString(str,
       rateUpDefaultShot, rateUpShot);
        }
        return str;
    }
    public void AddParamater()
    {
        GrowParamater();

        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        // The signed value is stored, not the absolute value shown on screen.
        nekoParam.SetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_KAWARA_PROBABILITY_SHOT, nowRatio);
    }

    public void GrowParamater(string key = "")
    {
        if (key == string.Empty)
        {
            key = PlayerDataManager.Instance.equipKey;
        }
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        int count = equipData.Count - 1;
        float upValue = count * rateUpShot;
        // For example, default -10 and step -5 at Count 3 give -10 + 2*-5 = -20.
        nowRatio = rateUpDefaultShot + upValue;
    }
}
