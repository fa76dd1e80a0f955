/*
 * Runs the cat making screen. It switches between the silhouette choice panel and the part editing
 * panel, collects the chosen part name per layer, the silhouette and the meow key, and hands them
 * to UtinekoManager when saving. ChoiceElementPanel and UtinekoImage call its setters and icon
 * updaters. It caches the four layer buttons under the make panel so their icons can be swapped.
 * At the end it shows the finish panel, which depends on the image change flag, and changes the
 * background music.
 */
using UnityEngine;
using UnityEngine.UI;

public class UtinekoMakeSceneManager : MonoBehaviour
{
    //属性
    [SerializeField] private GameObject UtinekoSilhouetteChoicePanel;
    [SerializeField] private GameObject UtinekoMakePanel;
    [SerializeField] private GameObject MakeEndPanel;
    [SerializeField] private GameObject TicketEndPanel;
    [SerializeField] private GameObject HeaderCanvas;
    [SerializeField] public Text nameText;
    [SerializeField] private GameObject keyboard;
    [SerializeField] public float fadeTime = 1.0f;
    /// <summary>
    /// Indexed by IMAGE_LAYER and filled lazily by GetOpenElementChoiceButton.
    /// </summary>
    [SerializeField] private GameObject[] openChoicePanelButton = new GameObject[4];
    [SerializeField] private string saveSilhouette;
    [SerializeField] public NUtinekoMakeSceneManager.MODE mode;

    [SerializeField] GameObject donyatubouEmptyPanel;                               //家猫制作ドンヤツ不足のパネル
 
    public string SaveSilhouette
    {
        get { return saveSilhouette; }
        set { saveSilhouette = value; }
    }
    [Space(15)]
    [SerializeField] private string[] saveElement = new string[4];

    /// <summary>
    /// One more than the cats already owned. For example, with 2 saved cats this is the 3rd.
    /// </summary>
    [SerializeField] private int nowMakeUtinekoCount;                               //何匹目の制作か

    [SerializeField] private GameObject _voiceButton;                               //ミャオの選択に直接飛ぶボタン
    [SerializeField]
    public GameObject choiceElementPanel;                                           //ミャオ選択パネル

    public string SaveVoice
    {
        get { return saveVoice; }
        set { saveVoice = value; }
    }
    /// <summary>
    /// UtinekoImage.Initialize replaces this value every time the cat image is enabled.
    /// </summary>
    [SerializeField] private string saveVoice = "Mew01";

	private void Start()
    {
        // UtinekoManager.Instance must already exist by the time this Start runs.
        nowMakeUtinekoCount = UtinekoManager.Instance.GetUtinekoCount() + 1;
        Debug.Log("本次制作的家猫号码是" + nowMakeUtinekoCount);

        KeyBoardManager.LoadDictionary();

        // The check keeps the main track from restarting when it is already playing from the
        // previous scene.
        if (!AudioManager.instance.IsPlayingBGM("00_main"))
        {
            AudioManager.instance.PlayBGM("00_main", true);
        }
    }
    public void PushNameInputButton()                      //キーボードに飛ぶ
    {
        keyboard.SetActive(true);
    }

    /// <summary>
    /// Passes the displayed name, the four part names in layer order and the chosen voice key.
    /// </summary>
    public void SaveUtinekoData()
    {
        //ねこの名前、配列（画像名、ボイス名）
        UtinekoManager.Instance.SaveUtinekoData(nameText.text, saveElement, saveVoice);

    }
    //猫パーツ選択時の情報の保存
    public void SetUtinekoElement(string val,NUtinekoImage.IMAGE_LAYER layer)
    {
        // The layer doubles as the array index, so only the four layers 0 to 3 fit.
        saveElement[(int)layer] = val;
    }
    //最初に選択した猫のシルエットの情報の保存
    public void SetSilhouetteNum(string val)
    {
        saveSilhouette = val;
    }
    //ミャオ選択時の情報の保存
    public void SetVoiceName(string val)
    {
        saveVoice = val;
    }

    //家猫に値を反映するシーンへ遷移
    public void ChengePanel()
    {
        // Starting from SILHOUETTE, this moves to ELEMENT. From any other mode, END included, it
        // goes back to SILHOUETTE.
        if (mode == NUtinekoMakeSceneManager.MODE.SILHOUETTE)
        {
            UtinekoMakePanel.SetActive(true);
            Debug.Log("UtinekoMakePanelをアクティブにします");
            UtinekoSilhouetteChoicePanel.SetActive(false);
            mode = NUtinekoMakeSceneManager.MODE.ELEMENT;
            // The button cache has to be filled before any ButtonIconSpriteUpdate call indexes it.
            GetOpenElementChoiceButton();
           
        }
        else
        {
            UtinekoSilhouetteChoicePanel.SetActive(true);
            Debug.Log("UtinekoSilhouetteChoicePanelをアクティブにします");
            UtinekoMakePanel.SetActive(false);
            mode = NUtinekoMakeSceneManager.MODE.SILHOUETTE;

        }
    }


    /// <summary>
    /// タップしたパーツボタンのデータ取得
    /// </summary>
    public void GetOpenElementChoiceButton()
    {
        // Only slot 0 is tested. Once any search has filled it, the hierarchy is never searched
        // again.
        if (openChoicePanelButton[0] == null)//まだ取得していない時だけヒエラルキーを探す
        {
            UtinekoStatusButton[] utinekoStatusButtonList = null;
            //一度ヒエラルキーを探した中身データを持ってくる
            utinekoStatusButtonList = UtinekoMakePanel.GetComponentsInChildren<UtinekoStatusButton>();
            
            foreach (UtinekoStatusButton utinekoStatusButton in utinekoStatusButtonList)
            {
                NUtinekoImage.IMAGE_LAYER layer = utinekoStatusButton.GetComponent<UtinekoStatusButton>().imageLayer;
                // Each button's own imageLayer picks its slot. If two buttons share a layer, the
                // one found last wins.
                openChoicePanelButton[(int)layer] = utinekoStatusButton.gameObject;
            }
        }
    }

    public void ButtonIconSpriteUpdate(NUtinekoImage.IMAGE_LAYER layer, Sprite sprite)
    {
        if (sprite != null)
        {
            // A null sprite leaves the current icon untouched.
            openChoicePanelButton[(int)layer].GetComponent<Image>().sprite = sprite;
        }
    }

    //ドンヤツが足りませんでしたと言ったパネル
    public void MakeDonyatuEmptyPanel()
    {
        PanelManager panelManager = FindObjectOfType<PanelManager>();
        panelManager.MakeNoticePanel(donyatubouEmptyPanel);
    }

    public void VoiceButtonIconSpriteUpdate(Sprite sprite)
    {
        if (sprite != null)
        {
            _voiceButton.GetComponent<Image>().sprite = sprite;
        }
    }

    //完成のパネルを出す
    public void EndPanelOpen()
    {
        // The image change flag decides whether the ticket finish panel or the normal finish panel
        // is shown.
        if (GameManager.instance.isImageChangeMode)
        {
            TicketEndPanel.SetActive(true);
        }
        else
        {
            MakeEndPanel.SetActive(true);
        }
        //見た目の変更のモードは一度の保存だけ
        GameManager.instance.isImageChangeMode = false;
        Debug.Log("EndPanelをアクティブにします");
        choiceElementPanel.SetActive(false);

        HeaderCanvas.SetActive(false);
        // In END mode, the next ChengePanel call returns to silhouette choice.
        mode = NUtinekoMakeSceneManager.MODE.END;

        // The main loop is stopped and the finish track is played once, without looping.
        AudioManager.instance.Stop("00_main");
        AudioManager.instance.PlayBGM("06_gohuku02", false);
    }

    //ミャオ選択パネルを開く
    public void OpenVoiceChoicePanel()
    {
        choiceElementPanel.SetActive(true);
        Animator animator = choiceElementPanel.GetComponent<Animator>();
        // The Animator's isOpen parameter drives the slide-in. ChoiceElementPanel.PlayCloseAnim
        // sets it back to false.
        animator.SetBool("isOpen", true);

        ChoiceElementPanel panel = choiceElementPanel.GetComponent<ChoiceElementPanel>();
        // Switches the panel into voice mode, so that deciding or closing treats the pick as a
        // meow. OnDisable later hides the voice button maker and clears the flag.
        panel.isSeMake = true;
        panel.VoiceButtonMakerSetActive();
    }

}
