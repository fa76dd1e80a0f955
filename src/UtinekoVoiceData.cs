/*
 * Stores one selectable voice entry: a lookup key, a display name, the names of the button and
 * favorite icon sprites, and the asset bundle that holds them. All of these are set in the
 * Inspector and can be reassigned through the properties.
 */
using UnityEngine;

public class UtinekoVoiceData : MonoBehaviour {
	/// <summary>
	/// 音声のキー.
	/// </summary>
	[SerializeField] private string key;
	/// <summary>
	/// ボイス名.
	/// </summary>
	[SerializeField] private string voiceName;
	/// <summary>
	/// ボタンに表示する選択肢、テキスト.
	/// </summary>
	[SerializeField] private string buttonSprite;
	/// <summary>
	/// お気に入りボタンの画像.
	/// </summary>
	[SerializeField] private string iconSprite;
	//-----------------------------------Assetbundle.
	[SerializeField] [Space(10)]	private string loadAssetBundleName = string.Empty;

    public string Key {
		get {
			return key;
		}
		set {
			key = value;
		}
	}

	public string VoiceName {
		get {
			return voiceName;
		}
		set {
			voiceName = value;
		}
	}

    public string ButtonSprite {
		get {
			return buttonSprite;
		}
		set {
			buttonSprite = value;
		}
	}

	public string IconSprite {
		get {
			return iconSprite;
		}
		set {
			iconSprite = value;
		}
	}

	/// <summary>
	/// Until it is assigned, this starts as an empty string rather than null.
	/// </summary>
	public string LoadAssetBundleName {
		get {
			return loadAssetBundleName;
		}
		set {
			loadAssetBundleName = value;
		}
	}
}
