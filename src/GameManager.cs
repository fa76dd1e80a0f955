/*
 * A single GameManager survives scene loads, and duplicates destroy themselves in Awake before
 * creating anything. It keeps values read across scenes: tutorial progress, the return mode for
 * the main scene and the version strings. Start restores only two tutorial states from
 * SaveManager. The user ID manager is created on first use, after saves are readable. LoadScene
 * hands the scene change to FadeManager as a callback.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ゲーム全体の状態 (チュートリアルの進み具合, ユーザーID, 起動日, シーンをまたぐ値) を持ち,
/// フェード付きのシーン移動を行う. 最初のシーンから破棄されない.
/// </summary>
public class GameManager : MonoBehaviour
{
    //シングルトン
    public static GameManager instance { get; private set; }

    //チュートリアルの進み具合 (流れの順)
    public enum TUTORIAL_STATE
    {
        FIRST_TIME,         //初回起動
        TUTORIAL_RUN_GAME,
        MAIN_PRESENT,
        EQUIPMENT,
        FREERUN_END,
        CAPSULE_TOY_START,
        CAPSULE_TOY_END,
        TUTORIAL_END,
    }

    //メインシーンに戻ったときのモード
    public enum RETURN_MAIN_MODE { MAIN, NAGAYA_TO_MAIN, NAGAYA_TO_SETUP, UTINEKO }

    public TUTORIAL_STATE tutorialState { get; set; }
    public RETURN_MAIN_MODE returnMainMode { get; set; }
    public bool isImageChangeMode { get; set; }
    public int utinekoNum { get; set; }
    //サーバーにある最新版と, インストールされている版
    public string ApplicationVersion { get; set; }
    public string BeforeApplicationVersion { get; set; }

    public bool isDebugMode = false;

    private UserIDManager userIDManager;
    private ApplicationData applicationData;

    /// <summary>
    /// Reading userID creates the UserIDManager if it does not exist yet.
    /// </summary>
    public uint userID { get { return IDManager.userID; } }
    public DateTime firstStartUpDate { get { return applicationData.firstStartUpDate; } }
    public DateTime latestStartUpDate { get { return applicationData.latestStartUpDate; } }

    //SaveManager が読めるようになってから作る
    private UserIDManager IDManager
    {
        get
        {
            if (userIDManager == null) userIDManager = new UserIDManager();
            return userIDManager;
        }
    }

    void Awake()
    {
        //重複して存在してたら削除する
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        applicationData = new ApplicationData();
    }

    void Start()
    {
        //保存されたチュートリアルの状態 (1 = 終了)
        tutorialState = SaveManager.Instance.GetInt("TutorialState", 0) == 1 ? TUTORIAL_STATE.TUTORIAL_END : TUTORIAL_STATE.FIRST_TIME;
    }

    public void SetTutorialState(TUTORIAL_STATE state)
    {
        tutorialState = state;
    }

    //チュートリアル終了を確定させる (状態は呼び出し側で保存済み)
    public void CheckTtorialEnd()
    {
        // This only sets the state and calls Save. It does not write the TutorialState key itself.
        tutorialState = TUTORIAL_STATE.TUTORIAL_END;
        SaveManager.Instance.Save();
    }

    public void CreateID(UserIDManager.IDNumber num)
    {
        IDManager.CreateID(num);
    }

    //フェードしてシーンを移動する. フェード中の呼び出しは無視される
    public void LoadScene(string sceneName, float fadeTime)
    {
        // The load is passed in as the fade's callback and runs only when FadeManager invokes it.
        FadeManager.instance.StartFade(fadeTime, () => SceneManager.LoadScene(sceneName));
    }

    //シーンを追加で読み込む
    public void LoadSceneAddAsync(string sceneName)
    {
        // The async operation is not kept, so nothing waits for the added scene to finish loading.
        SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
    }
}
