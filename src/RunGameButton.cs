/*
 * Handles in-run buttons. Pause stops the scroll and resets the start countdown. Resume starts the
 * countdown again. Retire discards the score object and ends the run with the RETIRE state.
 */
using UnityEngine;
using UnityEngine.UI;
//	プレイ中のボタンを押したら処理
/*	ポーズ画面のサウンド有無ボタン
	ポーズ画面に戻るボタン
	リタイアボタン
	*/
public class RunGameButton : MonoBehaviour {
	void Start () {

	}

	public void StopRunGame()
	{
		RunGameManager.instance.StopScroll();
		RunGameManager.instance.startCountController.Init();
	}

	public void ReturnRunGame()
	{
		RunGameManager.instance.startCountController.StartCount();

	}

	public void RetireButton()
	{
		//ステージが「リタイア」した際にスコアデータを破棄する
		if(RunGameManager.instance.scoreManager != null)
		{
			// The null test runs before Destroy, so retiring without a score manager still reaches
			// GameOver.
			Destroy(RunGameManager.instance.scoreManager.gameObject);
		}
		//リザルトに行くリタイアゲームする
		RunGameManager.instance.GameOver(RunGameManager.STATE.RETIRE);
	}
}
