using System;
using System.Collections;
using System.Collections.Generic;
using Welletec.Singleton;
using UnityEngine;
using UnityEngine.UI;

public class SNS : MonoBehaviour
{
    [Serializable]
    public class CatData
    {
        public string EquipDat;
        public string level;
        public string name;
        public long score;
        public string pujiaid;
    }

    public enum SNS_TYPE {
        SNS_TWITTER,
        SNS_FACEBOOK,
        SNS_NONE,
    }

    [SerializeField]
    private string urlForiOS = "https://itunes.apple.com/cn/app/id1396391121";
    [SerializeField]
    private string urlForAndroid = "https://www.game-portal.example/library/10723/";
    [SerializeField]
    private string text = "出门结果!";
    [SerializeField]
    private SNS_TYPE type = SNS_TYPE.SNS_NONE;
    [SerializeField]
    private int addStaminaCount = 5;

    const string lastSaveFileName = "tamarunImage";

    bool isSharing = false;

    private InputField input;
    private string imagePath
    {
        get { return Application.persistentDataPath + "/"; }
    }

    public void Start()
    {
        input = this.transform.parent.GetComponentInChildren<InputField>();
        if (input != null)
        {
            var _name = PlayerPrefs.GetString("welletec8name",null);
            if(_name == null)
            {
                _name = Welletec8CoreModel.getUserId();
                input.ActivateInputField();
            }
            input.text = _name;
        }

}

    public void Share()
    {
        if (isSharing)
        {
            return;
        }

        AdfurikunManager.instance.HideBannerAd(0);
        AdfurikunManager.instance.canShowBanner = false;
        
        var resultManager = FindObjectOfType<ResultManager>();
        StartCoroutine(ShareWithScreenShot(resultManager.score));
    }


    static string fileName = string.Empty;

    // スクリーンショット

    IEnumerator ShareWithScreenShot(long score)
    {
        isSharing = true;
        //前回保存したファイルがある場合は削除
        fileName = PlayerPrefs.GetString(lastSaveFileName, fileName);
        if (System.IO.File.Exists(imagePath + fileName))
        {
            System.IO.File.Delete(imagePath + fileName);
            //指定先フォルダ内の画像一覧を取得し何も返却されなくなるまで待機
            while (System.IO.File.Exists(imagePath + fileName))
            {
                yield return new WaitForEndOfFrame();
            }
        }
        yield return null;

        Debug.Log("即将截图");//下タブを消す処理
        RectTransform PanelRect = this.transform.parent.parent.GetComponent<RectTransform>();
        Vector3 panelPosition = PanelRect.position;
        PanelRect.position = new Vector2(0f, 720f);
        yield return new WaitForEndOfFrame();

        fileName = CreateFileName();
        UnityEngine.ScreenCapture.CaptureScreenshot(fileName);
        yield return null;

        //指定先フォルダ内の画像ファイル一覧を取得し、欲しいファイルがない場合は待機
        float time = 0.0f;
        while (!System.IO.File.Exists(imagePath + fileName))
        {
            yield return null;
            Debug.Log("还没有文件");
            time += Time.deltaTime;
            if (time >= 5.0f)
            {
                Debug.LogError("截图失败");
                //パネルとバナーを元に戻す
                PanelRect.position = panelPosition;
                AdfurikunManager.instance.canShowBanner = true;
                isSharing = false;
                yield break;
            }
        }
        Debug.Log("截图完成");
        PlayerPrefs.SetString(lastSaveFileName, fileName);
        yield return null;

        string url = string.Empty;
        // IOSの場合は、itunes
        // Androidの場合は、Google Play
#if UNITY_IPHONE
        url = urlForiOS;
#else
        url = urlForAndroid;
#endif

        NekoData.NekoId neko = PlayerDataManager.Instance.nekoId;
        NekoData NekoDat = NekoDataManager.Instance.GetNekoData(neko);
        EquipmentData EquipDat = EquipmentDataManager.Instance.GetNowEquipmentData();
        text += "\r\n";
        string level = EquipDat.Count.ToString() + "/" + EquipmentDataManager.Instance.GetEquipmentMaxLevel(EquipDat) + "。\r\n";

        text += "奔跑的猫:" + NekoDat.Name
        + "\r\n" + EquipDat.EquipName + "、服装等级"
        + level  + "#玉之丞分数\r\n#" + score;

        CatData cat = new CatData()
        {
            EquipDat = PlayerDataManager.Instance.equipKey,
            level = EquipDat.Count.ToString() + "/" + EquipmentDataManager.Instance.GetEquipmentMaxLevel(EquipDat),
            name = input.text,
            score = score,
            pujiaid = Welletec8CoreModel.getUserId(),
        };

        PlayerPrefs.SetString("welletec8name", cat.name);
        PlayerPrefs.Save();
        Debug.Log("welletec8   " + JsonUtility.ToJson(cat));
        Welletec8Sever.Instance.SaveData(Welletec8CoreModel.getUserId(), score, JsonUtility.ToJson(cat), null, null);
        System.IO.FileStream fileStream = new System.IO.FileStream(Application.persistentDataPath + "/" + fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        fileStream.Seek(0L, System.IO.SeekOrigin.Begin);
        byte[] imageBytes = new byte[fileStream.Length];
        fileStream.Read(imageBytes, 0, (int)fileStream.Length);
        fileStream.Close();
        fileStream.Dispose();
        fileStream = null;
        Texture2D image = new Texture2D(100, 100);
        image.LoadImage(imageBytes);
        Welletec8CoreModel.ShareApplication(text, url, image);

        isSharing = false;
        text = string.Empty;

        if (PlayerDataManager.Instance.isTweet == 0)
        {
            StaminaManager.instance.AddStamina(addStaminaCount);
            PlayerDataManager.Instance.SetIsTweet(1);
        }
        FindObjectOfType<ResultManager>().CheckGetSNSBonus();

        var panelManager = FindObjectOfType<PanelManager>();
        panelManager.destroyPanel();
    }

    // ファイルネーム作成
    private string CreateFileName()
    {
        return "tamarun" + DateTime.Now.ToString("yyyyMMddhhmm") + ".png";
    }

}
