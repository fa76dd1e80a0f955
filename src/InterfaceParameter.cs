/// <summary>
/// Contract for a parameter; the string key arguments default to empty when they are omitted.
/// </summary>
public interface InterfaceParameter {
	string GetParamName();
	string GetParamString(string key="");
	void AddParamater();
	void GrowParamater(string key="");
}
