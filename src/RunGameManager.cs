using System.Collections;
using UnityEngine;

/// <summary>
/// フリーランの進行: 準備 → カウント → プレイ → ゲームオーバー → リザルト.
/// 一時停止とボーナスステージの切り替えもここを通る.
/// </summary>
public class RunGameManager : MonoBehaviour
{
    public enum STATE
    {
        READY,      //準備中
        PLAY,       //プレイ中
        PAUSE,      //一時停止
        GAMEOVER,   //ゲームオーバー
        CLEAR,      //クリア
        RETIRE,     //リタイア
    }

    public static RunGameManager instance { get; private set; }

    public STATE state;

    [System.NonSerialized] public Neko neko;
    [System.NonSerialized] public NekoEffect nekoEffect;
    [System.NonSerialized] public ScoreManager scoreManager;
    [System.NonSerialized] public StartCountController startCountController;
    [System.NonSerialized] public KawarabanMaker kawarabanMaker;
    [System.NonSerialized] public StageManager stageManager;

    public bool freeRunEndAnimationComprete;
    public int StageSectionMax;

    //ゲームオーバーのロゴ
    [SerializeField] GameObject gameoverLogo;
    //ボーナスステージの出入りのホワイトアウト
    [SerializeField] GameObject whiteOut;
    //カウントを始めるまでの秒数
    [SerializeField] float countLogoStartSecond = 1f;

    StageSection stageSection;
    //一時停止の前の状態
    STATE stateBeforePause;
    SectionFactory sectionFactory;
    BackGroundFactory backGroundFactory;
    RunGameCamera runGameCamera;

    void Awake()
    {
        instance = this;
        neko = GameObject.Find("TamanojouVer4").GetComponent<Neko>();
        nekoEffect = FindObjectOfType<NekoEffect>();
        scoreManager = FindObjectOfType<ScoreManager>();
        startCountController = FindObjectOfType<StartCountController>();
        kawarabanMaker = FindObjectOfType<KawarabanMaker>();
        stageSection = FindObjectOfType<StageSection>();
        sectionFactory = FindObjectOfType<SectionFactory>();
        backGroundFactory = FindObjectOfType<BackGroundFactory>();
        runGameCamera = FindObjectOfType<RunGameCamera>();

        //乗り物のない服ならサブの猫は消える
        GameObject sub = GameObject.Find("TamanojouVer4Sub");
        if (sub != null)
        {
            sub.GetComponent<Neko>().SetNekoAnimatorSub(EquipmentDataManager.Instance.GetNowEquipmentData());
        }
    }

    void Start()
    {
        //ステージ管理は前のシーンから残るので, 残った方を使う
        stageManager = StageManager.instance;
        Ready();
    }

    //カウントの前: 猫に服の能力を持たせ, ステージを止めておく
    void Ready()
    {
        state = STATE.READY;
        stageManager.nowSpeed = 0;
        kawarabanMaker.enabled = false;
        stageSection.enabled = false;
        neko.SetNekoParameter(EquipmentDataManager.Instance.GetNowEquipmentData());
        StartCoroutine(CountLogoStartMove());
    }

    IEnumerator CountLogoStartMove()
    {
        yield return new WaitForSeconds(countLogoStartSecond);
        startCountController.StartCount();
    }

    //カウントが終わった: 走り出す
    public void GameStart()
    {
        state = STATE.PLAY;
        stageManager.nowSpeed = stageManager.nowSpeedStock;
        kawarabanMaker.enabled = true;
        stageSection.enabled = true;
        runGameCamera.state = RunGameCamera.CAMERA_STATE.RUN_GAME;
        SoundChangeManager.Instance.ChangeBGM(SoundChangeManager.BGM_KIND.RUN_01, true);
    }

    void LateUpdate()
    {
        if (state == STATE.PLAY && !neko.isAlive)
        {
            GameOver(STATE.GAMEOVER);
        }

        //ロゴが終わったらリザルトへ
        if ((state == STATE.GAMEOVER || state == STATE.RETIRE) && freeRunEndAnimationComprete)
        {
            freeRunEndAnimationComprete = false;
            GameManager.instance.LoadScene("Result", 1f);
        }
    }

    //ステージ管理はこのランのものなので, 次のランに残さない
    void OnDestroy()
    {
        if (stageManager != null)
        {
            Destroy(stageManager.gameObject);
        }
    }

    //猫が死んだかリタイアした: 止めてゲームオーバーのロゴを出す
    public void GameOver(STATE reason)
    {
        state = reason;
        stageManager.nowSpeed = 0;
        kawarabanMaker.ResetShootList();
        kawarabanMaker.enabled = false;
        gameoverLogo.SetActive(true);
    }

    //スクロールを止める (一時停止, ホワイトアウト). 止める前の状態を覚えておく
    public void StopScroll()
    {
        //カウント中や止まっている間は速さが 0 なので, 走っているときだけ速さを残す
        if (state == STATE.PLAY)
        {
            stageManager.nowSpeedStock = stageManager.nowSpeed;
        }
        if (state != STATE.PAUSE)
        {
            stateBeforePause = state;
        }
        stageManager.nowSpeed = 0;
        SetStageMove(false);
        state = STATE.PAUSE;
    }

    //止めたスクロールを元の速さで動かす. カウント中に止めたなら, ここから走り出す
    public void StartScroll()
    {
        SetStageMove(true);
        if (stateBeforePause == STATE.READY)
        {
            GameStart();
            return;
        }
        stageManager.nowSpeed = stageManager.nowSpeedStock;
        state = STATE.PLAY;
    }

    //背景, 飛んでいる瓦版, 瓦版を作るもの, 猫を動かすか止めるか
    void SetStageMove(bool move)
    {
        foreach (LoopScroll scroll in FindObjectsOfType<LoopScroll>())
        {
            scroll.enabled = move;
        }
        foreach (Kawaraban kawaraban in FindObjectsOfType<Kawaraban>())
        {
            kawaraban.enabled = move;
            kawaraban.rigidBody.isKinematic = !move;
        }
        kawarabanMaker.enabled = move;
        neko.SetNekoUpdate(move);
    }

    //虹の魚を取った: ホワイトアウトしてボーナスステージへ
    public void StartWhiteOut()
    {
        whiteOut.SetActive(true);
        whiteOut.GetComponent<Animator>().SetTrigger("BonusStart");
    }

    //ボーナスステージのセクションを作り始める
    public void BonusStageStart()
    {
        sectionFactory.isBonusStage = true;
        backGroundFactory.BonusStartCreateSection();
    }

    //ボーナスステージが終わった: ホワイトアウトして戻る
    public void EndBonusWhiteOut()
    {
        whiteOut.SetActive(true);
        whiteOut.GetComponent<Animator>().SetTrigger("BonusEnd");
    }

    //普通のセクションに戻す
    public void BonusStageEnd()
    {
        sectionFactory.isBonusStage = false;
        backGroundFactory.NormalStartCreateSection();
    }
}
