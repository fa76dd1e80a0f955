/*
 * Computes a jump bonus cap from an equipment item's level. When applied, it stores the cap in
 * NekoParameter and also enables the score-by-jump skill flag, so this one component acts as both
 * a parameter and a skill.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreUpByJump : MonoBehaviour, InterfaceParameter
{
    float nowLimitBonus;
    public float defaultLimitBonus;
    public float limitBonus;
    string paramMeritName = "跳跃奖励";

    public string GetParamName()
    {
        return paramMeritName;
    }
    public string GetParamString(string key = "")
    {
        GrowParamater(key);
        string str = GetParamName() + "  " + nowLimitBonus.ToString() + " ％";
        if (SceneManager.GetActiveScene().name == "Gallery")
        {
            str = EquipmentDataManager.Instance.AddMaxParamString(str,
           defaultLimitBonus, limitBonus);
        }
        return str;
    }
    public void AddParamater()
    {
        GrowParamater();
        Debug.Log("跳跃数提升:可以使用");

        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_JUMP_BONUS_LIMIT, nowLimitBonus);

        // The flag is set here because the class implements only InterfaceParameter, so the skill
        // loop in ConvertNekoParamEquipment never reaches it.
        nekoParam.SetValidStateSkill(
            NSkillAndParameter.SKILL_LIST.SKILL_SCORE_UP_BY_JUMP, true);
    }

    public void GrowParamater(string key = "")
    {
        if (key == string.Empty)
        {
            key = PlayerDataManager.Instance.equipKey;
        }
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        int count = equipData.Count - 1;
        float upValue = count * limitBonus;
        // For example, default 50 and step 10 at Count 3 give 50 + 2*10 = 70.
        nowLimitBonus = defaultLimitBonus + upValue;
    }
}
