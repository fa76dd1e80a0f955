/*
 * Keeps one ad controller alive across scenes and drives interstitial ads through the Welletec8ADS
 * singleton. Awake picks the surviving instance and caches the scene's EventSystem. Start prepares
 * interstitials only when a GameObject named AdfurikunUtility exists. CheckOpenInters shows an
 * interstitial when canShowInters allows and none is marked as showing. Each close or
 * not-displayed handler re-enables the EventSystem and clears both interstitial flags, so another
 * interstitial needs canShowInters set to true again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Welletec.Singleton;

public class AdfurikunManager : MonoBehaviour
{
    // 设置
    [SerializeField]
    private string _androidAppID = string.Empty;
    [SerializeField]
    private float _durationCheckBanner = 1.0f;
    [SerializeField]
    private float _durationCheckInters = 2.0f;
    [SerializeField]
    private Vector2 _adOffsetPos;
    [SerializeField]
    private Vector2 _adSize;

    // 画面解像度
    private const float targetScreenWidth = 1280.0f;
    private const float targetScreenHeight = 720.0f;

    // singleton
    static AdfurikunManager _instance = null;
    static public AdfurikunManager instance { get { return _instance; } }

    EventSystem system;

    public string androidAppID { get { return _androidAppID; } }
    public Vector2 adOffsetPos { get { return _adOffsetPos; } }
    public Vector2 adSize { get { return _adSize; } }
    public float durationCheckBanner { get { return _durationCheckBanner; } }
    public float durationCheckInters { get { return _durationCheckInters; } }

    // バナーを出すか
    public bool canShowBanner = true;
    // インタースティシャルを出すか
    public bool canShowInters = false;

    // まだバナー広告を表示しているか
    private bool isShowBanner = false;
    // まだインタースティシャル広告を表示しているか
    private bool isShowInters = false;

    private void Awake()
    {
        // The first instance becomes the singleton and survives scene loads; any later copy, e.g.
        // from reloading a scene that contains one, destroys its own GameObject.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            // EventSystem取ってくる
            system = FindObjectOfType<EventSystem>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Without an AdfurikunUtility object in the scene, InitAd is skipped and interstitials are
        // not prepared here.
        GameObject obj = GameObject.Find("AdfurikunUtility");

        if (obj == null)
        {
            return;
        }

        InitAd();
    }

    private void Update()
    {
        // Runs every frame, so HideBannerAd is called on each frame while FadeManager reports a
        // fade.
        if (FadeManager.instance.isFading == true)
        {
            HideBannerAd(0);
        }
    }

    private void OnDestroy()
    {
        // バナー消しとく
        HideBannerAd(0);
    }

    private void OnDisable()
    {
    }

    private void OnEnable()
    {

    }

    private void InitAd()
    {
        SingletonMono<Welletec8ADS>.Instance.IntersAdReady();
    }


    public void ShowBannerAd(int index)
    {
        return;
    }
    public void HideBannerAd(int index)
    {
        return;
    }

    public bool ShowIntersAd(int index)
    {
        // Returns whatever IntersAdShow reports. The callback only reacts to the dismiss result;
        // other results leave isShowInters as CheckOpenInters set it.
        return SingletonMono<Welletec8ADS>.Instance.IntersAdShow(true, delegate(string result)
        {
            if(result == Welletec8ADS.InterstitialDismissScreen)
            {
                AdfurikunIntersAdClose();
            }
        });
    }

    public void ShowWallAd()
    {
        return;
    }

    // バナー広告を出すか確認
    public void CheckOpenBanner()
    {
      //Banner無し
    }

    // インタースティシャル広告を出すか確認
    public void CheckOpenInters()
    {
        // Both flags gate the call: canShowInters must be true and no interstitial may already be
        // marked as showing.
        if (canShowInters && !isShowInters)
        {
            //出せなかったときは次の確認でまた出す
            isShowInters = ShowIntersAd(0);
        }
    }

    // 画面の中央からオフセットした位置を取得する
    private Vector2 GetAdPos(Vector2 offset)
    {
        // Starts from the screen centre and adds the offset, scaled by screen size over the
        // 1280x720 design size and by the main camera's viewport rect. E.g. a 1920x1080 screen,
        // full viewport and offset (100, 50) give centre (960, 540), scale 1.5 and result (1110,
        // 615).
        Vector2 size = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);

        float scaleX = Screen.width / targetScreenWidth;
        float scaleY = Screen.height / targetScreenHeight;

        size.x += offset.x * scaleX * Camera.main.rect.width;
        size.y += offset.y * scaleY * Camera.main.rect.height;

        return size;
    }

    public void AdfurikunIntersAdCustomClose(int index)
    {
        //存在しない場合、効果なし  
        system.enabled = true;
        // Clearing canShowInters as well as isShowInters means CheckOpenInters shows nothing until
        // canShowInters is set to true again.
        canShowInters = false;
        isShowInters = false;
    }

    public void AdfurikunIntersAdClose()
    {
        //エンドカードクローズ時のみ呼び出し
        system.enabled = true;
        canShowInters = false;
        isShowInters = false;
    }

    public void AdfurikunIntersAdNotDisplayed(int index)
    {
        // Same reset as the close handlers, used when the ad could not be shown.
        system.enabled = true;
        canShowInters = false;
        isShowInters = false;
    }

    private void AdfurikunWallAdClose()
    {
    }

    private void AdfurikunWallAdNotDisplayed()
    {
    }
}
