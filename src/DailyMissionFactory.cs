/*
 * DailyMissionData holds one mission's inspector values: the required amount per difficulty, the
 * reward and the sprites. It also carries a runtime id and difficulty. The factory picks three
 * different missions at random, one each for easy, normal and difficult. It writes their indices
 * and difficulties to SaveManager under "Mission:[i]..." keys with the clear flag reset to 0.
 * LoadDailyMission reads the same keys back. The returned objects are the missionData elements
 * themselves, so setting a difficulty changes the shared array entry.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DailyMissionData
{
    [SerializeField]
    private DailyMission.REQUIRE_CATEGORY _requireCategory;
    [SerializeField]
    private int _requireEasy;
    [SerializeField]
    private int _requireNormal;
    [SerializeField]
    private int _requireDifficult;

    [SerializeField]
    private DailyMission.REWARD_CATEGORY _rewardCategory;
    [SerializeField]
    private int _rewardNum;

    [SerializeField]
    public Sprite[] requireSprite;

    /// <summary>
    /// These are not serialized. They are filled in when missions are picked or loaded.
    /// </summary>
    [System.NonSerialized]
    public int missionID;
    [System.NonSerialized]
    public DailyMission.DIFFICULTY difficulty = DailyMission.DIFFICULTY.DIFFICLUTY_NONE;


    public DailyMission.REQUIRE_CATEGORY requireCategory
    {
        get{ return _requireCategory; }
        set { _requireCategory = value; }
    }
    public int requireEasy
    {
        get { return _requireEasy; }
        set { _requireEasy = value; }
    }
    public int requireNarmal
    {
        get { return _requireNormal; }
        set { _requireNormal = value; }
    }
    public int requireDifficult
    {
        get { return _requireDifficult; }
        set { _requireDifficult = value; }
    }

    public DailyMission.REWARD_CATEGORY rewardCategory
    {
        get { return _rewardCategory; }
        set { _rewardCategory = value; }
    }

    public int rewardNum
    {
        get { return _rewardNum; }
        set { _rewardNum = value; }
    }

    public Sprite GetRequireSprite()
    {
        // The difficulty's integer value is the index, so the sprite order must follow the
        // DIFFICULTY enum.
        return requireSprite[(int)difficulty];
    }

    /// <summary>
    /// Only the fish reward has a name. Every other category returns null.
    /// </summary>
    public string GetItemName()
    {
        switch(rewardCategory)
        {
            case DailyMission.REWARD_CATEGORY.REWARD_FISH:
                return "鱼";
        }

        return null;
    }

    public PresentData ConvertPresentData()
    {
        // A reward category other than fish returns null. Fish gives rewardNum fish with the daily
        // bonus reason, dated today at midnight.
        PresentData presentData = new PresentData();

        switch(rewardCategory)
        {
			case DailyMission.REWARD_CATEGORY.REWARD_FISH:
				presentData.category = PresentData.CATEGORY.PRESENT_FISH;
				break;
            default:
                return null;
        }

        presentData.presentNum = rewardNum;
        presentData.reason = PresentData.REASON.REASON_DAILY_BONUS;
		presentData.presentDate = System.DateTime.Today;

        return presentData;
    }
}

[System.Serializable]
public class DailyMissionFactory : MonoBehaviour
{
    [SerializeField]
    private DailyMissionData[] missionData;

    private int missionCount;

    private List<int> missionId;

    public List<DailyMissionData> CreateDailyMission(int count)
    {
        // The stored count is the number of slots SaveMissionData writes.
        missionCount = count;

        // ID一覧作成 (用意されたミッション全部から選ぶ)
        missionId = new List<int>();
        // Each pick removes its index from this list, so the three difficulties always get
        // different missions. missionData needs at least three entries.
        for(int i=0; i<missionData.Length; i++)
        {
            missionId.Add(i);
        }

        // ランダム任務数分取得
        List<DailyMissionData> missions = new List<DailyMissionData>();
        SetDificultMission(missions, DailyMission.DIFFICULTY.DIFFICULTY_EASY);
        SetDificultMission(missions, DailyMission.DIFFICULTY.DIFFICULTY_NORMAL);
        SetDificultMission(missions, DailyMission.DIFFICULTY.DIFFICULTY_DIFFICULT);

        // 今日の分をセーブ
        SaveMissionData(missions);

        return missions;
    }

    // 前回作成したものをロードしてくる
    public List<DailyMissionData> LoadDailyMission(int count)
    {
        missionCount = count;

        // セーブマネージャー取得
        SaveManager saveM = SaveManager.Instance;

        List<DailyMissionData> missions = new List<DailyMissionData>();

        // それぞれのデータをロード
        for(int i = 0; i<missionCount; i++)
        {
            // A slot with no saved keys loads mission 0 with DIFFICLUTY_NONE.
            int missionID = saveM.GetInt("Mission:[" + i + "]MissonID", 0, false);
            int diff = saveM.GetInt("Mission:[" + i + "]Difficulty", (int)DailyMission.DIFFICULTY.DIFFICLUTY_NONE, false);

			// ミッションデーター作成
			DailyMissionData data = missionData[missionID];
			data.difficulty = (DailyMission.DIFFICULTY)diff;

            missions.Add(data);
        }

        return missions;
    }

    // 指定した難易度をランダムに設定
    private void SetDificultMission(List<DailyMissionData> dat,DailyMission.DIFFICULTY dif)
    {
        // 最初から差分を入れておいて、このメソッド内でそれをセットするように変更
        int randomIndex = Random.Range(0, missionId.Count);
        Debug.Log("missionID:" + missionData[missionId[randomIndex]].requireCategory.ToString());

        // 値をオブジェクトに代入
        missionData[missionId[randomIndex]].difficulty = dif;
        // The array index is stored as the id, and that is what LoadDailyMission uses to find the
        // entry again.
        missionData[missionId[randomIndex]].missionID = missionId[randomIndex];
        //リストにデータを保存
        dat.Add(missionData[missionId[randomIndex]]);

        // 今回の用にIDを消去
        missionId.RemoveAt(randomIndex);
    }

    private void SaveMissionData(List<DailyMissionData> dat)
    {
        int realNum = 0;

        for(int i=0; i<missionCount; i++)
        {
            switch(dat[i].difficulty)
            {
                case DailyMission.DIFFICULTY.DIFFICULTY_EASY:
                    realNum = dat[i].requireEasy;
                    break;
                case DailyMission.DIFFICULTY.DIFFICULTY_NORMAL:
                    realNum = dat[i].requireNarmal;
                    break;
                case DailyMission.DIFFICULTY.DIFFICULTY_DIFFICULT:
                    realNum = dat[i].requireDifficult;
                    break;
            }

            // セーブマネージャー取得
            SaveManager save = SaveManager.Instance;

            // 配列保存
            save.SetInt("Mission:[" + i + "]MissonID", dat[i].missionID, false);
            save.SetInt("Mission:[" + i + "]Difficulty", (int)dat[i].difficulty, false);
            save.SetInt("Mission:[" + i + "]IsClear", 0, false);
        }
    }
}
