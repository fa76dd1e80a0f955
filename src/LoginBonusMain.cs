/*
 * Runs the daily login bonus. Start first builds the stamp card through LoginStampChecker. It then
 * counts today as one more consecutive login, grants that day's present and saves the new count,
 * wrapping to 0 at maxCountLogin, along with today's date. It also clears the daily ad, tweet and
 * mission counters. Update then waits StampWaitTime and presses the stamp automatically. After a
 * further StartWaitTime it enables the start button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusMain : MonoBehaviour
{
    [SerializeField]
    private int maxCountLogin = 7;
    [SerializeField]
    private GameObject StartButton;
    [SerializeField]
    private GameObject StampButton;

    [SerializeField]
    private float StampWaitTime = 1.0f;
    [SerializeField]
    private float StartWaitTime = 1.0f;

    /// <summary>
    /// One timer serves both waits. It resets to 0 when the stamp is pushed, so the start button's
    /// delay counts from that moment.
    /// </summary>
    private float timer = 0.0f;


    private int countContinueLogin=0;
    PresentData[] bonus;

    private LoginStampChecker checker;

    void Start()
    {
        checker = FindObjectOfType<LoginStampChecker>();

        SetUpBonus();

        ProcessLoginBonus();
    }

    void Update()
    {
        if( checker.isPushLoginStamp )
        {
            if( timer <= StartWaitTime)
            {
                timer += Time.deltaTime;
            }else
            {
                Button start = StartButton.GetComponent<Button>();

                start.interactable = true;
            }
        }
        else
        {
            if (timer <= StampWaitTime)
            {
                timer += Time.deltaTime;
            }
            else
            {
                StampButton stamp = FindObjectOfType<StampButton>();

                stamp.PushStamp();
                checker.isPushLoginStamp = true;
                timer = 0.0f;
            }
        }

        
    }

    void SetUpBonus()
    {
        // Presents are taken in hierarchy order, so index i is the reward for day i + 1.
        bonus = GetComponentsInChildren<PresentData>();
    }


    void ProcessLoginBonus()
    {
        countContinueLogin = PlayerDataManager.Instance.countContinueLogin;

        // Today's login is counted here, so the count is 1-based for today's reward.
        countContinueLogin++;

        checker.SetUp(countContinueLogin, bonus);

        Debug.Log("连续登录次数:" + countContinueLogin);

        // Must run before the wrap below because it indexes bonus[count - 1]. For example, with
        // count 7 and maxCountLogin 7, bonus[6] is granted and then 0 is stored, so the next login
        // counts as day 1.
        GetLoginBonus();

        if ( countContinueLogin >= maxCountLogin )
        {
            Debug.Log("到达最大登录数，因此初始化");
            countContinueLogin = 0;

        }

        // Stores today's date as a string under the "LOGINDAY" preference key.
        PlayerPrefs.SetString("LOGINDAY", DateTime.Today.ToString());
        PlayerPrefs.Save();

        //　連続ログイン日数データ更新
        PlayerDataManager.Instance.SetCountContinueLogin(countContinueLogin);
        //動画再生額カウンターをリセットする
        AdvertisementMovieManager.instance.ZeroCountPlayMovie();
        //ツイート出来るかを0にする
        PlayerDataManager.Instance.SetIsTweet(0);

        //デイリーミッションの情報初期化
        DailyMissionManager.instance.InitDailyMission();
    }


    void GetLoginBonus()
    {
        //取得　ログインボーナス
        PresentData data = bonus[countContinueLogin-1];
        //取得日
        data.presentDate = DateTime.Now;
        //取得
        PresentStock.instance.AddPresent( data );
    }
}
