/*
 * Skill component with a fixed name and description. Applying it only turns on the mizukiri flag
 * in the shared NekoParameter.
 */
using UnityEngine;

public class Mizukiri : MonoBehaviour, InterfaceSkill
{
    const string skillName = "防水";
    const string skillExplain = "水面将变为伤害判定";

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
        Debug.Log("防水:可以使用");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetValidStateSkill(NSkillAndParameter.SKILL_LIST.SKILL_MIZUKIRI, true);
    }
}
