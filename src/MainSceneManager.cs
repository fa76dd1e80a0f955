/*
 * Holds the main screen's current state and the footer buttons that forward clicks to it.
 * ChangeMainState runs the new state's return-mode, animation and button hooks, then refreshes
 * every footer sprite and the ticket count. Start picks the first state from GameManager's return
 * mode and the cat stock. Panels are shown and hidden through one array of animators with fixed
 * indices.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メインシーンの画面の状態 (お店のネコ・道具, ウチネコの家のネコ・フード・チケット・フトン・部屋) を持つ.
/// メインシーンの "MainSceneManager" オブジェクトに付ける. チュートリアルのパネルも持つ.
/// </summary>
public class MainSceneManager : MonoBehaviour
{
    //ウチネコの家へどの画面から来たか
    public enum MAIN_SCENE_MODE { NAGAYA, SET_UP }

    //今の画面の状態 (まだ無ければ null)
    public MainSceneStateBase _nowState;
    public MAIN_SCENE_MODE returnNagayaMode;

    //フッターのボタン: 左上, 右下の大きいボタン, 右下の小さいボタン
    public Button leftTopButton;
    public Button _rightBottomBigButton;
    public Button rightBottomSmallButton;

    //モード切替の演出 (MainModeChangeAnimation のイベントを持つ)
    [SerializeField]
    private Animator _modeChangeAnimator;
    //パネルのアニメーター. 番号はフッターの画像の番号 (0 ネコ, 1 道具, 2〜6 ウチネコの家), 7 はウチネコのパネル,
    //8 はネコの着せ替えのパネル
    [SerializeField]
    private Animator[] _panelAnimator = new Animator[9];

    //チュートリアルのパネル (TutorialButton が出す)
    public GameObject tutorialPanel7Prefab;
    public GameObject tutorialEquipmentPanelPrefab6_7;
    public GameObject tutorialEquipmentPanelPrefab5;
    public GameObject tutorialPanel9Prefab;
    public GameObject tutorialEquipmentPanelPrefab3;

    private const string paramIn = "isIn";
    private const int NEKO_PANEL = 0;
    private const int ITEM_PANEL = 1;
    private const int EQUIPMENT_PANEL = 8;

    void Start()
    {
        // The left-top button first closes an open panel. The state handles the click only when no
        // panel is open.
        leftTopButton.onClick.AddListener(() => { if (!CheckMenuPanel()) _nowState.LeftTopButtonListener(); });
        _rightBottomBigButton.onClick.AddListener(() => _nowState.RightBottomBigButtonListener());
        rightBottomSmallButton.onClick.AddListener(() => _nowState.RightBottomSmallButtonListener());

        //他のシーンから戻ったときは, 出たときの画面にする
        if (GameManager.instance.returnMainMode == GameManager.RETURN_MAIN_MODE.MAIN || UtinekoManager.Instance.UtinekoStockCount == 0)
        {
            ChangeMainState(new SelectNekoState());
        }
        else
        {
            ChangeMainState(new SelectUtinekoState());
        }
    }

    public void ChangeMainState(MainSceneStateBase state)
    {
        // _nowState is set before the hooks and the footer refresh run, so anything that reads it
        // sees the new state.
        _nowState = state;
        _nowState.SetReturnMainMode();
        _nowState.StartAnimation();
        _nowState.SetButtonParam();

        //フッターの画像とチケットの枚数
        foreach (MainModeChangeButton button in FindObjectsOfType<MainModeChangeButton>())
        {
            button.SpriteUpdate();
        }
        MainUtinekoTicket ticket = FindObjectOfType<MainUtinekoTicket>();
        if (ticket != null)
        {
            // The message is sent by name and only when a ticket exists in the scene.
            ticket.SendMessage("TicketUpdate");
        }
    }

    //モード切替の演出を始める. 着せ替えのパネルは閉じる
    public void PlayModeChange(string trigger)
    {
        // The equipment panel gets "isOut", which also deactivates it, before the mode-change
        // trigger fires.
        SetAnimationFlagOn(EQUIPMENT_PANEL, "isOut");
        _modeChangeAnimator.SetTrigger(trigger);
    }

    //演出の途中でボタンを今の状態に合わせる
    public void SwitchButtonActive()
    {
        _nowState.SetButtonParam();
    }

    public void ItemPanelIn(string flag)
    {
        SetAnimationFlagOn(ITEM_PANEL, flag);
    }

    public void NekoPanelMoveStart(string flag)
    {
        SetAnimationFlagOn(NEKO_PANEL, flag);
    }

    //パネルを出し入れする. 出したパネルは隠す
    public void SetAnimationFlagOn(int panelKind, string flag)
    {
        Animator panel = _panelAnimator[panelKind];
        // An empty slot in the array is skipped silently.
        if (panel == null)
        {
            return;
        }
        // Only "isIn" keeps the panel active. The object is activated before its trigger is set.
        panel.gameObject.SetActive(flag == paramIn);
        panel.SetTrigger(flag);
    }

    public void MakeTutorialNorticePanel(GameObject prefab)
    {
        FindObjectOfType<PanelManager>().MakeNoticePanel(prefab);
    }

    //パネルが開いていれば閉じる (左上のボタンは戻るボタンになっている)
    private bool CheckMenuPanel()
    {
        PanelManager panelManager = FindObjectOfType<PanelManager>();
        if (!panelManager.PanelOpenCheck())
        {
            return false;
        }
        // The panel is closed and true is returned, so this click is used up and the state's
        // listener does not run.
        panelManager.destroyPanel();
        return true;
    }
}
