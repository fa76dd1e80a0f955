/*
 * Computes a width and a height extension for the fish catch area from an equipment item's level.
 * It stores both values in NekoParameter when applied. For display it shows only one axis: the
 * axis whose per-level step is larger. GrowParamater refreshes both values before either path
 * reads them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//魚の出現幅が広くなる
public class Luck : MonoBehaviour,InterfaceParameter
{
    float extendNowWidth, extendNowHeight;
    public float extendDefaultWidth;    //初期値
    public float extendDefaultHeight;   //初期値
    public float extendWidth;   //増加値
    public float extendHeight;  //増加値
    string paramMeritName = "幸运";

    void Awake()
    {
       
    }
    public string GetParamName()
    {
        return paramMeritName;
    }
    public string GetParamString(string key = "")
    {
        GrowParamater(key);
        float parameterShowMax;
        float parameterDefault;
        float parameterNow;
        // On a tie the width is shown. For example, steps of 2 wide and 5 high show the height
        // value, and the gallery range uses the height default and step.
        if (extendWidth < extendHeight)
        {
            parameterShowMax = extendHeight;
            parameterDefault = extendDefaultHeight;
            parameterNow = extendNowHeight;
        }
        else
        {
            parameterShowMax = extendWidth;
            parameterDefault = extendDefaultWidth;
            parameterNow = extendNowWidth;
        }
        // The value is shown without a fixed format, so fractional percentages appear as computed.
        string str = GetParamName() + "  " + parameterNow + " ％";

        if (SceneManager.GetActiveScene().name == "Gallery")
        {
            str = EquipmentDataManager.Instance.AddMaxParamString(str,
            parameterDefault, parameterShowMax);
        }
        return str;
    }
    public void AddParamater()
    {
        GrowParamater();

        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_GET_AREA_WIDTH, extendNowWidth);
        nekoParam.SetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_GET_AREA_HEIGHT, extendNowHeight);
    }

    public void GrowParamater(string key = "")
    {
        if (key == string.Empty)
        {
            key = PlayerDataManager.Instance.equipKey;
        }
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        int count = equipData.Count - 1;
        float upValueWidth = count * extendWidth;
        float upValueHeight = count * extendHeight;
        extendNowWidth = extendDefaultWidth + upValueWidth;
        // For example, default width 100 with step 10 at Count 3 gives 120, and the height follows
        // the same rule with its own fields.
        extendNowHeight = extendDefaultHeight + upValueHeight;
    }
}
