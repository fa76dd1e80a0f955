/*
 * Skill component with a fixed name and description. Applying it only turns on the under-dash flag
 * in the shared NekoParameter, with no value based on level.
 */
using UnityEngine;

[System.Serializable]
public class UnderDash : MonoBehaviour, InterfaceSkill
{
    const string skillName = "下降";
    const string skillExplain = "跳跃后下划屏幕可以降落";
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
        Debug.Log("下降:可以使用");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetValidStateSkill(NSkillAndParameter.SKILL_LIST.SKILL_UNDER_DASH, true);
    }
}
