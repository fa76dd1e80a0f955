/*
 * Main menu controller. Awake collects the child buttons, allows banners, starts a banner polling
 * coroutine, resets neko equipment parameters, may open the daily notice panel, and places the
 * neko objects by whether a house neko is stocked. Start shows the friend neko only when one is
 * coming. On Android the back key opens the quit dialog, guarded by isOpenQuit, which CheckQuit
 * clears when that dialog closes. The class also holds handlers for ads, the movie button and an
 * external link.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour 
{
    /// <summary>
    /// Filled once in Awake, so buttons added later are not switched by SetButtonIntreactable.
    /// </summary>
    private Button[] buttons;

    [SerializeField]
    private GameObject checkQuit = null;
    [SerializeField]
    private string twitterURL = null;

    /// <summary>
    /// Set when the quit dialog opens so that holding the back key does not open more dialogs;
    /// CheckQuit resets it.
    /// </summary>
    [System.NonSerialized]
    public bool isOpenQuit = false;
    [SerializeField, Space(20)]
    private GameObject[] CheckActivePanelList = null;
    
    [SerializeField]
    private GameObject RankingTopScore = null;
    [SerializeField]
    private Button ActionButton = null;

    [SerializeField]
    private GameObject noticePanel;

    [SerializeField]
    private GameObject _mainNekoObject;
    [SerializeField]
    private GameObject _mainUtinekoObject;

    [SerializeField]
    private GameObject FriendNekoObject;

    /// <summary>
    /// ウチネコがいる場合の各発注ネコとウチネコの座標
    /// 0→メインネコ 1→ウチネコ 2→友達ネコ
    /// </summary>
    [SerializeField]
    private Vector2[] _hasUtinekoPosition = new Vector2[3];

    /// <summary>
    /// ウチネコがいない場合の各発注ネコの座標
    /// 0→メインネコ 1→友達ネコ
    /// </summary>
    [SerializeField]
    private Vector2[] _noneUtinekoPosition= new Vector2[2];

    void Awake()
    {
        buttons = GetComponentsInChildren<Button>();

		AdfurikunManager.instance.canShowBanner = true;

        // Started by method name so that OnDisable can stop it with the same name.
        StartCoroutine("CheckOpenBanner");

		// 强制归0 由于是持久化数据 可能会保留上一次角色使用的装备 这里需要归0
        EquipmentManager.instance.InitializeNekoParam();

        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            // The notice panel can open only after the tutorial has ended, and then only on the
            // first login of the day.
            CheckOpenNoticePanel();
        }

        //ウチネコ有無で座標変更
        SetNekoPosition();
    }

    void Start()
    {
        if (FriendNekoManager.instance.CheckComingFriendNeko())
        {
            SetActiveFriendNeko(true);
            SetFriendNekoSprite();
        }else
        {
            SetActiveFriendNeko(false);
        }
    }

    /// <summary>マウス影ネコ及びウチネコの有無でネコ発注イベントオブジェクトの位置を変更</summary>
    public void SetNekoPosition()
    {
        // Any nonzero stock count uses the three-position layout; zero uses the two-position
        // layout, which leaves the house neko object where it is.
        if (UtinekoManager.Instance.UtinekoStockCount != 0)
        {
            //ウチネコがいる場合
            _mainNekoObject.transform.localPosition = _hasUtinekoPosition[0];
            _mainUtinekoObject.transform.localPosition = _hasUtinekoPosition[1];
            FriendNekoObject.transform.localPosition = _hasUtinekoPosition[2];
        }
        else
        {
            //ウチネコがいない場合
            _mainNekoObject.transform.localPosition = _noneUtinekoPosition[0];
            FriendNekoObject.transform.localPosition = _noneUtinekoPosition[1];
        }
    }

    /// <summary>
    /// 友達ネコの表示を変更する
    /// </summary>
    /// <param name="isActive"></param>
    public void SetActiveFriendNeko(bool isActive)
    {
        FriendNekoObject.SetActive(isActive);
    }

    public void SetFriendNekoSprite()
    {
        Sprite nekoSprite = FriendNekoManager.instance.GetFriendNeko();
        // Expects a child named NekoImage with an Image somewhere beneath it.
        FriendNekoObject.transform.Find("NekoImage").GetComponentInChildren<Image>().sprite = nekoSprite;
    }

    void OnDisable()
    {
        StopCoroutine("CheckOpenBanner");
    }

    public void SetButtonIntreactable(bool interactable)
    {
        // 关掉菜单面板时，按钮给改成可以点击的状态
        foreach (Button button in buttons)
        {
            button.interactable = interactable;
        }
    }

    void Update()
    {
        //ハードウェアのバックAndroidのみ反応
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape) && isOpenQuit == false)
        {
            PanelManager panelManager = FindObjectOfType<PanelManager>();
            panelManager.MakeNoticePanel(checkQuit);
            isOpenQuit = true;
            return;
        }

        
        
    }

    private IEnumerator CheckOpenBanner()
    {
        // Each pass waits the ad manager's check interval; the loop runs until OnDisable stops it.
        while (true)
        {
            yield return new WaitForSeconds(AdfurikunManager.instance.durationCheckBanner);
            if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
            {
            }
            
        }

    }

    private bool IsActivePanel()
    {
        for (int i = 0; i < CheckActivePanelList.Length; i++)
        {
            // Returns true as soon as any listed panel is itself active, without checking its
            // parents.
            if (CheckActivePanelList[i].activeSelf) return true;
        }
        return false;
    }

    public void GoTwitterPage()
    {
        Application.OpenURL(twitterURL);
    }

    public void PushReccomendButton()
    {
        AdfurikunManager.instance.ShowIntersAd(0);
    }

    public void UpdateMovieButton()
    {
        // The action button is shown only while the movie manager allows another play.
        if (AdvertisementMovieManager.instance.OKToPlayMovie())
        {
            ActionButton.gameObject.SetActive(true);
        }
        else
        {
            ActionButton.gameObject.SetActive(false);
        }
    }

    public void ResetMoviecount()
    {
        // The movie ad service is set up again before the play count is set to zero.
        AdvertisementMovieManager.instance.InitMaioAds();
        AdvertisementMovieManager.instance.ZeroCountPlayMovie();
        
    }

    void CheckOpenNoticePanel()
    {
        if (PlayerDataManager.Instance.isTodayLoginFirst)
        {
            PanelManager panelManager = FindObjectOfType<PanelManager>();
            panelManager.MakePanel(noticePanel);
            // Clearing the flag right after opening keeps the panel from opening again when the
            // menu loads later the same day.
            PlayerDataManager.Instance.isTodayLoginFirst = false;
        }
    }

}
