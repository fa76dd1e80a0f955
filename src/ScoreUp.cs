/*
 * Computes a score bonus percentage from an equipment item's level and stores it in NekoParameter
 * when applied. For display it chooses one of four labels and always appends the max-level suffix.
 * GrowParamater refreshes nowBonus before either path reads it.
 */
using UnityEngine;

//スコアが増加
public class ScoreUp : MonoBehaviour, InterfaceParameter
{
    float nowBonus;
    public float scoreUpDefaultClear;
    public float scoreUpClear;
    string paramMeritName = "分数提升";
    string paramDemeritName = "分数下降";
    string SuperParamMeritName = "分数超提升";
    string SuperParamDemeritName = "分数超下降";
    void Awake()
    {
      
    }
    public string GetParamName()
    {
        // nowBonus below 100 picks a loss label, and a level-1 default of 250 or more picks the
        // "super" wording. For example, default 300 with nowBonus 120 gives the super-gain label.
        if(nowBonus < 100.0f)
        {
            if(scoreUpDefaultClear < 250.0f)
            return paramDemeritName;
            return SuperParamDemeritName;
        }
        if (scoreUpDefaultClear < 250.0f)
            return paramMeritName;
        return SuperParamMeritName;
    }
    public string GetParamString(string key = "")
    {
        GrowParamater(key);
        string str = GetParamName() + "  " + nowBonus.ToString() + " ％";

        // The suffix is appended in every scene, with no Gallery check.
        str = EquipmentDataManager.Instance.AddMaxParamString(str,
            scoreUpDefaultClear, scoreUpClear);
        return str;
    }
    public void AddParamater()
    {
        GrowParamater();
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_SCORE_UP, nowBonus);
    }

    public void GrowParamater(string key = "")
    {
        if (key == string.Empty)
        {
            key = PlayerDataManager.Instance.equipKey;
        }
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        int count = equipData.Count - 1;
        float upValue = count * scoreUpClear;
        // For example, default 150 and step 25 at Count 3 give 150 + 2*25 = 200.
        nowBonus = scoreUpDefaultClear + upValue;
    }
}
