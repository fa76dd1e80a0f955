/*
 * Holds app settings fetched once from the Android activity as JSON, and wraps a few other
 * activity calls: a persistent user id, sharing, and a one-time privacy prompt. data is filled
 * lazily under a lock by calling getWelletec8Info on the current UnityPlayer activity and parsing
 * the result with JsonUtility. Later reads return the cached object. getUserId and ShowPrivacy
 * store their results in PlayerPrefs, so the activity is asked at most once per install unless
 * those keys are cleared.
 */
using System;
using UnityEngine;

[SerializeField]
public class Welletec8CoreModel
{
    /// <summary>
    /// Default field values for an instance built with new; the data property takes its values from
    /// the JSON the activity returns instead.
    /// </summary>
    public Welletec8CoreModel()
    {
        tapdbid = "YOUR_TAPDB_APP_ID";
        subchannel = "welletec8";
        pack = "com.pujiadev.tamarun";
        mobgikey = "YOUR_MOBGI_APP_KEY";
        mobgimov = "YOUR_MOBGI_VIDEO_ID";
        mobgiint = "YOUR_MOBGI_INTERSTITIAL_ID";
        mobgibanner = "YOUR_MOBGI_BANNER_ID";
        prurl = "https://www.store.example/ads/?p=ios&b=" + pack;
        appleid = "YOUR_APPLE_APP_ID";
    }
    static protected Welletec8CoreModel mData = null;

    static object mLock = new object();

    static public Welletec8CoreModel data
    {
        get
        {
            lock (mLock)
            {
                // Parsed once and cached. An exception from the Java call leaves mData null, so
                // the next read tries again.
                if (mData == null)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.
                            GetStatic<AndroidJavaObject>("currentActivity");
                    string infoJson = jo.Call<string>("getWelletec8Info");
                    Debug.Log("welletec8 oninit " + infoJson);
                    mData = JsonUtility.FromJson<Welletec8CoreModel>(infoJson);
                }
                return mData;
            }
        }
    }

    public string tapdbid;
    public string aliid;
    public string subchannel;
    public string pack;
    public string mobgikey;
    public string mobgimov;
    public string mobgiint;
    public string mobgibanner;
    public string prurl;
    public string appleid;

    public static string getUserId()
    {
        string key = "welletec8id";
        string deviceUniqueId = PlayerPrefs.GetString(key, null);
        // A blank or whitespace-only stored id is ignored and a new one is fetched.
        if (deviceUniqueId != null && deviceUniqueId.Trim() != string.Empty)
        {
            return deviceUniqueId;
        }
        deviceUniqueId = "Editor";
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        deviceUniqueId = jo.Call<string>("getUID");
        // When the activity gives no id, one is made from the time of day plus two random numbers
        // in [-10, 10]. It is hashed with GetMD5 into 32 hex characters and saved like an id from
        // the activity.
        if (deviceUniqueId == null || deviceUniqueId.Trim() == string.Empty)
        {
            deviceUniqueId = DateTime.Now.ToLongTimeString() + UnityEngine.Random.Range(-10f, 10f) + UnityEngine.Random.Range(-10f, 10f);
            deviceUniqueId = Welletec8Sever.GetMD5(deviceUniqueId);
        }
        PlayerPrefs.SetString(key, deviceUniqueId);
        PlayerPrefs.Save();
        return deviceUniqueId;
    }


    public static void ShareApplication(string text, string url = null, Texture2D texture = null)
    {
        string data = string.Empty;
        // The texture, if any, goes to the activity as Base64 PNG text; without one an empty
        // string is sent.
        if (texture != null)
        {
            byte[] pngData = texture.EncodeToPNG();
            data = Convert.ToBase64String(pngData);
        }
        // A null url defaults to a store page built from data.pack, which also triggers the lazy
        // load of data.
        if (url == null)
        {
            url = "https://www.store.example/library/game/" + Welletec8CoreModel.data.pack;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("doShare", text, url, data);
    }


    public static bool ShowPrivacy()
    {
        // The flag key is set right after the first call, so this returns true once and false on
        // every later call.
        if (!PlayerPrefs.HasKey("welletec8first"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("showPrivacy");
            PlayerPrefs.SetInt("welletec8first", 1);
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }

    public static void ShowReview(int type = 1, bool show = false)
    {
    }

    public static void ClearReview()
    {
    }

}
