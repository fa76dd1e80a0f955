/*
 * Moves to the scene named in moveSceenName. Presses are ignored during a fade. FreeRun needs and
 * spends one stamina. Before the sound effect and the scene load, a login check may load
 * LoginBonus or Main. That check applies only when the tutorial is finished and the target is
 * Main.
 */
using UnityEngine;

    //タイトルの画面遷移をするボタン
	public class MoveSceneButton : MonoBehaviour 
	{
		[SerializeField]
		private float fadeTime; //フェードにかかる時間
		[SerializeField]
		public string moveSceenName = string.Empty; //遷移先のシーン名
		[SerializeField]
		private string seName = "01_decide_1";

		/// <summary>
		/// シーン切り替え
		/// </summary>
		public void MoveScene()
		{
			Debug.Log("Button Push !!");

			//遷移中は押せないようにする
			if(FadeManager.instance.isFading)
			{
				return;
			}
			// A FreeRun jump with no stamina left returns without any sound.
			if(moveSceenName == "FreeRun")
			{
				//もしスタミナが1もなかったら何もしない
				if(StaminaManager.instance.staminaCount <= 0)
				{
					return;
				}
				//スタミナ消費
				StaminaManager.instance.AddStamina(-1);
			}
			// Runs before the LoadScene on the next lines, so when it fires, two LoadScene calls
			// are made in one press.
			CheckLoginBonus();
			AudioManager.instance.PlaySE(seName, false);
			GameManager.instance.LoadScene(moveSceenName, fadeTime);
		}
		//ログインボーナスのチェック
		private void CheckLoginBonus()
		{
			//ゲームのモードが初見だった「場合」ふわふわの森からメインに遷移する場合のみのみにチェックする
			if(GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END 
				&& moveSceenName == "Main")
			{
				//ログインの日付を更新する
				PlayerDataManager.Instance.UpdateloginDate();
				// Read after UpdateloginDate, so the flag reflects this login.
				if(PlayerDataManager.Instance.isTodayLoginFirst)
				{
					GameManager.instance.LoadScene("LoginBonus", 0.6f);	
				}
				else
				{
					GameManager.instance.LoadScene("Main", 0.6f);	
				}
			}
		}
	}
