/*
 * Runs the start screen: it keeps the buttons disabled while a coroutine downloads asset bundles,
 * loads the AudioManager and SoundChangeManager prefabs from the music bundle, creates them and
 * starts the menu music, then enables the buttons and hides the loading object. The fill gauge
 * follows download progress the whole time. The cache-clear path unloads bundles, clears the
 * download cache and moves to the Caution scene.
 */
using UnityEngine;
using System.Collections;

public class StartScene : MonoBehaviour
{
    public Transform gauge;

    private UnityEngine.UI.Button[] buttons;

    [SerializeField]
    private GameObject LoadingObject;

    [SerializeField]
    private string strMusicAssetBundleName;
    [SerializeField]
    private GameObject AudioManagerPrefab;
    [SerializeField]
    private GameObject SoundChangeManagerPrefab;

    [SerializeField]
    private UnityEngine.UI.Text VersionText;
    // 通信が完了してロード出来る状態かのフラグ
    private bool isStartUpReady;

    void Start()
    {
        isStartUpReady = false;
        // Only buttons that exist at Start are collected, so buttons created later are not
        // switched on or off.
        buttons = FindObjectsOfType<UnityEngine.UI.Button>();

        // ボタンを使用不可に
        SetButtonInteractable(false);

        // アセットバンドルのダウンロードが終わるまで、タイトル画面やルール制定画面に行けないようにする
        StartCoroutine(CheckDownloading());

        // UUID作成
        GameManager.instance.CreateID(UserIDManager.IDNumber.ID1);
        GameManager.instance.CreateID(UserIDManager.IDNumber.ID2);

        VersionText.text = GameManager.instance.ApplicationVersion;
    }

    private IEnumerator CheckDownloading()
    {
        AssetBundleDownloader downloader = FindObjectOfType<AssetBundleDownloader>();
        GameObject audioManager = null;
        GameObject soundChangeManager = null;

        downloader.DownloadAssetBundle();

        var img = gauge.GetComponent<UnityEngine.UI.Image>();

        // The outer loop runs only once, because isStartUpReady is set at the end of it.
        while (!isStartUpReady)
        {
            // Waits until the download is finished and no fade is running, polling the bundle for
            // the two prefabs meanwhile, so they may already be loaded when this loop exits.
            while (!downloader.isCompletedDownload || FadeManager.instance.isFading)
            {
                ProcessDownLoadedAssetBundleMusicManager(ref audioManager, ref soundChangeManager);

                img.fillAmount = downloader.getProgressLoading;

                yield return null;
            }

            // オブジェクト生成
            while (audioManager == null || soundChangeManager == null)
            {
                ProcessDownLoadedAssetBundleMusicManager(ref audioManager, ref soundChangeManager);
                img.fillAmount = downloader.getProgressLoading;
                yield return null;
            }

            Instantiate(audioManager);
            Instantiate(soundChangeManager);

            // ChangeBGM is called only once SoundChangeManager.Instance has become non-null after
            // the prefabs are created.
            while (SoundChangeManager.Instance == null)
            {
                img.fillAmount = downloader.getProgressLoading;
                yield return null;
            }

            SoundChangeManager.Instance.ChangeBGM(SoundChangeManager.BGM_KIND.MAIN_MENU, true);
            isStartUpReady = true;
        }

        img.fillAmount = 1f;
        SetButtonInteractable(true);
        LoadingObject.SetActive(false);
    }

    /// <summary>
    /// ボタンのインタラクタブルを設定する
    /// </summary>
    public void SetButtonInteractable(bool setInteractable)
    {
        foreach (var button in buttons)
        {
            button.interactable = setInteractable;
        }
    }

    public void PushStartButton()
    {
        GameManager.instance.LoadScene("Init", 0.6f);
    }

    /// <summary>
    /// キャッシュクリアボタンが呼び出す
    /// </summary>
    public void PushCacheClearButton()
    {
        AudioManager.instance.PlaySE("01_decide_1", false);
        ClearCache();
    }

    private void ProcessDownLoadedAssetBundleMusicManager(ref GameObject aManager, ref GameObject scManager)
    {
        string error = string.Empty;
        
        // assetBundleがダウンロードされているか
        DownloadedAssetBundle dAssetBundle = AssetBundleManager.instance.GetDownloadedAssetBundle(strMusicAssetBundleName, out error);

        // ダウンロードされているのであれば
        if (dAssetBundle != null)
        {
            // Audio Manager生成
            if (aManager == null)
            {
                // Each prefab is loaded only while it is still null, so repeated polling does not
                // load it again, and the ref parameters write the results back to the coroutine's
                // local variables.
                aManager = (GameObject)AssetBundleManager.instance.LoadAsset(strMusicAssetBundleName, "AudioManager");
            }

            // サウンドチェンジマネージャー生成
            if (scManager == null)
            {
                scManager = (GameObject)AssetBundleManager.instance.LoadAsset(strMusicAssetBundleName, "SoundChangeManager");
            }
        }
    }

    public void ClearCache()
    {
        // Caching.ClearCache cannot remove bundles that are still in use, so assets and bundles
        // are unloaded first, and then the game reloads through the Caution scene.
        Resources.UnloadUnusedAssets();

        AssetBundleManager.instance.UnloadAllAssetBundle();
        

        Caching.ClearCache();
        Debug.Log("缓存已删除");

        GameManager.instance.LoadScene("Caution", 0.6f);
    }
}
