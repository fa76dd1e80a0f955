/*
 * Keeps the player's records and choices in memory (high scores, selected character and equipment
 * keys, utineko equipment keys, login streak, tweet flag, per-character use counts) and persists
 * them through SaveManager and PlayerPrefs. Awake makes the first instance a singleton that
 * survives scene loads. SetUp must then run once, after NekoDataManager, EquipmentDataManager and
 * UtinekoManager exist, to load every value. Most setters update the field and save at once, and
 * Save writes the whole state back on pause or quit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDataManager : MonoBehaviour
{
	/// <summary>
	/// These strings are storage keys; renaming one leaves data saved under the old name unread.
	/// </summary>
	public const string SCORE_UPDATE_KEY = "IS_SCORE_UPDATE";
	public const string HISCORE_KEY = "HI_SCORE";
	public const string HISCORE_SELECT_NEKO = "HI_SCORE_SELECT_NEKO";
	public const string HISCORE_SELECT_EQUIP = "HI_SCORE_SELECT_EQUIP";
	public const string HIFISH_KEY = "HI_FISH";
	public const string HIDISTANCE_KEY = "HI_DISTANCE";
	public const string SELECT_NEKO_KEY = "NOW_NEKO";
	public const string SELECT_UTINEKO_NUMBER_KEY = "NOW_UTINEKO_NO";
	public const string COUNT_CONTINUE_LOGIN = "CONTINUE_LOGIN";
	public const string IS_TWEET_IN_A_DAY = "TWEET_IN_A_DAY";

	/// <summary>
	/// Set by SetUp; until then Save writes nothing and the use-count dictionary is still null.
	/// </summary>
	private bool isSetUp = false;

	private bool _isTodayLoginFirst = false;

	private long _hiScore;
	private NekoData.NekoId _hiScoreNekoId;
	private string _hiScoreEquipKey;
	private int _hiFish;
	private int _hiDistance;
	private bool _isScoreUpdate;

	private NekoData.NekoId _nekoId;
	/// <summary>
	/// Holds entries only for released characters, filled in LoadEquipKey.
	/// </summary>
	private Dictionary<NekoData.NekoId, string> _equipKey;

	/// <summary>
	/// Keyed by utineko index, 0 up to the utineko count minus 1.
	/// </summary>
	private Dictionary<int, string> _equipUtinekoKey;
	private int _selectUtinekoNo = 0;

	private int _countContinueLogin;

	private int _isTweet;

	private Dictionary<NekoData.NekoId, int> _useCountNeko;

	private static PlayerDataManager instance = null;

	public static PlayerDataManager Instance
	{
		get
		{
			return instance;
		}
	}

	public bool isTodayLoginFirst
	{
		get
		{
			return _isTodayLoginFirst;
		}
		set
		{
			_isTodayLoginFirst = value;
		}
	}

	public long hiScore
	{
		get
		{
			return _hiScore;
		}
	}

	public NekoData.NekoId hiScoreNekoId
	{
		get
		{
			return _hiScoreNekoId;
		}
	}

	public string hiScoreEquipKey
	{
		get
		{
			return _hiScoreEquipKey;
		}
	}

	public int hiFish
	{
		get
		{
			return _hiFish;
		}
	}

	public int hiDistance
	{
		get
		{
			return _hiDistance;
		}
	}

	public bool isScoreUpdate
	{
		get
		{
			return _isScoreUpdate;
		}
	}

	public NekoData.NekoId nekoId
	{
		get
		{
			return _nekoId;
		}
	}

	public string equipKey
	{
		get
		{
			// Throws KeyNotFoundException if the selected id is not a released character; SetUp
			// falls back to a released id, but SetSelectNeko does not check.
			return _equipKey[nekoId];
		}
	}

	public string equipUtinekoKey
	{
		get
		{
			return _equipUtinekoKey[selectUtinekoNo];
		}
	}

	public string GetEquipUtinekoKey(int utinekoNo)
	{
		// Indices at or above utinekoHasMax return an empty string without a lookup.
		if (utinekoNo < UtinekoManager.Instance.utinekoHasMax)
		{
			return _equipUtinekoKey[utinekoNo];
		}
		else
		{
			return string.Empty;
		}
	}

	public int selectUtinekoNo
	{
		get
		{
			return _selectUtinekoNo;
		}
	}

	public int countContinueLogin
	{
		get
		{
			return _countContinueLogin;
		}
	}

	public int isTweet
	{
		get
		{
			return _isTweet;
		}
		set
		{
			_isTweet = value;
		}
	}

	public int GetUseCountNeko(NekoData.NekoId id)
	{
		return _useCountNeko[id];
	}

	public int GetplayCount()
	{
		int playCount = 0;

		// Sums the use counts of released characters only, e.g. 3 and 5 give 8.
		foreach(NekoData.NekoId nekoId in _useCountNeko.Keys)
		{
			playCount += _useCountNeko[nekoId];
		}

		return playCount;
	}


	void Awake ()
	{	
		// A second copy destroys itself and returns before touching instance, so the first one
		// stays the singleton.
		if (instance != null)
		{
			Destroy(this.gameObject);
			return;
		}

		_equipKey = new Dictionary<NekoData.NekoId, string>();
		_equipUtinekoKey = new Dictionary<int, string>();

		instance = this;
		ManagerList.instance.SetManagerList(typeof(PlayerDataManager).Name, this.gameObject);

		DontDestroyOnLoad(this.gameObject);
	}

	public void SetUp()
	{
		// Repeated calls do nothing, so later in-memory changes are not overwritten by a reload.
		if (!isSetUp)
		{
			UpdateloginDate();
			
			string hiscorestr = SaveManager.Instance.GetString(HISCORE_KEY, "0");
			// Stored as text so the full long range round-trips; long.Parse throws if the stored
			// text is not a number.
			_hiScore = long.Parse(hiscorestr);
			_hiScoreNekoId = (NekoData.NekoId)SaveManager.Instance.GetInt(HISCORE_SELECT_NEKO, 0);
			_hiScoreEquipKey = PlayerPrefs.GetString(HISCORE_SELECT_EQUIP, string.Empty);
			_hiFish = SaveManager.Instance.GetInt(HIFISH_KEY, 0);
			_hiDistance = SaveManager.Instance.GetInt(HIDISTANCE_KEY, 0);

			_nekoId = (NekoData.NekoId)SaveManager.Instance.GetInt(SELECT_NEKO_KEY, 0);
			_selectUtinekoNo = SaveManager.Instance.GetInt(SELECT_UTINEKO_NUMBER_KEY, 0);
			// A saved character that is not released falls back to ID_TAMANOJOU, so equipKey later
			// finds an entry.
			if (!NekoDataManager.Instance.IsReleaseNeko(nekoId))
			{
				_nekoId = NekoData.NekoId.ID_TAMANOJOU;
			}

			_isTweet = SaveManager.Instance.GetInt(IS_TWEET_IN_A_DAY, 0);
			_isScoreUpdate = SaveManager.Instance.GetInt(SCORE_UPDATE_KEY, 0) == 0 ? false : true;

			LoadEquipKey();
			LoadUseCountNeko();

			isSetUp = true;
		}
	}

	public void UpdateloginDate()
	{
		// True only on the first run of a new calendar day, as decided by SetTodayLoginDate.
		isTodayLoginFirst = SetTodayLoginDate();
	}

	private void LoadUseCountNeko()
	{
		NekoData.NekoId[] nekoIdArray = NekoDataManager.Instance.GetReleaseNekoList();
		_useCountNeko = new Dictionary<NekoData.NekoId, int>();

		for (int i = 0; i < nekoIdArray.Length; i++)
		{
			// Each count lives under a key built from the id's integer value, e.g.
			// NekoUseCount[2].
			_useCountNeko.Add(nekoIdArray[i], SaveManager.Instance.GetInt("NekoUseCount["+(int)nekoIdArray[i]+"]", 0));
		}
	}

	private void LoadEquipKey()
	{
		NekoData.NekoId[] nekoIdArray = NekoDataManager.Instance.GetReleaseNekoList();

		for (int i = 0; i < nekoIdArray.Length; i++)
		{
			string defKey = CreateDefaultKey(nekoIdArray[i]);

			// Characters with no stored key get their default, and every key, stored or default,
			// passes through SwapKey before use.
			string configKey = PlayerPrefs.GetString("Equip" + (int)nekoIdArray[i], defKey);
			configKey = EquipmentDataManager.Instance.SwapKey(configKey);

			Debug.Log("Equip" + (int)nekoIdArray[i] + ":" + configKey);

			_equipKey.Add(nekoIdArray[i], configKey);
		}

		for (int i = 0; i < UtinekoManager.Instance.GetUtinekoCount(); i++)
		{
			// Utineko slots default to uti000 and, unlike character keys, skip SwapKey.
			string defKey = "uti000";

			string configKey = PlayerPrefs.GetString("EquipUtineko" + i, defKey);
			_equipUtinekoKey.Add(i, configKey);
		}
	}

	public void AddEquipUtinekoKey()
	{
		// The new index equals the current count, so this must run before UtinekoManager counts
		// the new utineko; Dictionary.Add throws if that index already exists.
		int utinekoCount = UtinekoManager.Instance.GetUtinekoCount();
		string defKey = "uti000";

		PlayerPrefs.SetString("EquipUtineko"  + utinekoCount, defKey);
		_equipUtinekoKey.Add(utinekoCount, defKey);
	}
	
	public void DeleteEquipUtinekoKey()
	{
		// Removes the highest index, count minus 1, so it must run before UtinekoManager drops the
		// utineko.
		int utinekoCount = UtinekoManager.Instance.GetUtinekoCount() - 1;

		PlayerPrefs.DeleteKey("EquipUtineko"  + utinekoCount);
		_equipUtinekoKey.Remove(utinekoCount);

		PlayerPrefs.Save();
	}

	private string CreateDefaultKey(NekoData.NekoId id)
	{
		// Gives each listed character its default equipment key; an id without a case logs and
		// returns an empty string.
		switch(id)
		{
		case NekoData.NekoId.ID_TAMANOJOU:
			return"tama000";

		case NekoData.NekoId.ID_MIKOGAMI:
			return "miko000";

		case NekoData.NekoId.ID_LU_AND_CY:
			return "lucy000";

		case NekoData.NekoId.ID_TORA:
			return "tora000";

		case NekoData.NekoId.ID_MONAKA:
			return "mona000";

		case NekoData.NekoId.ID_KANPACHI:
			return "kanpa000";
			
		case NekoData.NekoId.ID_UTINEKO:
			return "uti000";

		case NekoData.NekoId.ID_UNAGI:
			return "una000";

		case NekoData.NekoId.ID_TITIUE:
			return "titi000";

		case NekoData.NekoId.ID_BURURUBERURU:
			return "bube000";

		case NekoData.NekoId.ID_HOIPPU:
			return "hoi000";

		default:
			Debug.Log("ID外の領域です");
			return string.Empty;
		}
	}

	private bool SetTodayLoginDate()
	{
		// Loads the stored streak first so it is in memory whether or not it is reset below.
		_countContinueLogin = SaveManager.Instance.GetInt(COUNT_CONTINUE_LOGIN, 0);

		string loginDate = PlayerPrefs.GetString("LOGINDAY", "1/1/2015 00:00:00 AM");

		System.DateTime pastdate;
		// If parsing fails, pastdate keeps DateTime's default value, the gap becomes huge and the
		// day counts as new with the streak reset.
		System.DateTime.TryParse(loginDate, out pastdate);

		System.DateTime today = System.DateTime.Today;

		System.TimeSpan daysSpan = today - pastdate;
		double dayDistance = daysSpan.TotalDays;

		// A gap of 0 days, or a stored date in the future, returns false; a gap of 1 day keeps the
		// streak; 2 or more days resets it to 0. Both of the latter return true.
		if (dayDistance <= 0)
		{
			return false;
		}
		else if (dayDistance >= 2)
		{
			SetCountContinueLogin(0);
		}

		return true;
	}

	/// <summary>
	/// 選択したネコを設定する
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SetSelectNeko(NekoData.NekoId id)
	{
		_nekoId = id;
		// id should be a released character, since equipKey and the use counts hold released ids
		// only.
		SaveManager.Instance.SetInt(SELECT_NEKO_KEY, (int)nekoId, false);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// utinekoの表示段号を設定する
	/// </summary>
	/// <param name="utinekoNo">Utineko no.</param>
	public void SetUtinekoNo(int utinekoNo)
	{
		_selectUtinekoNo = utinekoNo;
		SaveManager.Instance.SetInt(SELECT_UTINEKO_NUMBER_KEY, _selectUtinekoNo, false);
		SaveManager.Instance.Save();
	}

	/// <summary>
	/// 選択したネコの装備を設定する
	/// </summary>
	/// <param name="equipKey">Equip key.</param>
	public void SetSelectEquipKey(string equipKey)
	{
		_equipKey[nekoId] = equipKey;
		Debug.Log(equipKey + "をセーブ");
		PlayerPrefs.SetString("Equip" + (int)nekoId, equipKey);
		PlayerPrefs.Save();
	}

	public void SetSelectUtinekoEquipKey(string equipKey)
	{
		_equipUtinekoKey[selectUtinekoNo] = equipKey;
		Debug.Log(equipKey + "をセーブ");
		// Written through equipUtinekoKey, which reads the entry just updated above, so the update
		// must come first.
		PlayerPrefs.SetString("EquipUtineko" + selectUtinekoNo, equipUtinekoKey);
		PlayerPrefs.Save();
	}


	/// <summary>
	/// スコアを設定する
	/// </summary>
	/// <param name="score">Score.</param>
	public void SetHiScore(long score)
	{
		_hiScore = score;

		SaveManager.Instance.SetString(HISCORE_KEY, hiScore.ToString(), false);
		SaveManager.Instance.Save();
	}

	/// <summary>
	/// 今選択しているネコをハイスコアのやつとして選択する
	/// </summary>
	public void SetHiScoreSelectNeko()
	{
		_hiScoreNekoId = _nekoId;

		SaveManager.Instance.SetInt(HISCORE_SELECT_NEKO, (int)_nekoId, false);
		SaveManager.Instance.Save();
	}

	/// <summary>
	/// 今選択しているネコの装備うハイスコアのやつとして選択する
	/// </summary>
	public void SetHiScoreSelectEquip()
	{
		// Copies the key of whichever character is selected at the time of the call.
		_hiScoreEquipKey = equipKey;

		PlayerPrefs.SetString(HISCORE_SELECT_EQUIP, equipKey);
		PlayerPrefs.Save();
	}

	public void SetHiFish(int score)
	{
		_hiFish = score;

		SaveManager.Instance.SetInt(HIFISH_KEY, hiFish, false);
		SaveManager.Instance.Save();
	}

	public void SetHiDistance(int score)
	{
		_hiDistance = score;

		SaveManager.Instance.SetInt(HIDISTANCE_KEY, hiDistance, false);
		SaveManager.Instance.Save();
	}

	public void SetBestScore(int scoreKind,int newScore, string key)
	{
		scoreKind = newScore;

		SaveManager.Instance.SetInt(key, scoreKind, false);
		SaveManager.Instance.Save();
	}

	public void SetCountContinueLogin(int loginCount)
	{
		_countContinueLogin = loginCount;

		SaveManager.Instance.SetInt(COUNT_CONTINUE_LOGIN, countContinueLogin, false);
		SaveManager.Instance.Save();
	}

	public void SetIsTweet(int isTweet)
	{
		_isTweet = isTweet;

		SaveManager.Instance.SetInt(IS_TWEET_IN_A_DAY, _isTweet, false);
		SaveManager.Instance.Save();
	}


	public void SetIsScoreUpdate (bool isUpdate)
	{
		// Stored as 1 or 0; SetUp reads any nonzero value back as true.
		_isScoreUpdate = isUpdate;
		int udtInt = 0;
		if (isUpdate)
		{
			udtInt = 1;
		}
		SaveManager.Instance.SetInt(SCORE_UPDATE_KEY, udtInt);
		SaveManager.Instance.Save();
	}


	void Save()
	{
		// Nothing is written before SetUp or before the tutorial has ended.
		if (isSetUp)
		{
			Debug.Log("アプリ終了");

			if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
			{
				SaveManager.Instance.SetInt(COUNT_CONTINUE_LOGIN, _countContinueLogin, false);

				SaveManager.Instance.SetString(HISCORE_KEY, _hiScore.ToString(), false);

				if (_hiScoreEquipKey != string.Empty)
				{
					// The high-score equipment key passes through SwapKey again before it is
					// written.
					_hiScoreEquipKey = EquipmentDataManager.Instance.SwapKey(_hiScoreEquipKey);
					PlayerPrefs.SetString(HISCORE_SELECT_EQUIP, _hiScoreEquipKey);
				}

				SaveManager.Instance.SetInt(HIFISH_KEY, _hiFish, false);
				SaveManager.Instance.SetInt(HIDISTANCE_KEY, _hiDistance, false);

				SaveManager.Instance.SetInt(SELECT_NEKO_KEY, (int)_nekoId, false);

				// Each released character needs entries in both _equipKey and _useCountNeko, or
				// these lookups throw.
				foreach(NekoData.NekoId id in NekoDataManager.Instance.GetReleaseNekoList())
				{
					PlayerPrefs.SetString("Equip" + (int)id, _equipKey[id]);

					Debug.Log("SelectUseCount["+id+"]:" + _useCountNeko[id]);
					SaveManager.Instance.SetInt("NekoUseCount["+(int)id+"]", _useCountNeko[id], false);
				}

				// Writes slots 0..UtinekoStockCount-1, so the dictionary must hold each of those
				// indices.
				for(int i = 0; i < UtinekoManager.Instance.UtinekoStockCount; i++)
				{
					PlayerPrefs.SetString("EquipUtineko" + i, _equipUtinekoKey[i]);
				}

				PlayerPrefs.Save();

				SaveManager.Instance.Save();
			}
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Saves only when the app goes into the background, not when it resumes.
		if (pauseStatus)
		{
			Save();
		}
	}

	void OnApplicationQuit()
	{
		Save();
	}

	public void AddUseCountNeko()
	{

		// Increments the selected character's count and saves it at once; the id must be a
		// released character.
		_useCountNeko[nekoId]++;
		Debug.Log(nekoId + "UseCount:" +_useCountNeko[nekoId]);
	
		SaveManager.Instance.SetInt("NekoUseCount["+(int)nekoId+"]", _useCountNeko[nekoId], false);
		SaveManager.Instance.Save();
	}
}
