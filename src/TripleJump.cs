/*
 * Skill component with a fixed name and description. Applying it only turns on the triple jump
 * flag in the shared NekoParameter, with no value based on level.
 */
using UnityEngine;

[System.Serializable]
public class TripleJump : MonoBehaviour, InterfaceSkill
{
    const string skillName = "三重跳跃";
    const string skillExplain = "可以连续跳跃3次";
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
        Debug.Log("跳跃数提升:可以使用");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetValidStateSkill(NSkillAndParameter.SKILL_LIST.SKILL_TRIPLE_JUMP, true);
    }
}
