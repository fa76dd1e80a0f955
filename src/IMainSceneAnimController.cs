/// <summary>
/// Contract for the main scene's transition effects, with one method for each destination: the main
/// menu, dress-up, cat selection and item category selection.
/// </summary>
public interface IMainSceneAnimController {
	/// <summary>
	/// メインメニューに戻るときの演出.
	/// </summary>
	void PlayMainMenuAnimation();
	/// <summary>
	/// 着せ替え画面に行くときの演出.
	/// </summary>
	void PlaySetUpAnimation();
	/// <summary>
	/// ねこ選択に行くときの演出.
	/// </summary>
	void PlaySelectNekoAnimation();
	/// <summary>
	/// アイテムのカスタマイズ(カテゴリ選択)演出.
	/// </summary>
	void PlaySelectEquipmentAnimation();
}
