using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SNSRankng : MonoBehaviour {

    /// <summary>
    /// 書き込む文字列
    /// </summary>
    public enum WriteStringMode
    {
        RANKING,
        PREV,
    }
    [SerializeField] string url = "http://games.ranking.example/Tamarun/php/test2.php";
    //ランキングだけで行けます。
    [SerializeField] string textNowTopUrl = "http://games.ranking.example/Tamarun/php/Ranking.txt";
    //次回以降使いそうなので、一応キープしておきます。
    [SerializeField] string textPrevTopUrl = "http://games.ranking.example/Tamarun/php/PrevTop.txt";

    string rankingString = "99999999999999";
    string prevRankingString = "0";

    public static SNSRankng instance
    {
        get
        {
            return _instance;
        }
    }

    public string RankingString
    {
        get
        {
            return rankingString;
        }
    }
    public string PrevRankingString
    {
        get
        {
            return prevRankingString;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;

            string textUrl = string.Empty;
            textUrl += textPrevTopUrl;
        }
        else 
        {
            Destroy(this);
        }
    }

    //CinemiタイトルとTamarunタイトルのところで呼ばれる。
    public void CheckIsTopScore()
    {
        string textUrl = string.Empty;
        textUrl += textNowTopUrl;

        StartCoroutine(GetTopScore(textUrl, WriteStringMode.RANKING));
    }

    /// <summary>
    ///　テキストからランキングトップ情報を取得します
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetTopScore(string textUrl,WriteStringMode writeMode)
    {
        Debug.Log(textUrl + "将下载");

        using (WWW www = new WWW(textUrl))
        {
            float endTime = Time.realtimeSinceStartup + 10.0f;
            while (!www.isDone)
            {
                // do timeout check

                if (Time.realtimeSinceStartup >= endTime)
                {
                    Debug.Log("超时");
                    yield break;
                }
                Debug.Log(Mathf.CeilToInt(www.progress * 100));

                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
                yield break;
            }

            Debug.Log(textUrl + "下载数据成功");
            Debug.Log("rankingString :" + rankingString);
            Debug.Log("prevRankingString :" + prevRankingString);

            switch (writeMode)
            {
                case WriteStringMode.RANKING:

                    rankingString = www.text;

                    if (IsTopScore(rankingString))
                    {
                        StartCoroutine(SetTopScore());
                    }

                    break;
                    case WriteStringMode.PREV:
                    prevRankingString = www.text;
                    break;
                default:
                    break;
            }
        }
    }

    bool IsTopScore(string topScoreText)
    {
        //1行目だけ取得して、取って切ってtopにする。
        int startIndex = 0;

        string topScore = "0";
        if (topScoreText.IndexOf("\r\n") != -1)
        {

            topScore = topScoreText.Substring(startIndex, topScoreText.IndexOf("\r\n"));
        }
        Debug.Log("topScore :" + topScore);

        long catchTopScore = long.Parse(topScore);
        long nowScore = FindObjectOfType<ResultManager>().score;
        Debug.Log("nowScore :" + nowScore);

        if(catchTopScore < nowScore)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    IEnumerator SetTopScore()
    {
        WWWForm wwwForm = new WWWForm();

        long score = FindObjectOfType<ResultManager>().score;
        uint userID = GameManager.instance.userID;
        string platform = string.Empty;

        wwwForm.AddField("score", score.ToString());
        Debug.Log("分数:" + score + "点发送");
        wwwForm.AddField("userID", userID.ToString());
        Debug.Log("userID:" + userID + "将发送");
#if UNITY_ANDROID && !UNITY_EDITOR
            platform = "Android";
#elif UNITY_EDITOR
        platform = "Android";
#elif UNITY_IOS
            platform = "Ios";
#endif
				wwwForm.AddField ("platform", platform);
        Debug.Log("platform:" + platform + "将发送");

        using (WWW www = new WWW(url, wwwForm))
        {
            float endTime = Time.realtimeSinceStartup + 10.0f;
            while (!www.isDone)
            {
                // do timeout check

                if (Time.realtimeSinceStartup >= endTime)
                {
                    Debug.Log("超时");
                    yield break;
                }
                Debug.Log(Mathf.CeilToInt(www.progress * 100));

                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
                yield break;
            }

            Debug.Log(www.text);
        }
    }

    private static SNSRankng _instance = null;
}
