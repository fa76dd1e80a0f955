/*
 * Chooses which section scene to load additively next, by scene name, from serialized name lists.
 * LoadNewSection, called when a section leaves the start trigger, sends the choice to the rainbow
 * list at set section counts, to the bonus list on bonus stages, or to MakeSection. MakeSection
 * picks according to a make mode that SectionModeUpdate cycles through NORMAL, MIDDLE and HARD.
 * Normal picks are limited to a window of oneModeSectionEndNum names, and that window moves
 * forward after each full cycle.
 */
using UnityEngine;

public class SectionFactory : MonoBehaviour
{
    [SerializeField]
    private SECTION_MAKE_MODE makeMode;      // 失敗回避用に生成モード変更
    [SerializeField]
    private int modeEndNum;                  // 何周してるかを確認したり
    [SerializeField]
    protected string[] sectionNameList;      // 通常難度
    [SerializeField]
    private string[] hardSectionNameList;    // ハード難度
    [SerializeField]
    private string[] rainbowFishsectionList; // レインボー限定難度
    [SerializeField]
    protected string[] bonusSectionNameList;  // ボーナスステージ用

    [SerializeField]
    private int oneModeSectionEndNum = 20;    // モード一周の長さ

    [Space(15)]
    [SerializeField]
    private string[] bambooNormalSectionList;
    [SerializeField]
    private string[] bambooHardSectionList;

    [Space(15)]
    public bool isBonusStage;
    protected StageManager stageManager;


    public int allSectionCount
    {
        get { return sectionNameList.Length; }
    }

    // Use this for initialization
    protected virtual void Start ()
    {
        stageManager = FindObjectOfType<StageManager>();
    }

    public void DicideMakeSectionList(BackGroundFactory.STAGE_KIND kind)
    {
        switch (kind)
        {
            case BackGroundFactory.STAGE_KIND.CITY:
                break;

            case BackGroundFactory.STAGE_KIND.BAMBOO:
                // Copies element by element into the existing arrays, so each source list must be
                // no longer than its destination or indexing throws; destination entries past the
                // source length keep their old names.
                for (int i = 0; i < bambooNormalSectionList.Length; ++i)
                {
                    sectionNameList[i] = bambooNormalSectionList[i];
                }

                for (int i = 0; i < bambooHardSectionList.Length; ++i)
                {
                    hardSectionNameList[i] = bambooHardSectionList[i];
                }
                break;
        }
    }

    public void DicideMakeSectionList(StageSeed seed)
    {
        // The same in-place copy rule applies here, using the seed's normal and hard lists.
        for (int i = 0; i < seed._normalSectionList.Length; ++i)
        {
            sectionNameList[i] = seed._normalSectionList[i];
        }

        for (int i = 0; i < seed._hardSectionList.Length; ++i)
        {
            hardSectionNameList[i] = seed._hardSectionList[i];
        }
    }

    /// <summary>
    /// 生成モードのアップデートをしますよ
    /// </summary>
    public void SectionModeUpdate()
    {
        switch (makeMode)
        {
            case SECTION_MAKE_MODE.NORMAL:
                makeMode = SECTION_MAKE_MODE.MIDDLE;
                break;

            case SECTION_MAKE_MODE.MIDDLE:
                makeMode = SECTION_MAKE_MODE.HARD;
                break;

            case SECTION_MAKE_MODE.HARD:
                makeMode = SECTION_MAKE_MODE.NORMAL;
                ++modeEndNum;
                // Resets the window once every block has been used: 60 names with
                // oneModeSectionEndNum 20 give (60+1)/20 = 3, so modeEndNum runs 0, 1, 2 and wraps
                // to 0 on the third increment.
                if (((sectionNameList.Length + 1) / oneModeSectionEndNum) == modeEndNum)
                {
                    modeEndNum = 0;
                }
                break;
        }
    }

    // 新たに作られたセクションによって作成されるセクションのランダム化
    protected virtual void MakeSection()
    {
        int count = 0;

        switch (makeMode)
        {
            case SECTION_MAKE_MODE.NORMAL:
                if (!(IsStartSection()))
                {
                    // Random.Range with ints leaves out the upper bound, so with
                    // oneModeSectionEndNum 20 and modeEndNum 1 this picks an index from 20 to 39.
                    count = Random.Range(oneModeSectionEndNum * modeEndNum, (oneModeSectionEndNum * modeEndNum) + oneModeSectionEndNum);

                    GameManager.instance.LoadSceneAddAsync(sectionNameList[count]);
                }
                break;

            case SECTION_MAKE_MODE.MIDDLE:
                float rdcheck = Random.value;

                // Splits evenly between the current normal window and the whole hard list; the two
                // conditions never overlap.
                if (rdcheck <= 0.5f)
                {
                    count = Random.Range(oneModeSectionEndNum * modeEndNum, (oneModeSectionEndNum * modeEndNum) + oneModeSectionEndNum);
                    GameManager.instance.LoadSceneAddAsync(sectionNameList[count]);
                }

                if (rdcheck > 0.5)
                {
                    count = Random.Range(0, hardSectionNameList.Length);
                    GameManager.instance.LoadSceneAddAsync(hardSectionNameList[count]);
                }
                break;

            case SECTION_MAKE_MODE.HARD:
                count = Random.Range(0, hardSectionNameList.Length);
                GameManager.instance.LoadSceneAddAsync(hardSectionNameList[count]);
                break;
        }

        // This is set whichever branch ran, including when IsStartSection loaded the scene.
        stageManager.isSectionFactoryStart = true;
    }

    private bool IsStartSection()
    {
        bool isStarter;

        // During the first five finished sections, a starter is loaded from the first quarter of
        // the normal list (indices 0 to 4 when oneModeSectionEndNum is 20), and returning true
        // tells NORMAL mode to skip its own pick.
        if (isStarter = stageManager.sectionEndNum < 5)
        {
            int num = Random.Range(0, oneModeSectionEndNum / 4);

            GameManager.instance.LoadSceneAddAsync(sectionNameList[num]);
        }

        return isStarter;
    }
    // セクション生成
    public void LoadNewSection()
    {
        Debug.Log("追加新的场景");

        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            if (!(isBonusStage))
            {
                if (RainbowSectionCheck(stageManager.sectionEndNum))
                {
                    int count = Random.Range(0, rainbowFishsectionList.Length);
                    GameManager.instance.LoadSceneAddAsync(rainbowFishsectionList[count]);
                    return;
                }

                if (!RainbowSectionCheck(stageManager.sectionEndNum))
                {
                    MakeSection();
                    return;
                }
            }

            if (isBonusStage)
            {
                int count = Random.Range(0, bonusSectionNameList.Length);
                GameManager.instance.LoadSceneAddAsync(bonusSectionNameList[count]);
                return;
            }
        }

        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            MakeSection();
            return;
        }

    }

    public void LoadMissionSection()
    {
        Debug.Log("（任务）追加新关卡");

        // Loads names strictly in order, using the finished-section count as the index, so the
        // list must hold more entries than the number of sections that will end.
        GameManager.instance.LoadSceneAddAsync(sectionNameList[stageManager.sectionEndNum]);
    }

    private bool RainbowSectionCheck(int SectionEndNum)
    {
        bool IsRainbow = false;

        if (SectionEndNum == 5)
        {
            IsRainbow = true;
        }

        // Rainbow sections come at count 5 and then at 21, 41, 61 and so on.
        if (SectionEndNum % 20 == 1 && SectionEndNum > 20)
        {
            IsRainbow = true;
        }

        return IsRainbow;

    }

    // 生成モード
    enum SECTION_MAKE_MODE
    {
        NORMAL, // 通常
        MIDDLE, // 常時ハード以下
        HARD,   // 常時ハード
    }
}
