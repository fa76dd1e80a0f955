/*
 * Switches background music by scene. Each frame it compares the loaded scene name with the
 * previous one, and on a change asks the persistent AudioManager to stop the current track and
 * start the one mapped to that scene. Tracks are named through the bgmName array, which is indexed
 * by BGM_KIND.
 */
using UnityEngine;

public class SoundChangeManager : MonoBehaviour {

	public static SoundChangeManager Instance = null;

	string sceneName;
	string oldSceneName;
	AudioManager audioManager;


	public enum BGM_KIND{
		MAIN_MENU,
		RUN_START_01,
		RUN_01,
		RUN_02,
		RESULT_01,
		GOHUKU_01,
		GOHUKU_02,
		NONE,
	}

	BGM_KIND nowPlayBGM = BGM_KIND.NONE;

	public string[] bgmName;

	public enum SE_KIND{
		DECIDE_01,
		DECIDE_02,
		CHANCEL,
		RUN_GET_FISH,
		RUN_JUMP,
		RUN_JUMPER,
		RUN_LANDING,
		RUN_KAWARABAN_HIT,
		RUN_GUARD,
		RUN_WATER_HIT,
	}

	bool isReady = false;

	public string[] seNameList;

	public string GetSeString(SE_KIND seKind){
		// seNameList must list clip names in SE_KIND order, since the enum value is used as the
		// index.
		return seNameList [(int)seKind];
	}

	void Awake () {

		if(Instance != null) {
			// すでに他のオブジェクトにアタッチされているので自分を破棄
			Destroy (this.gameObject);
			return;
		}

		// このインスタンスを代入
		Instance = this;
		ManagerList.instance.SetManagerList (typeof(SoundChangeManager).Name, gameObject);
		audioManager = FindObjectOfType<AudioManager> ();

		DontDestroyOnLoad (this.gameObject);
	}

	// Update is called once per frame
	void Update () {
		sceneName = Application.loadedLevelName;

		if (sceneName != oldSceneName) {
			if (sceneName == "Opening") {
				ChangeBGM (BGM_KIND.MAIN_MENU);
			}
			if (sceneName == "Init") {
				ChangeBGM (BGM_KIND.MAIN_MENU);
			}

			if (sceneName == "Main") {
				ChangeBGM (BGM_KIND.MAIN_MENU);
			}
			if (sceneName == "TutorialRun") {
				// The tutorial run track plays once without looping; scenes not listed here leave
				// the current track playing.
				ChangeBGM (BGM_KIND.RUN_START_01, false);
			}

			if (sceneName == "Result") {
				ChangeBGM (BGM_KIND.RESULT_01);
				nowPlayBGM = BGM_KIND.RESULT_01;
			}
			if (sceneName == "CapsuleOpen") {
				ChangeBGM (BGM_KIND.GOHUKU_01);
			}
			if (sceneName == "CapsuleToy") {
				ChangeBGM (BGM_KIND.MAIN_MENU);
			}

		}

		oldSceneName = sceneName;
	}

	public void ChangeBGM(BGM_KIND bgmKind, bool isLoop = true){
		// Asking for the track that is already playing does nothing, so a scene with the same
		// music does not restart it; bgmName must follow BGM_KIND order.
		if (nowPlayBGM != bgmKind) {
			if (nowPlayBGM != BGM_KIND.NONE) {
				audioManager.Stop (bgmName[(int)nowPlayBGM]);
			}
			audioManager.PlayBGM (bgmName[(int)bgmKind], isLoop);

			nowPlayBGM = bgmKind;
		}
	}

}
