/*
 * Keeps one persistent AudioManager that plays background music and sound effects by clip name and
 * applies two saved volume levels. Awake registers every AudioSource under the child objects named
 * BGM and SE, keyed by clip name, in a dictionary per group and in a combined one used for
 * stopping. Volume levels live in PlayerPrefs. The property setters and the SetAll methods push a
 * level to every source in a group and normally save it. LateUpdate reapplies the saved levels
 * once whenever executeUpdate is set.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic;

/// <summary>  
/// 音乐管理类  
/// </summary>  
public class AudioManager : MonoBehaviour
{
		/// <summary>  
		/// 总背景音乐音量  
		/// </summary>  
		public const string ALL_BGM_VOLUME_KEY = "AllBGMVolumeKey";
		/// <summary>  
		/// 总音效音量  
		/// </summary>  
		public const string ALL_SE_VOLUME_KEY = "AllSEVolumeKey";

		/// <summary>
		/// Set by the first AudioManager to wake; later copies destroy themselves, so this points
		/// at the one kept across scene loads.
		/// </summary>
		static AudioManager _instance = null;
		public static AudioManager instance{
			get{ return _instance;}
		}

		/// <summary>  
		/// 音乐音效字典   
		/// </summary>  
		private Dictionary<string, AudioSource> audioDicBGM;
		/// <summary>  
		/// 音乐音效字典   
		/// </summary>  
		private Dictionary<string, AudioSource> audioDicSE;
		/// <summary>  
		/// 音乐音效字典   
		/// </summary>  
		private Dictionary<string, AudioSource> audioDicAll;

	// Unityのタイミングとのずれが気になるので、UpdateするかどうかはUnityのタイミングで決定する
	[System.NonSerialized] public bool executeUpdate = false;


	// 背景音乐音量
	public float allBGMVolume{
		get{
			return PlayerPrefs.GetFloat (ALL_BGM_VOLUME_KEY, 1.0f);
		}
		set{
			SetAllBGMVolume (value);
		}
	}
	// 音效音量
	float allSEVolume{
		get{
			return PlayerPrefs.GetFloat (ALL_SE_VOLUME_KEY, 1.0f);
		}
		set{
			SetAllSEVolume (value);
		}
	}

		void Awake ()  
		{   
			// Only the first instance registers itself and survives scene loads; a second copy,
			// such as one in a reloaded scene, is destroyed before it touches the dictionaries.
			if (_instance == null) {
				_instance = this;
				ManagerList.instance.SetManagerList (typeof(AudioManager).Name, gameObject);
				DontDestroyOnLoad (this.gameObject);
				audioDicBGM = new Dictionary<string, AudioSource> ();
				audioDicSE = new Dictionary<string, AudioSource> ();
				audioDicAll = new Dictionary<string, AudioSource> ();

				Transform trf = transform.Find ("BGM");
				if (trf != null) {
					for (int i = 0; i < trf.childCount; i++) {
						AudioSource audioSource = trf.GetChild (i).GetComponent<AudioSource> ();
						// Every child needs an AudioSource with a clip, and clip names must be
						// unique across both groups, since Dictionary.Add throws on a repeated
						// key.
						audioDicBGM.Add (audioSource.clip.name, audioSource);
						audioDicAll.Add (audioSource.clip.name, audioSource);
					}
				}

				trf = transform.Find ("SE");
				if (trf != null) {
					for (int i = 0; i < trf.childCount; i++) {
						AudioSource audioSource = trf.GetChild (i).GetComponent<AudioSource> ();
						audioDicSE.Add (audioSource.clip.name, audioSource);
						audioDicAll.Add (audioSource.clip.name, audioSource);
					}
				}

				// Assigning through the properties applies the stored levels (default 1) to all
				// sources and writes them back to PlayerPrefs.
				allBGMVolume = PlayerPrefs.GetFloat (ALL_BGM_VOLUME_KEY, 1f);
				allSEVolume = PlayerPrefs.GetFloat (ALL_SE_VOLUME_KEY, 1f);
			} else {
				Destroy (this.gameObject);
			}
		}  

	/// <summary>  
	/// 播放指定音效  
	/// </summary>  
	/// <param name="name">音效名称</param>  
	/// <param name="isLoop">是否循环</param>  
	public void PlaySE (string name, bool isLoop = false)  
	{  
		AudioSource audioSource = null;
		audioDicSE.TryGetValue (name, out audioSource);
		if(audioSource == null){
			Debug.LogError (name + "没有了");
			return;
		}

		audioSource.loop = isLoop;
		// ワンショットはループしないので, ループするときはソースで鳴らす
		if (isLoop) {
			audioSource.Play ();
			return;
		}
		// PlayOneShot lets the same effect overlap itself when it is triggered again before it
		// ends.
		audioSource.PlayOneShot (audioSource.clip, 1);  
	}  

	/// <summary>  
	/// 播放指定bgm  
	/// </summary>  
	/// <param name="name">背景音乐名称</param>  
	/// <param name="isLoop">是否循环 </param>  
	public void PlayBGM (string name, bool isLoop)  
	{  
		AudioSource audioSource = null;
		audioDicBGM.TryGetValue (name, out audioSource);
		if(audioSource == null){
			Debug.LogError (name + "没有了");
			return;
		}

		audioSource.loop = isLoop;
		audioSource.Play ();  
	}  

	/// <summary>  
	/// 播放bgm是否正在播放
	/// </summary>  
	/// <param name="name">背景音乐名称</param>  
	public bool IsPlayingBGM (string name)  
	{  
		AudioSource audioSource = null;
		audioDicBGM.TryGetValue (name, out audioSource);
		if(audioSource == null){
			Debug.LogError (name + "没有了");
			return false;
		}

		return audioSource.isPlaying;  
	}  

	/// <summary>
	/// 停止BGM 立即停止
	/// </summary>
	/// <param name="name">Name.</param>
	public void Stop (string name)  
	{  
		// Uses the combined dictionary, so this stops either music or an effect by clip name.
		audioDicAll [name].Stop();
	}  
	/// <summary>
	/// 停止BGM 一定时间后停止
	/// </summary>
	/// <param name="clipName">Clip name.</param>
	public void Stop(string clipName, float fadeTime)  
	{
		StartCoroutine (FadeOutSound (audioDicAll [clipName], fadeTime));
	}  
	// 音楽音量をフェードアウト
	IEnumerator FadeOutSound (AudioSource source, float fadeTime)
	{  
		float time = 0f;
		// 今の音量から下げ, 止めたら元に戻す (次に鳴らすときに無音にならないように)
		float startVolume = source.volume;
		while (time <= fadeTime) {
			// Volume falls linearly from its level to silent; with a fadeTime of 2 seconds it is
			// half after one second, and the source stops once the elapsed time passes fadeTime.
			float volume = Mathf.Lerp (startVolume, 0f, (time / fadeTime));
			source.volume = volume;
			time += Time.deltaTime;
			yield return null;
		}

		source.Stop ();
		source.volume = startVolume;
	}  

	/// <summary>
	/// 設定したSE音量を一時適用する.設定を保存するかどうか.
	/// </summary>
	/// <param name="volume">Volume.</param>
	/// <param name="isSave">If set to <c>true</c> is save.</param>
	public void SetAllSEVolume(float volume, bool isSave = true){
		foreach (AudioSource audioSource in audioDicSE.Values) {
			audioSource.volume = volume;
		}

		// With isSave false the level is only previewed and the stored value is untouched, so a
		// later executeUpdate pass in LateUpdate restores the saved level.
		if (isSave) {
			PlayerPrefs.SetFloat (ALL_SE_VOLUME_KEY, volume);
		}
	}

	/// <summary>
	/// 設定したBGM音量を一時適用する.設定を保存するかどうか.
	/// </summary>
	/// <param name="volume">Volume.</param>
	/// <param name="isSave">If set to <c>true</c> is save.</param>
	public void SetAllBGMVolume(float volume, bool isSave = true){
		foreach (AudioSource audioSource in audioDicBGM.Values) {
			audioSource.volume = volume;
		}

		if (isSave) {
			PlayerPrefs.SetFloat (ALL_BGM_VOLUME_KEY, volume);
		}
	}

// メニュー画面などでスライダーなどでBGM、SEの音量調整を反映したい場合に利用する
// executeUpdateをtrueにすると次のフレームで一度だけ音量設定を更新する
	void LateUpdate(){
		// Reads both levels from PlayerPrefs and reapplies them, then clears the flag so this runs
		// once per request.
		if (executeUpdate) {
			SetAllBGMVolume (allBGMVolume);
			SetAllSEVolume (allSEVolume);
			executeUpdate = false;
		}
	}
	}
