/*
 * Skill component with a fixed name and description. Applying it only turns on the extended jump
 * power flag in the shared NekoParameter.
 */
using UnityEngine;

[System.Serializable]
public class JumpPowerUp : MonoBehaviour, InterfaceSkill
{
    const string skillName = "跳跃力提升";
    const string skillExplain = "可以比平时跳得更高哦";

    void Awake()
    {

    }
    public string GetSkillName()
    {
        return skillName;
    }
    public string GetSkillExplain()
    {
        return skillExplain;
    }
    public void SetSkillFlagOn()
    {
        Debug.Log("跳跃力提升:可以使用");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetValidStateSkill(NSkillAndParameter.SKILL_LIST.SKILL_EXTEND_JUMP_POWER, true);
    }
}
