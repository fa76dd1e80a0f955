/// <summary>
/// Contract for a skill: its name, its explanation, and marking it as owned.
/// </summary>
public interface InterfaceSkill{
	string GetSkillName();
	string GetSkillExplain();

	/// <summary>
	/// 所持スキルのフラグをオンにする.
	/// </summary>
	void SetSkillFlagOn();
}
