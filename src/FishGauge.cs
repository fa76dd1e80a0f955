/*
 * Shows the fish count from FishManager in a child Text and keeps it current every frame. In the
 * scene named "Main" it shows the count minus RunReadyManager's totalItemPrice instead, using a
 * manager found once in Start. That per-scene step runs after the plain update, so in "Main" its
 * value overwrites the label on every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//魚の所持数を表示するスクリプト
public class FishGauge : MonoBehaviour {

	private Text text;
    private RunReadyManager runReadyManager;

    /// <summary>
    /// Static, so the last count is shared by every FishGauge and can be read by other classes.
    /// </summary>
    public static int nowFishCount;
    private static int prevFishCount = 0;

    // Use this for initialization
    void Start () {
        // This must run before the first Update, because UpdateForEachScene in "Main" dereferences
        // the runReadyManager found here.
        InitForEachScene();

        text = GetComponentInChildren<Text>();
        nowFishCount = FishManager.Instance.fishCount;
        text.text = nowFishCount.ToString();
    }
	
	// Update is called once per frame
	void Update () {
        prevFishCount = nowFishCount;
        nowFishCount = FishManager.Instance.fishCount;

        if (prevFishCount != nowFishCount){
			text.text = nowFishCount.ToString();
        }

        UpdateForEachScene();
    }

    //個別にゲージに表示させる
    void InitForEachScene()
    {
        switch(SceneManager.GetActiveScene().name)
        {
            case "Main":
                runReadyManager = FindObjectOfType<RunReadyManager>();
                break;
            default:
                break;
        } 
    }
    //個別にゲージに表示させる
    void UpdateForEachScene()
    {
        switch(SceneManager.GetActiveScene().name)
        {
            case "Main":
                // Example: 500 fish with a totalItemPrice of 120 shows "380"; this runs every
                // frame, whether or not the count changed.
                text.text = "" + (nowFishCount - runReadyManager.totalItemPrice);
                break;
            default:
                break;
        } 
    }
}
