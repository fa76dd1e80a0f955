/*
 * Displays the current daily mission once the tutorial has ended: an icon, a requirement sprite, a
 * fill gauge and a 'current／required' text. SetUpImage must run before SetUpText, because the
 * progress calculation inside SetUpImage stores nowValue and requireNum, which the text then
 * formats. When there is no current mission, the icon group is hidden and the all-clear image is
 * shown instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyMissionImage : MonoBehaviour
{
	[SerializeField]
	private Image iconImage;
	[SerializeField]
	private Image requireImage;

    [SerializeField]
    private Image allClaerImage;

	[SerializeField]
	private Image gaugeImage;

	[SerializeField]
	private Text progressText;

	[SerializeField]
	private Sprite[] iconSprite;

    [SerializeField]
    private Sprite missionAllClearSprite;

    private DailyMissionManager dailyMissionManager;

	/// <summary>
	/// Filled by GetProgressMission and read by SetUpText. They keep their previous values (0 at
	/// first) when a switch has no matching case.
	/// </summary>
	private long nowValue;
	private long requireNum;

	void Start ()
	{
		dailyMissionManager = DailyMissionManager.instance;

        // Before the tutorial ends nothing is set up here, so the panel keeps its scene-authored
        // state.
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
			DailyMissionData data = dailyMissionManager.GetNowMission();
			// Null means the manager is not ready yet or the day's last mission index has been
			// passed.
			if (data != null)
            {
                SetUpImage(data);
                SetUpText(data);
            }
            else
            {
                //icon,requireの非アクティブ化※オブジェクトではなかった（エラー）
                Transform parentTf = iconImage.transform.parent;
                parentTf.gameObject.SetActive(false);

                //「Mission_Clear」文言の灰色画像を表示
                allClaerImage.gameObject.SetActive(true);

                //0にすると「0/0」と残るため、空白文字
                progressText.text = string.Empty;
            }
        }
	}

	// 任务图标和进度条设定
	private void SetUpImage(DailyMissionData dat)
	{
        // GetNowMission returned non-null, so the index is below missionCount; iconSprite needs an
        // entry for every mission index.
        iconImage.sprite = iconSprite[dailyMissionManager.nowMissionNum];
		requireImage.sprite = dat.GetRequireSprite();

		float per = GetProgressMission(dat);
		gaugeImage.fillAmount = per;
	}

	// 任务表示用文言-与现在游戏共通的数值同样，首先显示为「0／任务达成要求数」
	private void SetUpText(DailyMissionData dat)
	{
		switch(dat.requireCategory)
		{
			case DailyMission.REQUIRE_CATEGORY.MISSION_RUN_DISTANCE:
				progressText.text = nowValue+"／"+requireNum+"m";
				break;
			case DailyMission.REQUIRE_CATEGORY.MISSION_GET_FISH:
				progressText.text = nowValue+"／"+requireNum+"条";
				break;
			case DailyMission.REQUIRE_CATEGORY.MISSION_GET_SCORE:
				progressText.text = nowValue+"／"+requireNum+"点";
				break;
			default:
				Debug.LogError("没有保存任务信息！");
				break;
		}
	}

	// 资料读取-读取任务目标数值并且反映任务难易度所决定的数值后数据化返回
	private float GetProgressMission(DailyMissionData dat)
	{
		// 1 to 0	~/%
		float value = 0;

		// 设定现在保存的数值（游戏结束后以及时累计到保存值内，可以确认累计計算的数值）
		switch(dat.requireCategory)
		{
			case DailyMission.REQUIRE_CATEGORY.MISSION_RUN_DISTANCE:
				nowValue = dailyMissionManager.runDistance;
				break;
			case DailyMission.REQUIRE_CATEGORY.MISSION_GET_FISH:
				nowValue = dailyMissionManager.getFish;
				break;
			case DailyMission.REQUIRE_CATEGORY.MISSION_GET_SCORE:
				nowValue = dailyMissionManager.getScore;
				break;
			default:
				Debug.LogError("没有保存任务信息！");
				break;
		}

		// 指定した任群内容に応じて必要数取得
		switch(dat.difficulty)
		{
			case DailyMission.DIFFICULTY.DIFFICULTY_EASY:
				requireNum = dat.requireEasy;
				break;
			case DailyMission.DIFFICULTY.DIFFICULTY_NORMAL:
				requireNum = dat.requireNarmal;
				break;
			case DailyMission.DIFFICULTY.DIFFICULTY_DIFFICULT:
				requireNum = dat.requireDifficult;
				break;
		}

		// %算出
		value = (float)nowValue / (float)requireNum;

		return value;
    }
}
