/*
 * Drives the guided run as a state machine. Start calls Ready, which disables kawarabanMaker and
 * stageSection and waits countLogoStartSecomd before the start count; GameStart then switches to
 * PLAY. While in PLAY, LateUpdate watches the Neko's life, the fish count and
 * checkPointClierPoint, shows stamps and texts, and advances tutorialSectionFactory.factoryState,
 * which decides the next practice section loaded. Checkpoints report through TutorialTextActive, a
 * death leads to ReStart, and MakeNowSection rebuilds the Neko and section from the current mode.
 * The run-end checkpoint sets isTutorialRunEnd, which LateUpdate turns into Clear, the clear logo
 * and the scene change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialRunGameManager : MonoBehaviour
{
    /// <summary>
    /// Only PLAY has per-frame work in LateUpdate; in every other state LateUpdate skips all checks
    /// except the fish text and modeCount.
    /// </summary>
    public enum STATE
    {
        READY,    //準備中
        PLAY,     //プレイ中
        INPUT_WAIT,    //入力待ち
        CLEAR,    //クリア
        RESTART,    //再スタート
    }

    public STATE runState;
    //Neko
    [System.NonSerialized]
    public Neko neko;

    [System.NonSerialized]
    public NekoEffect nekoEffect;

    [System.NonSerialized]
    public KawarabanMaker kawarabanMaker;

    //ステージ管理者
    [System.NonSerialized]
    public StageManager stageManager;

    [System.NonSerialized]
    public AudioManager audioManager;

    //ゲームスタート管理
    [System.NonSerialized]
    public StartCountController startCountController;

    //クリアロゴのアクティブ化
    [System.NonSerialized]
    public ClearLogo clearLogo;

    [System.NonSerialized]
    public LoopScroll[] cachiScroll;

    //ステージセクションの管理
    [System.NonSerialized]
    public StageSection stageSection;

    [System.NonSerialized]
    public MoveSceneButton moveSceneButton;

    [System.NonSerialized]
    public GameManager gameManager;

    //スコアの管理
    [System.NonSerialized]
    public ScoreManager scoreManager;

    [System.NonSerialized]
    public EquipmentManager equipmentManager;

    [System.NonSerialized]
    public TutorialSectionFactory tutorialSectionFactory;

    /// <summary>
    /// Indexed 0 to 8 by the steps below (0 at start, 1 jump, 2 and 3 fish, 4 oke, 5 kawaraban, 6
    /// and 7 water, 8 run end), so it needs at least nine entries.
    /// </summary>
    public GameObject[] tutorialText;
    /// <summary>
    /// One backdrop shared by all texts and the stamp; whichever TutorialTextSetActive call runs
    /// last decides whether it shows.
    /// </summary>
    public GameObject tutorialTextBackImage;

    [Space(15)]
    public Text getFishText;
    public GameObject stamp;
    public GameObject RunEndLogo;
    /// <summary>
    /// Counts LateUpdate frames since the last GameStart, ReStart or Clear.
    /// </summary>
    public int modeCount = 0;
    public bool freeRunEndAnimationComprete;
    public bool canNekoInput = false;
    public bool isTutorialRunEnd = false;
    [SerializeField] private Text checkPointClierPointText;
    [SerializeField] private Text kawarabanClierText;
    [SerializeField] private Text waterClierText;
    /// <summary>
    /// Clears counted in the current practice; set to 0 when a practice starts or a section is
    /// rebuilt, and LateUpdate awards the stamp when it equals 1.
    /// </summary>
    public int checkPointClierPoint = 0;
    [SerializeField]
    GameObject blackImage;
    [SerializeField]
    GameObject[] restartSection;
    [SerializeField]
    GameObject nekoObject;
    public int StageSectionMax = 10;
    public int ClearLogoStartCount = 70;
    public int MoveSceneCount = 250;
    [SerializeField]
    string moveSceenName = string.Empty;
    public int CountLogoStartTime = 170;
    [SerializeField]
    float countLogoStartSecomd = 0;
    const float waitKawarabanSecond = 0.8f;
    [SerializeField][Space(15)]
    float tutorialTextWaitTime = 3f;

    static TutorialRunGameManager _instance = null;
    public static TutorialRunGameManager instance
    {
        get { return _instance; }
    }
    /// <summary>
    /// Belongs to its scene and goes with it when the next scene loads; a second copy in the
    /// same scene is destroyed, so the static instance refers to the first one.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        // GameObject.Find needs an active object with exactly this name; otherwise GetComponent is
        // called on null and throws.
        neko = GameObject.Find("TamanojouVer4").GetComponent<Neko>();
        nekoEffect = FindObjectOfType<NekoEffect>();
        kawarabanMaker = FindObjectOfType<KawarabanMaker>();
        stageManager = FindObjectOfType<StageManager>();
        audioManager = FindObjectOfType<AudioManager>();
        startCountController = FindObjectOfType<StartCountController>();
        tutorialSectionFactory = FindObjectOfType<TutorialSectionFactory>();
        clearLogo = FindObjectOfType<ClearLogo>();
        // Cached once here; the methods below query LoopScroll again on each call, so scrollers
        // created after Awake are included too.
        cachiScroll = FindObjectsOfType(typeof(LoopScroll)) as LoopScroll[];
        stageSection = FindObjectOfType<StageSection>();
        gameManager = FindObjectOfType<GameManager>();
        scoreManager = FindObjectOfType<ScoreManager>();
        equipmentManager = FindObjectOfType<EquipmentManager>();
    }


    /// <summary>
    /// Holds the run before the count: kawarabanMaker and stageSection stay disabled until
    /// GameStart enables them, and the Neko takes its parameters from the equipment currently
    /// selected.
    /// </summary>
    void Ready()
    {
        //フラグ切り替え
        runState = STATE.READY;

        kawarabanMaker.enabled = false;
    
        stageSection.enabled = false;
        EquipmentData data = EquipmentDataManager.Instance.GetNowEquipmentData();
        neko.SetNekoParameter(data);
        StartCoroutine(CountLogoStartMove());
    }

    IEnumerator CountLogoStartMove()
    {
        yield return new WaitForSeconds(countLogoStartSecomd);

        startCountController.StartCount();
    }

    private void Start()
    {
        Ready();
        canNekoInput = true;
    }


    /// <summary>
    /// Runs after every Update, so it sees this frame's death, fish and checkpoint changes.
    /// </summary>
    void LateUpdate()
    {
        switch (runState)
        {
            case STATE.READY:
                break;
            case STATE.PLAY:
                //プレイ中
                //ネコが死んでいたら
                if (!neko.isAlive)
                {
                    // ReStart leaves PLAY, so this fires once per death rather than on every frame
                    // the Neko stays dead.
                    ReStart();
                }

                if (isTutorialRunEnd)
                {
                    // Clear also leaves PLAY, so the ending runs only once.
                    Clear();
                }
                scoreManager.FishTextUpdate();
                // Each stamp block moves factoryState to its END_ mode in the same frame, so its
                // condition turns false and the stamp shows once. Here, with tutorialTextWaitTime
                // 3, text 2 and the stamp hide at 3 s, which also hides the backdrop, and text 3
                // shows it again at 4 s.
                if (scoreManager.BlueFishGetNum == 3&&tutorialSectionFactory.factoryState== TutorialSectionFactory.TUTORIAL_SECTION_MODE.GET_FISH_TUTORAL)
                {
                    stamp.SetActive(true);
                    tutorialSectionFactory.factoryState=TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_GET_FISH_TUTORIAL;
                    StartCoroutine(TextWaitNonActive(tutorialText[2], tutorialTextWaitTime,false));
                    StartCoroutine(TextWaitNonActive(stamp.gameObject, tutorialTextWaitTime,false));
                    StartCoroutine(TextWaitNonActive(tutorialText[3],tutorialTextWaitTime+1f,true));
                }
                // All three counters show the same value.
                checkPointClierPointText.text = string.Empty + checkPointClierPoint;
                kawarabanClierText.text = string.Empty + checkPointClierPoint;
                waterClierText.text = string.Empty + checkPointClierPoint;
                // For the oke, kawaraban and water practices, the stamp needs exactly one clear
                // while the matching mode is active; the text and stamp then hide after 2 s.
                if (checkPointClierPoint == 1&& tutorialSectionFactory.factoryState==TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_OKE_TUTORIAL)
                {
                    stamp.SetActive(true);
                    StartCoroutine(TextWaitNonActive(tutorialText[4], 2f, false));
                    StartCoroutine(TextWaitNonActive(stamp.gameObject, 2f, false));
                    tutorialSectionFactory.factoryState=TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_OKE_TUTORIAL;
                }
                if (checkPointClierPoint == 1 && tutorialSectionFactory.factoryState == TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL)
                {
                    stamp.SetActive(true);
                    StartCoroutine(TextWaitNonActive(tutorialText[5], 2f, false));
                    StartCoroutine(TextWaitNonActive(stamp.gameObject, 2f, false));
                    tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_KAWARABAN;
                }
                if (checkPointClierPoint == 1 && tutorialSectionFactory.factoryState == TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL)
                {
                    stamp.SetActive(true);
                    StartCoroutine(TextWaitNonActive(tutorialText[7], 2f, false));
                    StartCoroutine(TextWaitNonActive(stamp.gameObject, 2f, false));
                    tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_WATER;
                }
                break;

            case STATE.INPUT_WAIT:
                break;

            case STATE.CLEAR:
                break;
            case STATE.RESTART:
                break;

            default:
                break;
        }
        // Updated in every state, not only in PLAY.
        getFishText.text = string.Empty + scoreManager.BlueFishGetNum;

        modeCount++;
    }

    /// <summary>
    /// Freezes the run and shows blackImage. The per-frame checks stay off until EndBlackImage,
    /// GameStart or StartScroll sets PLAY again.
    /// </summary>
    public void ReStart()
    {
        runState = STATE.RESTART;
        blackImage.SetActive(true);
        LoopScroll[] scroll = null;
        scroll = (LoopScroll[])FindObjectsOfType(typeof(LoopScroll));
        stageManager.nowSpeed = 0;
        foreach (LoopScroll loopScroll in scroll)
        {
            if (loopScroll != null)
            {

                loopScroll.enabled = false;
            }
        }
        modeCount = 0;
    }

    //ネコや魚以外を消去する
    public void NowAllStageSectionRemove()
    {
        // Removes every StageSection in the scene through StageManager.
        StageSection[] sections = null;
        sections = (StageSection[])FindObjectsOfType(typeof(StageSection));
        foreach (StageSection section in sections)
        {
            StageManager.instance.RemoveSection(section);
        }
    }

    /// <summary>
    /// Rebuilds the current practice after a failure. It clears all sections, replaces the Neko
    /// with a fresh copy of nekoObject at (-1, 0, 0), resets the clear count and places
    /// restartSection[3] at the origin.
    /// </summary>
    public void MakeNowSection()
    {
        NowAllStageSectionRemove();
        //ネコを消す
        Destroy(neko.gameObject);
        //ネコを作る
        neko = Instantiate(nekoObject, new Vector3(-1f, 0f, 0f), Quaternion.identity).GetComponent<Neko>();

        checkPointClierPoint = 0;


        Instantiate(restartSection[3], new Vector3(0f, 0f, 0f), Quaternion.identity);
        // Chooses which practice to replay. An unfinished practice keeps its mode, and an END_
        // mode moves on to the next practice; for example, END_JUMP_OKE_TUTORIAL becomes
        // JUMP_KAWARABAN_TUTORIAL, so a death after the oke stamp continues with the kawaraban
        // practice. Modes not listed, such as FIRST or the fish modes, are left unchanged.
        switch (tutorialSectionFactory.factoryState)
        {
            case TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_OKE_TUTORIAL:
                tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_OKE_TUTORIAL;
                break;
            case TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_OKE_TUTORIAL:
                tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL;
                break;
            case TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL:
                tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL;
                // Puts back the texts as TutorialTextActive shows them for this practice, showing
                // last so the backdrop stays visible.
                TutorialTextSetActive(tutorialText[4],false);
                TutorialTextSetActive(stamp.gameObject, false);
                TutorialTextSetActive(tutorialText[5], true);
                break;
            case TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_KAWARABAN:
                tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL;
                TutorialTextSetActive(tutorialText[6], false);
                TutorialTextSetActive(tutorialText[7], true);
                break;
            case TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL:
                tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL;
                TutorialTextSetActive(tutorialText[6], false);
                TutorialTextSetActive(tutorialText[7], true);
                break;
            case TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_WATER:
                tutorialSectionFactory.factoryState=TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_WATER;
                break;
        }

        FindObjectOfType<StageSection>().PositionInit();


        LoopScroll[] scroll = null;
        scroll = (LoopScroll[])FindObjectsOfType(typeof(LoopScroll));
        // Speed restarts from defaultSpeed, not from nowSpeedStock.
        stageManager.nowSpeed = stageManager.defaultSpeed;
        foreach (LoopScroll loopScroll in scroll)
        {
            if (loopScroll != null)
            {
                loopScroll.enabled = true;
            }
        }

    }

    /// <summary>
    /// Resumes the per-frame checks after a restart and resets the Neko's effects.
    /// </summary>
    public void EndBlackImage()
    {
        runState = STATE.PLAY;

        neko.NekoEffectReset();
    }

    /// <summary>
    /// Two seconds after Clear the logo appears. Two seconds later the tutorial state is set to
    /// MAIN_PRESENT and moveSceenName is loaded with 1f as the second argument.
    /// </summary>
    public IEnumerator ClearLogoDirayActive()
    {
        yield return new WaitForSeconds(2f);

        clearLogo.SetClearLogoActive();

        yield return new WaitForSeconds(2f);
        gameManager.SetTutorialState(GameManager.TUTORIAL_STATE.MAIN_PRESENT);
        gameManager.LoadScene(moveSceenName, 1f);
    }
    
    /// <summary>
    /// Starts the run: enables the kawaraban maker and section logic held back by Ready, restores
    /// the default speed, switches the BGM and shows text 0 for tutorialTextWaitTime seconds.
    /// </summary>
    public void GameStart()
    {
        //フラグ切り替え
        runState = STATE.PLAY;

        stageManager.nowSpeed = stageManager.defaultSpeed;
        kawarabanMaker.enabled = true;
        stageSection.enabled = true;
        SoundChangeManager.Instance.ChangeBGM(SoundChangeManager.BGM_KIND.RUN_02, true);

        modeCount = 0;

        TutorialTextSetActive(tutorialText[0], true);
        StartCoroutine(TextWaitNonActive(tutorialText[0], tutorialTextWaitTime,false));
    }

    /// <summary>
    /// Pauses the run for input. It saves the speed in nowSpeedStock, stops the scrollers, freezes
    /// every kawaraban by disabling it and making its rigidbody kinematic, stops the Neko and
    /// enters INPUT_WAIT, where LateUpdate does nothing. StartScroll restores nowSpeedStock, so it
    /// must follow this call.
    /// </summary>
    public void StopScroll()
    {
        //スクロールを止める
        stageManager.nowSpeedStock = stageManager.nowSpeed;
        stageManager.nowSpeed = 0;
        LoopScroll[] scroll = null;
        scroll = (LoopScroll[])FindObjectsOfType(typeof(LoopScroll));
        foreach (LoopScroll loopScroll in scroll)
        {
            loopScroll.enabled = false;
        }
        Kawaraban[] oldKawaraban = null;
        oldKawaraban = (Kawaraban[])FindObjectsOfType(typeof(Kawaraban));
        foreach (Kawaraban kawaraban in oldKawaraban)
        {
            kawaraban.enabled = false;
            kawaraban.rigidBody.isKinematic = true;
        }
        kawarabanMaker.enabled = false;
        //ネコを止める
        neko.SetNekoUpdate(false);

        //フラグ切り替え
        runState = STATE.INPUT_WAIT;
    }

    /// <summary>
    /// Reverses StopScroll from the stocked speed and returns to PLAY; kawarabanMaker stays
    /// disabled afterwards.
    /// </summary>
    public void StartScroll()
    {
        //スクロールを動かす
        stageManager.nowSpeed = stageManager.nowSpeedStock;
        LoopScroll[] scroll = null;
        scroll = (LoopScroll[])FindObjectsOfType(typeof(LoopScroll));
        foreach (LoopScroll loopScroll in scroll)
        {
            loopScroll.enabled = true;
        }
        Kawaraban[] oldKawaraban = null;
        oldKawaraban = (Kawaraban[])FindObjectsOfType(typeof(Kawaraban));
        foreach (Kawaraban kawaraban in oldKawaraban)
        {
            kawaraban.enabled = true;
            kawaraban.rigidBody.isKinematic = false;
        }
        //ネコを動かす
        neko.SetNekoUpdate(true);

        kawarabanMaker.enabled = false;

        //フラグ切り替え
        runState = STATE.PLAY;
    }

    /// <summary>
    /// Ends the run. It stops scrolling, sets the Neko's clear flag and last dash, starts the logo
    /// and scene-change sequence, and destroys the ScoreManager's and StageManager's objects.
    /// </summary>
    public void Clear()
    {
        runState = STATE.CLEAR;
        stageManager.nowSpeed = 0;
        LoopScroll[] scroll = null;
        scroll = (LoopScroll[])FindObjectsOfType(typeof(LoopScroll));
        foreach (LoopScroll loopScroll in scroll)
        {
            loopScroll.enabled = false;
        }
        neko.SetNekoClearFlag(true);

        neko.SetNekoLastdash();
        modeCount = 0;
        StartCoroutine("ClearLogoDirayActive");
        Destroy(scoreManager.gameObject);
        Destroy(stageManager.gameObject);
    }

    /// <summary>
    /// Receives each checkpoint passed and then changes the shown text, moves factoryState to the
    /// next practice or counts a clear. Where one text replaces another, the old one is hidden
    /// first so the shared backdrop ends visible.
    /// </summary>
    public void TutorialTextActive(TutorialCheckPoint.CHECK_POINT_STATE state)
    {
        Debug.Log("记录点：　"+(int)state+" 通过");
        switch (state)
        {
            case TutorialCheckPoint.CHECK_POINT_STATE.NO0_1_SECOND_AIR_JUMP:
            case TutorialCheckPoint.CHECK_POINT_STATE.NO1_JUMP_TEXT_ACTIVE:
                TutorialTextSetActive(tutorialText[1],true);
                StartCoroutine(TextWaitNonActive(tutorialText[1], tutorialTextWaitTime,false));
                break;
            case TutorialCheckPoint.CHECK_POINT_STATE.NO2_FISH_TUTORIAL_START:
                tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.GET_FISH_TUTORAL;
                break;
            case TutorialCheckPoint.CHECK_POINT_STATE.NO3_GET_FISH_TEXT:
                TutorialTextSetActive(tutorialText[2], true);
                break;
            case TutorialCheckPoint.CHECK_POINT_STATE.NO3_TEXT_CHANGE_OKE_POINT:
                tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_OKE_TUTORIAL;
                TutorialTextSetActive(tutorialText[3],false);
                TutorialTextSetActive(tutorialText[4],true);
                break;
            case TutorialCheckPoint.CHECK_POINT_STATE.NO4_TEXT_CHANGE_KAWARABAN_POINT:
                // Passing this checkpoint again after the kawaraban stamp resets neither the count
                // nor the texts.
                if (tutorialSectionFactory.factoryState != TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_KAWARABAN)
                {
                    checkPointClierPoint = 0;
                    tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL;
                    TutorialTextSetActive(tutorialText[4], false);
                    TutorialTextSetActive(stamp.gameObject, false);
                    TutorialTextSetActive(tutorialText[5], true);
                }
                break;
            case TutorialCheckPoint.CHECK_POINT_STATE.MAKE_KAWARABAN:
                Debug.Log("瓦版警告");
                // Spawns CoutionEffect from the effect asset bundle; WaitMakeKawaraban then makes
                // the kawaraban waitKawarabanSecond (0.8 s) later.
                GameObject kotoMozi = (GameObject)AssetBundleManager.instance.LoadAsset("effect", "CoutionEffect");
                Instantiate(kotoMozi);
                StartCoroutine(WaitMakeKawaraban());

                break;
            case TutorialCheckPoint.CHECK_POINT_STATE.NO5_TEXT_CHANGE_WATER_JUMP:
                checkPointClierPoint = 0;
                tutorialSectionFactory.factoryState = TutorialSectionFactory.TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL;
                TutorialTextSetActive(tutorialText[5], false);
                TutorialTextSetActive(stamp.gameObject, false);
                TutorialTextSetActive(tutorialText[6], true);
                break;

            case TutorialCheckPoint.CHECK_POINT_STATE.NO6_START_WATER_JUMP:

                TutorialTextSetActive(tutorialText[6], false);
                TutorialTextSetActive(tutorialText[7], true);
                break;

            // Unlike CLIER_ENEMY this count has no cap. The stamp check in LateUpdate matches only
            // the value 1 and moves to END_JUMP_WATER at that moment.
            case TutorialCheckPoint.CHECK_POINT_STATE.WATER_CLIER:
                checkPointClierPoint++;
                break;
            case TutorialCheckPoint.CHECK_POINT_STATE.NO7_TEXT_CHANGE_RUN_END:
            case TutorialCheckPoint.CHECK_POINT_STATE.NO10_TUTRIAL_END:
                TutorialTextSetActive(tutorialText[7], false);
                TutorialTextSetActive(stamp.gameObject, false);

                TutorialTextSetActive(tutorialText[8], true);
                // LateUpdate picks this up on the next PLAY frame and calls Clear.
                isTutorialRunEnd = true;
                break;

            case TutorialCheckPoint.CHECK_POINT_STATE.CLIER_ENEMY:
                // Capped at 1, so extra enemy clears cannot push the count past the stamp value.
                if (checkPointClierPoint < 1)
                {
                    checkPointClierPoint++;
                }

                break;

            default:
                break;
        }
    }

    IEnumerator WaitMakeKawaraban()
    {
        yield return new WaitForSeconds(waitKawarabanSecond);
        kawarabanMaker.TutorialKawarabanMake(0);
    }

    /// <summary>
    /// Hides every active object in the array, then the backdrop.
    /// </summary>
    void SetArrayNonActive(GameObject[] objects)
    {
        foreach (GameObject obj in objects)
        {
            if (obj.active)
            {
                obj.SetActive(false);
            }
        }
        tutorialTextBackImage.SetActive(false);
    }

    /// <summary>
    /// After time seconds sets obj to use through TutorialTextSetActive, so it can show as well as
    /// hide, and it moves the backdrop too.
    /// </summary>
    IEnumerator TextWaitNonActive(GameObject obj, float time,bool use)
    {
        yield return new WaitForSeconds(time);

        TutorialTextSetActive(obj, use);
    }

    /// <summary>
    /// The backdrop follows the same value, so hiding any one text hides it even while another text
    /// is still shown.
    /// </summary>
    void TutorialTextSetActive(GameObject text, bool use)
    {
        text.SetActive(use);
        tutorialTextBackImage.SetActive(use);
    }
}
