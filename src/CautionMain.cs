/*
 * Shows the caution screen for at least four seconds, then waits for VersionCheck to finish. It
 * then either swaps to the update prompt or loads the Start scene. Restart resets the timer and
 * the screens so the check can run again.
 */
using UnityEngine;


public class CautionMain : MonoBehaviour
{

    private Texture2D texture;
    private float timer = 0.0f;

    [SerializeField]
    private GameObject CautionObj = null;
    [SerializeField]
    private GameObject UpdateObj = null;


    void Awake()
    {
        // Textureを作成
        this.texture = new Texture2D(32, 32, TextureFormat.RGB24, false);
        timer = 0.0f;
       

        //プライバシー表示前なら広告オブジェクトを作成する
        if (Welletec8CoreModel.ShowPrivacy())
        {
            Welletec.Singleton.SingletonMono<Welletec8ADS>.Instance.DoPRADS();
        }

    }

    void Update()
    {
        if (timer < 4.0f)
        {
            timer = timer + Time.deltaTime;
        }
        else if (VersionCheck.isLoading)
        {
            if (!VersionCheck.isLatestVersion)
            {
                CautionObj.SetActive(false);
                UpdateObj.SetActive(true);
            }
            else
            {
                GameManager.instance.LoadScene("Start", 0.3f);
                // Disabled after the load request so the scene change is not requested again every
                // frame.
                enabled = false;
            }
        }
    }

    public void Restart()
    {
        timer = 0;

        CautionObj.SetActive(true);
        UpdateObj.SetActive(false);
    }

}
