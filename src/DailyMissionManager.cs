/*
 * Keeps today's daily missions and the running distance, fish and score totals that count toward
 * them, as a single instance kept across scene loads. Either LoadDailyStatus (reading the save) or
 * InitDailyMission (creating fresh missions) must run first; until then GetNowMission returns null
 * and ReflectPlayResult ignores results. Missions are cleared one at a time in list order.
 * ReflectPlayResult adds a play's results, and CheckClearMission tests only the current mission;
 * on success it resets the totals, sends the reward to PresentStock and advances the saved index.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyMissionManager : MonoBehaviour
{
	private const string dailyDistanceKey = "DailyDistance";
	private const string dailyFishKey = "DailyFish";
	private const string dailyScoreKey = "DailyScore";
	[SerializeField]
	public int missionCount;

	private List<DailyMissionData> todayMissionData;

	private bool isReady = false;

	private int _runDistance;
	private int _getFish;
	/// <summary>
	/// Score is a long, so it is saved as text under dailyScoreKey, while distance and fish use
	/// integer slots.
	/// </summary>
	private long _getScore;

    private DailyMissionFactory factory;

	private static DailyMissionManager _instance = null;

	private int _nowMissionNum;

	// 指定したミッションがクリアしているか検査する用
	[System.NonSerialized]
	public bool[] isClearNow;

	public static DailyMissionManager instance
	{
		get { return _instance; }
		private set { }
	}

	public int runDistance
	{
		get { return _runDistance; }
	}
	public int getFish
	{
		get { return _getFish; }
	}
	public long getScore
	{
		get { return _getScore; }
	}

	public int nowMissionNum
	{
		get { return _nowMissionNum; }
	}

	private void Awake()
	{
		// The first instance registers itself; any later copy, such as one created when its scene
		// is loaded again, destroys its own GameObject.
		if(_instance == null)
		{
            _instance = this;
            factory = GetComponent<DailyMissionFactory>();
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// 日付が変わっていなかった場合、セーブデーターを読み込む
	/// </summary>
	public void LoadDailyStatus()
    {
        SaveManager saveM = SaveManager.Instance;

        this._runDistance = saveM.GetInt(dailyDistanceKey, 0, false);

		this._getFish = saveM.GetInt(dailyFishKey, 0, false);

		string scoreText = saveM.GetString(dailyScoreKey, "0", false);
        // long.Parse throws if the saved text is not a number; an absent key yields the default
        // "0".
        this._getScore = long.Parse(scoreText);

        // Clear flags start false here instead of being read from the save.
        isClearNow = new bool[missionCount];

		// セーブデーター読み込み
		todayMissionData = new List<DailyMissionData>();
		todayMissionData = factory.LoadDailyMission(missionCount);

        this._nowMissionNum = saveM.GetInt("NowMission", 0, false);

		isReady = true;

		for (int i = 0; i < missionCount; i++)
		{
			isClearNow[i] = false;
		}
    }

    /// <summary>
    /// 初回に一日1回作るデーター
    /// </summary>
    public void InitDailyMission()
    {
        // セーブマネージャー取得
        SaveManager saveM = SaveManager.Instance;

		InitPlayDataInADay();
		InitNowMissionNum();

		isClearNow = new bool[missionCount];

		// ミッション取得
		todayMissionData = new List<DailyMissionData>();
		todayMissionData = factory.CreateDailyMission(missionCount);

		isReady = true;

        // Unlike LoadDailyStatus, this flushes the save, so the zeroed totals and mission index
        // are persisted immediately.
        saveM.Save();
    }

    /// <summary>
    /// 現在のミッション取得
    /// </summary>
    /// <returns></returns>
	public DailyMissionData GetNowMission()
	{
		if (isReady)
		{
			// Example: with missionCount 3, an index of 3 means all three missions are cleared, so
			// null is returned.
			if (missionCount <= nowMissionNum)
				return null;

			return todayMissionData[nowMissionNum];
		}

		return null;
    }

    /// <summary>
    /// 指定した配列番号のミッション取得
    /// </summary>
    /// <param name="missionNum"></param>
    /// <returns></returns>
	public DailyMissionData GetTodayMission(int missionNum)
	{
		if (0 <= missionNum && missionNum < missionCount)
		{
			return todayMissionData[missionNum];
		}

		Debug.LogError("リスト配列オーバー @GetDailyBonus");
		return null;
	}

	/// <summary>
	/// 現在のミッション番号を初期化
    /// </summary>
	private void InitNowMissionNum()
	{
		SaveManager save = SaveManager.Instance;

		_nowMissionNum = 0;

		save.SetInt("NowMission", _nowMissionNum, false);
	}

	private void ProceedNextMission()
	{
		SaveManager save = SaveManager.Instance;

		_nowMissionNum++;

		save.SetInt("NowMission", nowMissionNum, false);
    }
	
	/// <summary>
	/// Each Add method updates the in-memory total and stages the value in the save;
	/// ReflectPlayResult flushes it with Save afterwards.
	/// </summary>
	private void AddRunDistance(int distance)
	{
        SaveManager save = SaveManager.Instance;

        _runDistance += distance;

		save.SetInt(dailyDistanceKey, runDistance, false);
    }

	private void AddGetFish(int fishCount)
	{
		SaveManager save = SaveManager.Instance;

		_getFish += fishCount;

		save.SetInt(dailyFishKey, getFish, false);
	}

	private void AddGetScore(long scoreCount)
	{
		SaveManager save = SaveManager.Instance;

		_getScore += scoreCount;

		save.SetString(dailyScoreKey, getScore.ToString(), false);
    }

    private void InitPlayDataInADay()
    {
        SaveManager save = SaveManager.Instance;

        _runDistance = 0;
		_getFish = 0;
		_getScore = 0;

        save.SetInt(dailyDistanceKey, runDistance, false);
		save.SetInt(dailyFishKey, getFish, false);
		save.SetString(dailyScoreKey, getScore.ToString(), false);
    }

    /// <summary>
    /// プレイ後に始めに保存してあったものに加算計算する
    /// </summary>
    /// <param name="distance"></param>
    /// <param name="fish"></param>
    /// <param name="score"></param>
	public void ReflectPlayResult(int distance, int fish, long score)
	{
		// Order matters: the totals are added first, then the clear check may reset them and
		// advance the index, and only then is everything written out by Save.
		if (isReady)
		{
			AddRunDistance(distance);
			AddGetFish(fish);
			AddGetScore(score);

			CheckClearMission();

			SaveManager.Instance.Save();
		}
	}

	public void CheckClearMission()
	{
        SaveManager save = SaveManager.Instance;

        if (missionCount <= nowMissionNum)
            return;

		int category = (int)todayMissionData[nowMissionNum].requireCategory;
		// Stays 0 if the difficulty matches no case, and then any non-negative total satisfies the
		// comparison.
		int req = 0;

        bool isClear = false;

        // レベルごとの必要数取得
		switch (todayMissionData[nowMissionNum].difficulty)
		{
			case DailyMission.DIFFICULTY.DIFFICULTY_EASY:
				req = todayMissionData[nowMissionNum].requireEasy;
				break;
			case DailyMission.DIFFICULTY.DIFFICULTY_NORMAL:
				req = todayMissionData[nowMissionNum].requireNarmal;
				break;
			case DailyMission.DIFFICULTY.DIFFICULTY_DIFFICULT:
				req = todayMissionData[nowMissionNum].requireDifficult;
				break;
		}

		// カテゴリ確認
		switch (category)
		{
			case (int)DailyMission.REQUIRE_CATEGORY.MISSION_RUN_DISTANCE:
				Debug.Log("要求距离:"+req+"m");
				Debug.Log("累计距离:"+runDistance+"m");
				isClear = req <= runDistance;
				break;
			case (int)DailyMission.REQUIRE_CATEGORY.MISSION_GET_FISH:
				Debug.Log("要求鱼:" + req + "个");
				Debug.Log("累计鱼:" + getFish + "个");
				isClear = req <= getFish;
				break;
			case (int)DailyMission.REQUIRE_CATEGORY.MISSION_GET_SCORE:
				Debug.Log("要求分数:" + req + "点");
				Debug.Log("累计分数:" + getScore + "点");
				isClear = req <= getScore;
				break;
			case -1:
				Debug.LogError("没有保存任务信息！");
				break;
		}

        if (isClear)
        {
			Debug.Log("任务通关!");

			// Example: a 3000 m requirement with 3200 m run clears the mission and resets all
			// three totals to 0, so the extra 200 m does not carry over and at most one mission
			// clears per call.
			InitPlayDataInADay();

			// The flag and the reward use the cleared mission's index because ProceedNextMission
			// runs last.
			isClearNow[nowMissionNum] = true;

			// 報酬はプレゼントボックスへ
			PresentStock.instance.AddPresent(todayMissionData[nowMissionNum].ConvertPresentData());

            ProceedNextMission();
        }
        else
        {
			Debug.Log("任务未完成");
		}
	}

}
