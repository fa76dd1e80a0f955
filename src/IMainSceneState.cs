/// <summary>
/// Contract for one state of the main scene: its entry animation, handlers for the top-left button
/// and the large and small bottom-right buttons, and a switch into return-to-main mode.
/// </summary>
public interface IMainSceneState {
    /// <summary>
    /// 登場演出.
    /// </summary>
    void StartAnimation();
    /// <summary>
    /// メインメニューに戻る.
    /// </summary>
	void LeftTopButtonListener();
	/// <summary>
	/// 作るの演出.
	/// </summary>
	void RightBottomBigButtonListener();
	/// <summary>
	/// 作るを押さない場合の演出.
	/// </summary>
	void RightBottomSmallButtonListener();

	void SetReturnMainMode();
	int GetImageId();	//フッターのボタン画像の番号
}
