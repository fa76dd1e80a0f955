/*
 * Backs the update prompt's buttons. One quits the app. The other resets the caution timer,
 * restarts the version download and opens the store page, in that order. VersionCheck is looked up
 * at click time.
 */
using UnityEngine;


public class UpdateInfo : MonoBehaviour
{
    [SerializeField]
    private CautionMain cautionMain=null;
    private VersionCheck versionCheck = null;//非アクティブ オブジェクトを取る

    [SerializeField]
    private string urlToGooglePlay = string.Empty;
    [SerializeField]
    private string urlToAppleStore = string.Empty;

    

    /// <summary>
    /// ゲームを終了する
    /// </summary>
    public void ApplicationQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// OSに対応したストアページを開く
    /// </summary>
    public void OpenStore()
    {
       

        //各OSに対応したURLを設定
        string storeURL = string.Empty;
        storeURL = urlToGooglePlay;

            cautionMain.Restart();               //タイマーを0に戻す
            versionCheck = FindObjectOfType<VersionCheck>();
            versionCheck.Restart();
        

        Application.OpenURL(storeURL);          //ストアを開く

    }
}
