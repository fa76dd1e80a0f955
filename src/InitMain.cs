/*
 * Runs at startup. It covers the screen through OnGUI and sets up the data managers in Start. On
 * every frame without a fade it chooses the next scene: the first-time tutorial state leads to
 * "Opening", the first login of the day to "LoginBonus", and otherwise daily mission status is
 * loaded before going to "Main".
 */
using UnityEngine;

public class InitMain : MonoBehaviour
{
    private Texture2D    texture;
    private bool         moveSceneFlag;
    [SerializeField]
    private NekoData.NekoId initialNekoId;
    [SerializeField]
    private string		    initialEquipId;
    public bool          allOpen;
    public bool          equipmentAllOpen;

    private void Awake()
    {
        // A 32x32 RGB24 texture; OnGUI stretches it over the whole screen under an opaque black
        // GUI color.
        texture = new Texture2D(32, 32, TextureFormat.RGB24, false);
    }

    private void Start()
    {
        // Writes 1 to the save keys "Neko[0]" through "Neko[4]" before the managers are set up.
        Debug();

        NekoDataManager.Instance.SetUp();
        EquipmentDataManager.Instance.SetUp();
        UtinekoManager.Instance.SetUp();
        PlayerDataManager.Instance.SetUp();
        ItemDataManager.Instance.SetUp();
        OtherItemDataManager.Instance.SetUp();
    }

    private void Update () {
        // Skipping frames during a fade keeps CheckMoveScene from calling LoadScene again while
        // that fade runs.
        if (FadeManager.instance.isFading) {return;}
        CheckMoveScene();
	}

    private void OnGUI()
    {
        GUI.color = new Color(0, 0, 0, 1);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
    }

	private void Debug() {
		int dataMax = 5;
        for (int i = 0; i < dataMax; i++) {
			SaveManager.Instance.SetInt ("Neko[" + i + "]", 1);
		}
	}

    //シーンを移行させる
    private void CheckMoveScene()
    {
        //初回ならオープニングへ飛ぶ
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.FIRST_TIME) {
            GameManager.instance.LoadScene("Opening", 0.6f);
        }
        else if(PlayerDataManager.Instance.isTodayLoginFirst) 
        {
            GameManager.instance.LoadScene("LoginBonus", 0.6f);
        }
        else
        {
            DailyMissionManager.instance.LoadDailyStatus();
            GameManager.instance.LoadScene("Main", 0.6f);
        }
    }
}
