/*
 * Keeps the scrolling stage running: it holds the current scroll speed read by sections and stage
 * objects, chains each newly registered section onto the end of the last one, and destroys
 * sections that finish. Each finished section advances sectionEndNum. Outside the run tutorial,
 * that count ends bonus stages after bonusStageSectionMax sections, raises the speed at fixed
 * steps up to a level cap, and cycles both the factory's make mode and the stage area. Sections
 * register from their own Start and are removed by the end trigger, so the list stays in scroll
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ステージ管理class
/// </summary>
public class StageManager : MonoBehaviour
{
    #region　public variable

    /// <summary>
    /// 進行方向
    /// </summary>
    public enum STAGE_AREA
    {
        NONE,
        FIRST,
        SECOND
    }
    public STAGE_AREA stage = STAGE_AREA.FIRST;

    // ボーナスステージの相殺数
    public int bonusStageSectionMax = 3;

    /// <summary>
    /// 生成中か判断する用
    /// </summary>
    public bool isSectionFactoryStart { get; set; }

    public bool conectionComplete { get; set; }

    // 通常スピード
    public float defaultSpeed;

    // 通常スピードにステージレベル倍率をかけたスピード
    public float nowSpeed;

    public float nowSpeedStock;

    [SerializeField]
    // ステージレベルアップ時に増加するスピード
    private float stageLevelAddSpeed;

    [SerializeField]
    private float SkillStageSpeedUp = 1.3f;

    [SerializeField]
    // ネコ移動限界値
    private int freerunLevelMax = 5;

    [SerializeField]
    private int freeRunStageLevel;

    // セクション終了数
    public int sectionEndNum;

    // ボーナスステージ終了数
    [Space(15)]
    public int bonusSectionEndNum;

    [SerializeField]
    private int StageSpeedUpSectionNum;

    // フリーランステージモードの変更に必要なステージ終了数
    public int StageModeChangeSectionNum = 10;

    public bool nearChageComplete;
    public bool farFirstChangeEnd = false;
    public bool farChangeComplete;
    #endregion

    #region UI

    [SerializeField]
    [Space(15)]
    private GameObject speedUpUI;
    [SerializeField]
    private Vector3 speedUpUIPosition;

    [SerializeField]
    private GameObject speedUpEffect;
    private Vector3 speedUpEffectPosition;
    
    #endregion


    /// <summary>インスタンス</summary>
    public static StageManager instance
    {
        get
        {
            return _instance;
        }
    }
    static StageManager _instance = null;

    // セクション生成factory
    private SectionFactory sectionFactory;

    // 生きてるセクション
    private List<StageSection> activeSectionList;

    private void Awake()
    {
        if(_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }else{
            Destroy(this.gameObject);
        }

        isSectionFactoryStart = false;
		conectionComplete = false;

        // ネコスキルにてスピードアップがついているなら
        // デフォルトのスピードを速くする
        if(EquipmentManager.instance.NekoParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_NEKO_SPEED_UP))
        {
            // For example, defaultSpeed 5 with the speed skill gives 5 * 1.3 = 6.5.
            nowSpeed = defaultSpeed * SkillStageSpeedUp;
        }
        else
        {
            nowSpeed = defaultSpeed;
        }

        nowSpeedStock = nowSpeed;
        activeSectionList = new List<StageSection>();
    }

    private void Start()
    {
        // ステージ終了したセクションを壊す為のscript 持ってる物なので注意
        sectionFactory = FindObjectOfType<SectionFactory>();
        stage = STAGE_AREA.FIRST;
    }

    void Update ()
    {
    }

    private void FreeRunChangeStage()
    {
        // FIRST and SECOND swap every StageModeChangeSectionNum sections, while NONE is left as it
        // is.
        if((sectionEndNum % StageModeChangeSectionNum) == 0)
        {
            if (stage == STAGE_AREA.FIRST)
            {
                stage = STAGE_AREA.SECOND;
                return;
            }
            else if(stage == STAGE_AREA.SECOND)
            {
                stage = STAGE_AREA.FIRST;
                return;
            }
        }
    }
    /// <summary>
    /// ステージ管理下で動くセクションを追加
    /// </summary>
    /// <param name="newSection"></param>
    public void AddNewActiveSection(StageSection newSection)
    {
        // 繋ぎ目用
        if (activeSectionList.Count > 0)
        {
            // Only the newest section is placed, relative to the last one in the list, so sections
            // must register in the order they are meant to appear.
            StageSection.ConnectSection(activeSectionList[activeSectionList.Count - 1], newSection);
        }

        activeSectionList.Add(newSection);
    }

    /// <summary>
    /// セクションを削除
    /// </summary>
    /// <param name="section"></param>
    public void RemoveSection(StageSection section)
    {
        activeSectionList.Remove(section);
        Destroy(section.gameObject);

        IncreaseSectionEndNum();
    }

    /// <summary>
    /// ステージ上のオブジェクトを削除
    /// </summary>
    /// <param name="stageObject"></param>
    public void RemoveStageObject(StageObject stageObject)
    {
        if (stageObject != null)
        {
            Destroy(stageObject.gameObject);
        }
    }

    /// <summary>
    /// ステージ終了数のカウントを＋１
    /// </summary>
    public void IncreaseSectionEndNum()
    {
        sectionEndNum ++;
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            // Bonus stages end after bonusStageSectionMax finished sections (the third one with
            // the default of 3), and the counter then starts again from zero.
            if (sectionFactory.isBonusStage)
            {
                bonusSectionEndNum++;
                if (bonusSectionEndNum == bonusStageSectionMax)
                {
                    bonusSectionEndNum = 0;
                    RunGameManager.instance.EndBonusWhiteOut();
                }
            }

            // StageSpeedUpSectionNum must be non-zero. With a value of 10, sections 10, 20 and 30
            // each raise the score rate, while the speed and level rise only until
            // freeRunStageLevel reaches freerunLevelMax, which is five times from level 0 with the
            // default cap.
            if (sectionEndNum % StageSpeedUpSectionNum == 0)
            {
                RunGameManager.instance.scoreManager.SpeedUpRateLevelUp();
                if (freeRunStageLevel < freerunLevelMax)
                {
                    freeRunStageLevel++;
                    nowSpeed += stageLevelAddSpeed;

                    CreateSpeedUpUIObject();
                    CreateSpeedUpEffectObject(speedUpEffect,
                                            speedUpEffectPosition,
                                            "SpeedUpEffectCanvas");
                    if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
                    {
                        RunGameManager.instance.kawarabanMaker.LevelUpAddValue();
                    }
                }
            }

            if (sectionEndNum % StageModeChangeSectionNum == 0)
            {
                // This runs on the same multiples as FreeRunChangeStage below, so the make mode
                // and the stage area change together.
                sectionFactory.SectionModeUpdate();
            }
            FreeRunChangeStage();
        }
        
    }

    public int GetSectionEndNum()
    {
        return sectionEndNum;
    }

    private void CreateSpeedUpUIObject()
    {
        GameObject newObj;
        RectTransform rect;

        newObj = Instantiate(speedUpUI);

        // Setting transform.parent keeps the world transform, so the position and scale are set
        // afterwards as local values under the canvas; an object named RunGameUI must exist in the
        // scene.
        newObj.transform.parent = GameObject.Find("RunGameUI").transform;

        rect = newObj.GetComponent<RectTransform>();
        rect.localPosition = speedUpUIPosition;

        rect.localScale = new Vector3(1, 1, 1);

    }


    private void CreateSpeedUpEffectObject(GameObject makeObj,Vector3 pos, string parentName)
    {
        GameObject newObj;
        RectTransform rect;

        newObj = Instantiate(makeObj);

        // Uses the same steps for a prefab and parent name given by the caller; the prefab needs a
        // RectTransform, and the named object must exist.
        newObj.transform.parent = GameObject.Find(parentName).transform;

        rect = newObj.GetComponent<RectTransform>();
        rect.localPosition = pos;

        rect.localScale = new Vector3(1, 1, 1);

    }
}
