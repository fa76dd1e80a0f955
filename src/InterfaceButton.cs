/// <summary>
/// ボタンに使うスクリプトのインターフェース
/// </summary>
public interface InterfaceButton {
	/// <summary>
	/// This is the one action every button script must provide.
	/// </summary>
	void Push ();
}
