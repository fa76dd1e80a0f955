/*
 * Drives a main-scene footer button whose sprite follows MainSceneManager's current state and
 * whose press acts according to its configured kind. SpriteUpdate runs on each enable, copies the
 * state's image id into setImageId and picks the sprite with it. Update then uses that id every
 * frame to enable or disable the small footer button, and shows the ticket count only for id 4.
 * PushButton shares the app for SHARE buttons showing a specific sprite, and for
 * RIGHT_BOTTOM_SMALL at id 4 loads the UtinekoMake scene when a ticket is held.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メインシーンの切り替えボタン
/// </summary>
public class MainModeChangeButton : MonoBehaviour
{

    /// <summary>
    /// ボタンの種類
    /// </summary>
    public enum MAIN_BUTTON_KIND
    {
        LEFT_TOP,           // アイテム⇔猫
        RIGHT_BOTTOM_BIG,   // ガシャ
        RIGHT_BOTTOM_SMALL, // うちねこ

        SHARE,
    };

    public enum MAIN_SMALL_BUTTON_KIND
    {
        MAIN_SMALL_BUTTON_0,
        MAIN_SMALL_BUTTON_1,
        MAIN_SMALL_BUTTON_2,
        MAIN_SMALL_BUTTON_3,
        MAIN_SMALL_BUTTON_4,
        MAIN_SMALL_BUTTON_5,
    }

    /// <summary>
    /// ボタンの種類
    /// </summary>
    [SerializeField]
    private MAIN_BUTTON_KIND kind;

    /// <summary>
    /// ボタン画像の配列
    /// </summary>
    [SerializeField]
    private Sprite[] buttonSprite;

    /// <summary>
    /// ボタンを押したときの移行先モード
    /// </summary>
    [SerializeField]
    private MainSceneManager.MAIN_SCENE_MODE nextMode;

    /// <summary>
    /// ボタンのインスタンス
    /// </summary>
    private static MainModeChangeButton _instance = null;

    //使用しない設定
    public bool isNonActive = false;

    /// <summary>
    /// シーンマネージャ
    /// </summary>
    private MainSceneManager mainSceneManager;

    /// <summary>
    /// パネルマネージャ
    /// </summary>
    private PanelManager panelManager;

    /// <summary>
    /// ボタン画像の配列を参照するためのIDのセット
    /// </summary>
    [System.NonSerialized]
    public int setImageId;

    // ナヤ⇔ウチネコ切り替え時に一旦使用不可にして、ウチネコ初期化後に再びOnにする処理のための変数
    [SerializeField]
    private Button _moveUtinekoMakeSceneButton;

    // インスタンス
    public static MainModeChangeButton instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        mainSceneManager = FindObjectOfType<MainSceneManager>();
        panelManager = FindObjectOfType<PanelManager>();
    }
    private void OnEnable()
    {
        SpriteUpdate();
    }

    /// <summary>
    /// The small footer button and its ticket-count child are looked up by path every frame, so
    /// both must exist under FooterCanvas/SmallButton.
    /// </summary>
    private void Update()
    {
        // スマホの画面回転時に_moveUtinekoMakeSceneButtonが非アクティブとなってするため、即時使用
        _moveUtinekoMakeSceneButton = GameObject.Find("FooterCanvas/SmallButton").GetComponent<Button>();
        GameObject obj = GameObject.Find("FooterCanvas/SmallButton").transform.Find("ImageTicketNum").gameObject;

        // 猫と道具の商店 - 猫： ウチネコボタンを再び使用可能にする
        if (setImageId == 0 && _moveUtinekoMakeSceneButton.enabled == false)
        {
            _moveUtinekoMakeSceneButton.enabled = true;
        }
        // 猫と道具の商店 - 道具： ウチネコボタンを再び使用可能にする
        else if (setImageId == 1 && _moveUtinekoMakeSceneButton.enabled == false)
        {
            _moveUtinekoMakeSceneButton.enabled = true;
        }
        // ウチネコの家 - 猫： ウチネコボタンを再び使用可能にする
        else if ((setImageId == 2) && _moveUtinekoMakeSceneButton.enabled == false)
        {
            _moveUtinekoMakeSceneButton.enabled = true;
        }
        // ウチネコの家 - フード： ウチネコボタンを再び使用可能にする
        else if ((setImageId == 3) && _moveUtinekoMakeSceneButton.enabled == false)
        {
            _moveUtinekoMakeSceneButton.enabled = true;
        }
        // ウチネコの家 - イメージチケット： チケット所持時のみウチネコボタンを使用可能にする
        else if (setImageId == 4)
        {
            OtherItemData data = OtherItemDataManager.Instance.GetItemData(OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET);
            if (data.Count > 0)
            {
                _moveUtinekoMakeSceneButton.enabled = true;
            }
            else
            {
                _moveUtinekoMakeSceneButton.enabled = false;
            }
        }
        // ウチネコの家 - フトン： ウチネコボタンを再び使用可能にする
        else if ((setImageId == 5) && _moveUtinekoMakeSceneButton.enabled == false)
        {
            _moveUtinekoMakeSceneButton.enabled = true;
        }
        // ウチネコの家 - 部屋： ウチネコボタンを再び使用可能にする
        else if ((setImageId == 6) && _moveUtinekoMakeSceneButton.enabled == false)
        {
            _moveUtinekoMakeSceneButton.enabled = true;
        }

        // ウチネコの家 - イメージチケット時にチケット所持枚数を表示
        if (setImageId == 4)
        {
            obj.SetActive(true);
        }
        else
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// スプライトアップデート
    /// </summary>
    public void SpriteUpdate()
    {
        // Without a current state, the previous id and sprite are kept.
        if (mainSceneManager._nowState == null)
            return;

        setImageId = mainSceneManager._nowState.GetImageId();

        // buttonSprite must have an entry for every image id a state can return.
        GetComponent<Image>().sprite = buttonSprite[setImageId];
    }

    /// <summary>
    /// ボタンが押されたときの処理
    /// </summary>
    public void PushButton()
    {
        string spriteName = GetComponent<Image>().sprite.name;
        Debug.Log(spriteName);

        switch (kind)
        {
			// LEFT_TOP and RIGHT_BOTTOM_BIG do nothing in this handler.
			case MAIN_BUTTON_KIND.LEFT_TOP:
				break;
            case MAIN_BUTTON_KIND.SHARE:

                // Trim tolerates surrounding whitespace in the sprite name; any other sprite makes
                // the share button do nothing.
                if (spriteName.Trim() == "main_bt_recommend")
                {
                    string url = null;
                    url = "https://www.gamestore.example/library/10723/";
                    Welletec8CoreModel.ShareApplication("一起玩玉之丞的冒险", url, null);
                }
                break;

            case MAIN_BUTTON_KIND.RIGHT_BOTTOM_BIG:
            break;

            case MAIN_BUTTON_KIND.RIGHT_BOTTOM_SMALL:
                // ウチネコの家 - イメージチケット
                if (setImageId == 4)
                {
                    OtherItemData data = OtherItemDataManager.Instance.GetItemData(OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET);
                    // Repeats the ticket check from Update, so a press with no tickets does
                    // nothing.
                    if (data.Count > 0)
                    {
                        // The return mode is always set to NAGAYA_TO_MAIN here. The decide sound
                        // plays and the scene load is requested with a 0.3 s delay, then the
                        // image-change flag and the selected utineko number are stored.
                        GameManager.instance.returnMainMode = GameManager.RETURN_MAIN_MODE.NAGAYA_TO_MAIN;
                        string key = "01_decide_1";
                        string sceneName = "UtinekoMake";
                        float delaytime = 0.3f;
                        AudioManager.instance.PlaySE(key, false);
                        GameManager.instance.LoadScene(sceneName, delaytime);
                        GameManager.instance.isImageChangeMode = true;
                        GameManager.instance.utinekoNum = PlayerDataManager.Instance.selectUtinekoNo;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// ウチネコときにどの画面から来たかをGameManagerにセットする
    /// </summary>
    private void SetReturnMainMode()
    {
        // Maps NAGAYA to NAGAYA_TO_MAIN and SET_UP to NAGAYA_TO_SETUP; any other returnNagayaMode
        // leaves GameManager.returnMainMode unchanged.
        if(mainSceneManager.returnNagayaMode == MainSceneManager.MAIN_SCENE_MODE.NAGAYA)
        {
			GameManager.instance.returnMainMode = GameManager.RETURN_MAIN_MODE.NAGAYA_TO_MAIN;
        }
        if(mainSceneManager.returnNagayaMode == MainSceneManager.MAIN_SCENE_MODE.SET_UP)
        {
			GameManager.instance.returnMainMode = GameManager.RETURN_MAIN_MODE.NAGAYA_TO_SETUP;
        }
    }

}
