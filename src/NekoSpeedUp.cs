/*
 * Skill component with a fixed name and description. Applying it only enables the neko speed-up
 * flag in the shared NekoParameter.
 */
using UnityEngine;

public class NekoSpeedUp : MonoBehaviour, InterfaceSkill
{
    const string skillName = "提升速度";
    const string skillExplain = "提升奔跑速度";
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
        Debug.Log("提升速度:可以使用");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetValidStateSkill(NSkillAndParameter.SKILL_LIST.SKILL_NEKO_SPEED_UP, true);
    }
}
