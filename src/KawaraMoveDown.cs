/*
 * Skill component with a fixed name and description. Its only effect is to turn on the kawara
 * move-down flag in the shared NekoParameter when applied.
 */
using UnityEngine;

[System.Serializable]
public class KawaraMoveDown : MonoBehaviour, InterfaceSkill
{
    const string skillName = "灵光一现";
    const string skillExplain = "降低瓦版的移动速度";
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
        Debug.Log("减少瓦版的移动速度:可以使用");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetValidStateSkill(NSkillAndParameter.SKILL_LIST.SKILL_KAWARA_MOVE_DOWN, true);
    }
}
