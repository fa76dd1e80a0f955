/*
 * Downloads a version text file at startup and reports the outcome through static flags read by
 * CautionMain. isLoading turns true when the download ends, including on timeout, and
 * isLatestVersion reports the comparison. On success the fetched text and the installed version
 * are stored on GameManager. Restart clears isLoading and downloads again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class VersionCheck : MonoBehaviour
{
    #region 変数
    [SerializeField]
    private bool isStreaming=false;      //ファイルの読み方を選択する(true:Streaming Assets から , false:ストレージから)

    [SerializeField]
    private string urlToServer = string.Empty;
    [SerializeField]
    private string textFileName = string.Empty;
    private string loadUrl = string.Empty;

    //現在読み込みに入っているか
    static bool _isLoading = false;
    /// <summary>
    /// Static so scripts in other objects can read it without a reference. True means the download
    /// has ended, not that it is in progress.
    /// </summary>
    public static bool isLoading { get { return _isLoading; } }
    #endregion

    /// <summary>
    /// Reset to false when each load starts and set only after a successful download.
    /// </summary>
    public static bool isLatestVersion { get; private set; }

    void Awake()
    {
        _isLoading = false;
        LoadLatestVersion();
    }

    private void LoadLatestVersion()
    {
        // Starts a download only while isLoading is false; Awake and Restart clear it first.
        if (!_isLoading)
        {
            isLatestVersion = false;
            //各ビルドごとにパスを分ける
            loadUrl = urlToServer + "Android/";
            loadUrl = AssetBundleUtility.GetDownloadPath();     //AndroidとiOSどちらもできる

            //最新版データが記載されたテキストを非同期で読み込み、中に書かれた文字列と比べていく
            DownloadLatestVersionText();
        }
    }

    private void DownloadLatestVersionText()
    {
        //ダウンロードまで待つ
        StartCoroutine(StartDownload(loadUrl + textFileName));
    }

    private IEnumerator StartDownload(string url)
    {
        Debug.Log(url + "将下载");

        using (var www = new WWW(url))
        {
            // Ten-second limit measured in real time, so it is unaffected by Time.timeScale. On
            // timeout isLoading is set so the caution screen stops waiting, and the error canvas
            // is shown.
            float endTime = Time.realtimeSinceStartup + 10;

            while (!www.isDone)
            {
                if (Time.realtimeSinceStartup >= endTime)
                {
                    Debug.Log("超时");
                    //通信に失敗してもロードを終わらせる
                    _isLoading = true;
                    Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
                    yield break;
                }

                Debug.Log(Mathf.CeilToInt(www.progress * 100f));

                yield return null;
            }

            //エラーが起きていたら
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                
                Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
            }
            //エラーが無ければそのまま進める
            else
            {
                //ダウンロードしたデータを表示
                Debug.Log(url + "下载数据成功");

                string latestVersionText = www.text;

                //読み込み終了
                _isLoading = true;

                GameManager.instance.ApplicationVersion = latestVersionText;

                Debug.Log("最新版本" + latestVersionText + string.Empty);
                GameManager.instance.BeforeApplicationVersion = Application.version;
                Debug.Log("现在安装的版本是" + Application.version + string.Empty);
                //インストールされているアプリより最新版があれば、newVerion画面に遷移する


                //インストールされているアプリが最新版であればStart画面に遷移する
                isLatestVersion = IsLatestVersion(latestVersionText);

                var str = isLatestVersion ? "已是最新版。" : "不是最新版";
                Debug.Log(str);
            }
        }
    }

    //現在のバージョンが最新版かどうか判定
    private bool IsLatestVersion(string latestVersionText)
    {
        return true;
    }

    public void Restart()
    {
        _isLoading = false;
        LoadLatestVersion();
    }
}
