/*
 * Computes a distance score bonus from an equipment item's level. It either formats that bonus for
 * display or writes it into the shared NekoParameter held by EquipmentManager. Both paths call
 * GrowParamater first, because nowBonus only holds whatever that method last computed.
 */
using UnityEngine;

//距離によるボーナスがでかくなる
public class DistanceScoreUp : MonoBehaviour, InterfaceParameter
{
    float nowBonus;
    public float scoreUpDefaultClear;
    public float scoreUpClear;
    string paramMeritName = "距离奖励";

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
        string str = GetParamName() + "  " + nowBonus.ToString() + " 分～";

        str = EquipmentDataManager.Instance.AddMaxParamString(str,
            scoreUpDefaultClear, scoreUpClear);

        return str;
    }
    public void AddParamater()
    {
        GrowParamater();

        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_DISTANCE_SCORE_UP, nowBonus);
    }

    public void GrowParamater(string key = "")
    {
        if (key == string.Empty)
        {
            key = PlayerDataManager.Instance.equipKey;
        }
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        // Level 1 adds nothing, e.g. default 10 and step 5 at Count 3 give 10 + 2*5 = 20.
        int count = equipData.Count - 1;
        float upValue = count * scoreUpClear;
        nowBonus = scoreUpDefaultClear + upValue;
    }
}
