/*
 * Runs the settings screen. Start finds the AudioManager and shows the user ID. The buttons open
 * external pages with Application.OpenURL or only write a log. AudioControl switches all BGM and
 * SE volume between 0 and 1, stores the choice under the PlayerPrefs key AudioControlFlag and
 * saves. ClearCache empties the caches and moves to the Caution scene.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 設定画面の処理
/// </summary>
public class EtcPanel : MonoBehaviour {
	/// <summary>
	/// 音を制御
	/// </summary>
	private AudioManager audioManager;
	/// <summary>
	/// 音切替のスプライト参照
	/// </summary>
	[SerializeField]
	private Sprite[] volumuSwitchSprite;
	/// <summary>
	/// ID表示
	/// </summary>
	[SerializeField]
	private Text IDText;
	/// <summary>
	/// 音の切替ボタンを取得
	/// </summary>
	[SerializeField]
	private Button volumuButton;

	/// <summary>
	/// Index constants into volumuSwitchSprite, so that array needs at least two entries.
	/// </summary>
	private const int VOLUMU_ON = 0;
	private const int VOLUMU_OFF = 1;
	[SerializeField]
	public string homePageURL = "https://www.catrun.example/";	//運営のホームページのURL
	[SerializeField]
	public string questionURL = "https://www.catrun.example/";	//運営への質問団のURL
	public string twetterURL = "https://sns.catrun.example/";	//運営のSNSのURL

	private void Start()
	{		
		audioManager = FindObjectOfType<AudioManager>();
		SetIDText();
	}

	private void SetIDText()
	{
		// Unity's implicit bool check on the instance; without one, a placeholder ID is shown.
		if(GameManager.instance)
		{
			// Concatenating with string.Empty turns userID into its text form.
			IDText.text = string.Empty + GameManager.instance.userID;
		}
		else
		{
			IDText.text = "0000";
		}
		
	}

	/// <summary>
	/// お知らせを開く処理
	/// </summary>
	public void OpenNotice()
	{
		Debug.Log("打开通知");
	}
	
	/// <summary>
	///　運営ホームページを開く処理
	/// </summary>
	public void OpenHomePage()
	{
		Debug.Log("打开官方网页");
		Application.OpenURL(homePageURL);
	}


	/// <summary>
	///　運営への問合せ画面を開く処理
	/// </summary>
	public void OpenQuestionPage()
	{
		Debug.Log("打开咨询页面");
		Application.OpenURL(questionURL);
	}

	/// <summary>
	///　運営のSNSページを開く処理
	/// </summary>
	public void OpenTwetterPage()
	{
		Debug.Log("打开官方推特");
		Application.OpenURL(twetterURL);
	}
	/// <summary>
	/// 特定商取引法の条例を表示
	/// </summary>
	public void OpenLegalText()
	{
		Debug.Log("显示特定商交易法的条例");
	}

	public void AudioControl()
	{
		var image = volumuButton.GetComponent<Image>();
		// A BGM volume of exactly 0 counts as muted, so this press turns sound on and shows sprite
		// index 1; muting shows index 0.
		if(audioManager.allBGMVolume == 0)
		{
			//音量ボリューム設定
			image.sprite = volumuSwitchSprite[VOLUMU_OFF];
			audioManager.SetAllBGMVolume(1, true);
        	audioManager.SetAllSEVolume(1, true);
			// 音声制御切替フラグをONにする
			PlayerPrefs.SetString("AudioControlFlag", "ON");
		}
		else
		{
			//音量ボリューム設定
			image.sprite = volumuSwitchSprite[VOLUMU_ON];
			audioManager.SetAllBGMVolume(0, true);
			audioManager.SetAllSEVolume(0, true);
			// 音声制御切替フラグをOFFにする
			PlayerPrefs.SetString("AudioControlFlag", "OFF");
		}	
		// Saving after the PlayerPrefs write keeps the new flag across restarts.
		SaveManager.Instance.Save();
	}

	//キャッシュの削除
	public void ClearCache()
	{
		Resources.UnloadUnusedAssets();
		//assetBundleを使ったものまで伝えてやらないと駄目だってんだから、やってらんねぇ
		AssetBundleManager.instance.UnloadAllAssetBundle();
		Caching.ClearCache();
		Debug.Log("缓存已删除");
		// Unlike CacheClearButton, this path goes to the Caution scene.
		GameManager.instance.LoadScene("Caution", 0.6f);
	}


	public void PlayEtcMenuButtonSE()
	{
		AudioManager.instance.PlaySE("01_decide_1", false);
	}
}
