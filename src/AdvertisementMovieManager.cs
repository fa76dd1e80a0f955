/*
 * Plays rewarded video ads through Welletec8ADS and counts how many have been watched against a
 * limit. Each video watched to the end earns a reward. Awake keeps one instance across scenes and
 * loads the watch count from SaveManager; Start prepares video ads when the network is reachable.
 * A completed video only sets doPlay in the ad callback. The next Update grants rewardData, bumps
 * and saves the count, and refreshes the currency panel.
 */
using UnityEngine;
using Welletec.Singleton;

public class AdvertisementMovieManager : MonoBehaviour
{
    // 報酬データ
    [SerializeField]
    private PresentData rewardData = null;

    private static AdvertisementMovieManager _instance = null;

    //スタート後、再生可能回数
    [SerializeField]
    private int _maxCanPlayMovie = 6;
    //再生した回数
    public int countPlayMovie { get; private set; }
    //再生した回数を保存しているkey
    private string keyOfCountPlayMovie = "CountPlayMovie";
    // マイオの初期化が成功したか
    public bool isInitializeSuccess = true;
    // 画面
    private BuyCurrencyPanel currencyPanel = null;
    // 再生をするか
    private bool doPlay = false;

    static public AdvertisementMovieManager instance
    {
        get { return _instance; }
    }

    public int maxCanPlayMovie
    {
        get
        {
            return _maxCanPlayMovie;
        }
    }

    void Awake()
    {
        isInitializeSuccess = true;

        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);

            doPlay = false;

            // 再生した回数をロード
            countPlayMovie = SaveManager.Instance.GetInt(keyOfCountPlayMovie, 0, false);
        }
        else
        {
            Destroy(gameObject);
        }


    }

    // Use this for initialization
    void Start()
    {
        InitMaioAds();
    }
    /// <summary>
    /// 広告動画を披瀝
    /// </summary>
    // スキップも可能な場合、オブジェクトの名前を変えたほうがいいかなぁ。
    public void ShowAdvertisementMovie(bool canSkip)
    {
        // The callback turns the ad result into OnFinishAd's skipped flag. Only
        // VideoAdCanSendReward counts as watched to the end; any other result is treated as
        // skipped and gives no reward.
        SingletonMono<Welletec8ADS>.Instance.ReadyVideoAdShow(true, delegate(string result)
        {
            Debug.Log("ready   " + result);
            if (result == Welletec8ADS.VideoAdCanSendReward)
            {
                OnFinishAd("", 1, false, "");
            }
            else
            {
                OnFinishAd("", 1, true, "");
            }
        });
    }

    public bool IsReady(bool canSkip)
    {
        return SingletonMono<Welletec8ADS>.Instance.ReadyVideoAdIsReady();
    }

    /// <summary>
    /// Both conditions must hold; e.g. with the default limit 6, a ready ad and countPlayMovie 6
    /// give false.
    /// </summary>
    public bool OKToPlayMovie()
    {
        // 最初に再生できるか確認する
        if (!IsReady(false))
        {
            // 再生できないならここで終了。
            return false;
        }

        Debug.Log("确认播放次数");
        // 再生できる場合は最大再生数以下か確認
        return countPlayMovie < maxCanPlayMovie;
    }

    // マイオの初期化
    public void InitMaioAds()
    {
        // With no network, video ads are not prepared and isInitializeSuccess keeps its earlier
        // value.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            SingletonMono<Welletec8ADS>.Instance.ReadyVideoAdReady();
            isInitializeSuccess = true;
        }
        else
        {
            Debug.Log("没有联网");
        }
    }

    // 再生回数を増やす
    public void IncreaseCountPlayMovie()
    {
        // At the limit the call does nothing and saves nothing, so this path never takes
        // countPlayMovie past _maxCanPlayMovie.
        if (countPlayMovie < _maxCanPlayMovie)
        {
            countPlayMovie++;
            // データをセーブする
            SaveManager.Instance.SetInt(keyOfCountPlayMovie, countPlayMovie, false);
            SaveManager.Instance.Save();
        }
    }

    // 再生回数を0にリセット
    public void ZeroCountPlayMovie()
    {
        countPlayMovie = 0;
        // データをセーブする
        SaveManager.Instance.SetInt(keyOfCountPlayMovie, countPlayMovie, false);
        SaveManager.Instance.Save();
    }

    // 一時停止が行われた際のイベント
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Save();
        }
    }

    // 終了時イベント
    void OnApplicationQuit()
    {
        // データをセーブする
        Save();
    }

    // セーブ
    void Save()
    {
        // Pause and quit only persist the count once the tutorial has ended;
        // IncreaseCountPlayMovie and ZeroCountPlayMovie save on their own regardless.
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            SaveManager.Instance.SetInt(keyOfCountPlayMovie, countPlayMovie, false);
            SaveManager.Instance.Save();
        }
    }

    void OnInitialized()
    {
        isInitializeSuccess = true;
    }

    private void Update()
    {
        // doPlay is set by OnFinishAd, and the reward work runs here on a following frame.
        // Clearing doPlay at the end makes it run once per completed video.
        if (doPlay)
        {
            // 報酬を渡す
            rewardData.presentDate = System.DateTime.Now;
            PresentStock.instance.AddPresent(rewardData);
            // 回数を増やす
            IncreaseCountPlayMovie();
            // 広告動画の回数をアップデートする
            BuyCurrencyPanel currencyPanel = GameObject.FindObjectOfType<BuyCurrencyPanel>();
            if (currencyPanel != null)
            {
                currencyPanel.UpdateMovieCountText(maxCanPlayMovie, countPlayMovie);
            }
            PanelManager pm = GameObject.FindObjectOfType<PanelManager>();
            // PanelManager is looked up without a null check, so one must exist when a reward is
            // granted.
            pm.MakeDonyatsuPanel();
            AudioManager.instance.executeUpdate = true;
            doPlay = false;
        }
    }
    // 再生が終了した際の通知。スキップしなければ再生時間は、SKIPPABLE_MOVIE_TIME。
    void OnFinishAd(string zoneId, int playtime, bool skipped, string rewardParam)
    {
        if (skipped)
        {
            // 再生を途中でスキップしたケース。
            Debug.Log("在中途跳过了");
        }
        else
        {
            // 再生が最後まで再生されたケース。
            Debug.Log("播放到最后(Maio)");
            doPlay = true;

        }

    }
}
