/*
 * Skill component with a fixed name and description. Applying it only turns on the super glide
 * flag in the shared NekoParameter, separate from the plain glide flag.
 */
using UnityEngine;

[System.Serializable]
public class SuperGlide : MonoBehaviour, InterfaceSkill
{
    const string skillName = "超级滑行";
    const string skillExplain = "跳跃后上划屏幕可以滑行超久";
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
        Debug.Log("滑翔:可以使用");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetValidStateSkill(NSkillAndParameter.SKILL_LIST.SKILL_SUPER_GLIDE, true);
    }
}
