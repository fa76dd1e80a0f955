/*
 * Connects Unity to ad methods on the Android current activity, which is fetched on every call
 * through UnityPlayer.currentActivity, and relays native results to one reward callback and one
 * interstitial callback. The banner runs in three steps: BannerReady works out the layout and
 * calls bannerReady; BannerShow gets an image path from BannerData, loads it into texture and
 * calls bannerShow; OnGUI draws the texture as a tappable area and counts reloadTimer down to run
 * BannerShow again. These three share bannerShow, texture, reloadTimer and the layout fields.
 * BannerShow(false) stops both the drawing and the refresh loop.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using System.IO;
using AggregationAdsSDK;
using Ads;
using Welletec.Singleton;

public class Welletec8ADS : SingletonMono<Welletec8ADS> {

    /// <summary>
    /// Each callback field holds one delegate. Each setter replaces it, and the Show methods
    /// replace it when given a non-null callback; passing null keeps the old one.
    /// </summary>
    private Action<string> rewardCallBack;
    private Action<string> interstitialCallBack;
    public static string InterstitialDismissScreen = "AggregationInterstitialDismissScreen";
    /// <summary>
    /// Passed to rewardCallBack when SendToAndroidMovieReward receives the success string.
    /// </summary>
    public static string VideoAdCanSendReward = "AggregationVideoAdCanSendReward";

    /// <summary>
    /// Starts true, so OnGUI begins counting down from reloadTimer's default of 0 at once. The
    /// first repaint pushes the timer below zero, and the next OnGUI call runs BannerShow(true).
    /// </summary>
    private bool bannerShow = true;
    private Texture2D texture;

    /// <summary>
    /// reloadTimer counts seconds and drops by Time.deltaTime on each repaint. x, y, w and h stay 0
    /// until BannerReady sets them.
    /// </summary>
    private float y, x, w, h, reloadTimer;

    private void Start(){
        // Renames the GameObject on Start, so anything that finds this object by name must use
        // this exact string.
        name = "welletec8androidtounityads";
    }

    public override void OnSingletonInit()
    {
        
    }

    public void setRewardCallBack(Action<string> rewardCallBack){
        this.rewardCallBack = rewardCallBack;
    }

    public void setInterstitialCallBack(Action<string> interstitialCallBack){
        this.interstitialCallBack = interstitialCallBack;
    }

    private void ReadyVideoAdCallBack(string message)
    {
        print("dornerex ReadyVideoAdCallBack "+message+" "+rewardCallBack);
        if(rewardCallBack!=null)
            rewardCallBack(message);
    }

    private void InterstitialAdCallBack(string message)
    {
        print("dornerex InterstitialAdCallBack "+message+" "+interstitialCallBack);
        if (interstitialCallBack != null)
            interstitialCallBack(message);
    }

    /// <summary>
    /// Only the exact string "WELLETEC8SUCCESS" triggers the reward callback, with
    /// VideoAdCanSendReward as its argument; any other message is only printed.
    /// </summary>
    public void SendToAndroidMovieReward(string message){
        print("dornerex SendToAndroidMovieReward "+message);
        if (message == "WELLETEC8SUCCESS"){
            ReadyVideoAdCallBack(VideoAdCanSendReward);
        }
    }

    public void DoPRADS(){
        AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
        currentActivity.Call ("prads",true);

    }

    /// <summary>
    /// The whole body sits in try/catch, so a failed native call or file read is logged rather than
    /// thrown. When OnGUI triggered the call, reloadTimer was just reset to 10, so a failure is
    /// retried ten seconds later.
    /// </summary>
    public void BannerShow(bool show){
        try
        {
            bannerShow = show;
            if (!show)
            {
                // Hiding frees the current texture and tells the activity to close the banner.
                // With bannerShow false, OnGUI stops both drawing and counting down.
                Destroy(this.texture);
                this.texture = null;
                AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("bannerClose");
                return;
            }
            print("dornerex banner show "+show);
            string data = BannerData();
            // If there is no image path yet, OnGUI's countdown retries in 10 seconds.
            if(data==null){
                this.reloadTimer = 10;
                return;
            }
            byte[] fileData = File.ReadAllBytes(data);
            // A file of 100 bytes or fewer is treated as not ready and retried in 10 seconds.
            if(fileData.Length>100){
                // The texture starts at 13x13 and LoadImage resizes it to the decoded image, so a
                // width still equal to 13 is taken as a failed decode and retried. The old texture
                // is destroyed only after a new one replaces it.
                Texture2D tex = new Texture2D(13, 13);
                tex.LoadImage(fileData);
                if(tex.width!=13){
                Destroy(this.texture);
                this.texture = tex;
                }else{
                    Destroy(tex);
                    this.reloadTimer = 10;
                    return;
                }
            }else{
                this.reloadTimer = 10;
                return;
            }
            // After a successful load, the next banner refresh comes 300 seconds later.
            this.reloadTimer = 300;
            AndroidJavaClass UnityPlayer1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity1 = UnityPlayer1.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity1.Call("bannerShow");
        }catch(System.Exception e){
            Debug.LogError("dornerex lib error "+e);
        }
    }

    private void OnGUI()
    {
        if (!this.bannerShow)
            return;
        // The timer is set to 10 before BannerShow runs, so a run that fails before setting its
        // own value still retries in 10 seconds. Nothing is drawn during this call.
        if (this.reloadTimer < 0)
        {
            this.reloadTimer = 10;
            BannerShow(true);
            return;
        }
        //OnGUIは1フレームに何度も呼ばれるので, 描画の時だけ数える
        if (Event.current.type == EventType.Repaint)
            this.reloadTimer -= Time.deltaTime;
        if (this.texture != null)
        {
            // An unstyled button covers the same rect as the texture drawn after it, so the image
            // appears while the button catches the tap and asks the activity to handle the click.
            if (GUI.Button(new Rect(0.0f, this.y, this.w, this.h), string.Empty, GUIStyle.none))
            {
                AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                string str = currentActivity.Call<string>("bannerClick");
                print("dornerex    call  " + str);
            }
            GUI.DrawTexture(new Rect(0.0f, this.y, this.w, this.h), this.texture);
        }
    }


    public void BannerReady()
    {
        // Height is whatever lies below a width-by-width*5/4 area at the top, capped at
        // width*5/32, and width then follows a 32:5 ratio. On a 1080x1920 screen, 1920 - 1350 =
        // 570 exceeds 168.75, so h = 168.75, w = 1080, y = 1751.25 and x = 0. On 1080x1400, h =
        // 50, w = 320, y = 1350 and x = 380.
        this.h = Screen.height - Screen.width * 5f / 4f;
        if (this.h < 0.0 || this.h > Screen.width * 5f / 32f)
            this.h = Screen.width * 5f / 32f;
        this.w = this.h * 32f / 5f;
        this.y = Screen.height - this.h;
        this.x = (Screen.width - this.w) * 0.5f;

        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("bannerReady");
        BannerShow(true);
    }
    /// <summary>
    /// Returns whatever string the activity gives. BannerShow reads it as a file path and treats
    /// null as not ready.
    /// </summary>
    public string BannerData(){
        AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
        return currentActivity.Call<string> ("bannerData");
    }

	/// <summary>
	/// A non-null callback replaces the stored one before the native call. The activity's boolean
	/// answer is returned unchanged.
	/// </summary>
	public bool IntersAdShow(bool show, Action<string> interstitialCallBack = null)
	{
		if (interstitialCallBack != null) 
		{
			setInterstitialCallBack(interstitialCallBack);
		}

        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        return currentActivity.Call<bool>("intersAdShow", show);
	}

    /// <summary>
    /// Asks the activity on every call; the answer is not cached.
    /// </summary>
    public bool IntersAdIsReady(){
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        return currentActivity.Call<bool>("intersAdIsReady");
    }

	public void IntersAdReady()
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.Call ("intersAdReady");
	}

	public void ReadyVideoAdReady()
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("readyVideoAdReady");
	}
	
	/// <summary>
	/// Stores a non-null callback before asking the activity to show, so a later success message
	/// through SendToAndroidMovieReward reaches it. A null argument keeps the earlier callback.
	/// </summary>
	public bool ReadyVideoAdShow(bool show,Action<string> rewardCallBack = null)
	{
		if (rewardCallBack != null) 
		{
            setRewardCallBack(rewardCallBack);
		}
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        return currentActivity.Call<bool>("readyVideoAdShow", show);
	}

	public bool ReadyVideoAdIsReady()
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		return currentActivity.Call<bool>("readyVideoAdIsReady");
	}
}
