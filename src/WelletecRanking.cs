/*
 * Loads the weekly ranking from the server when the scene starts, shows the top score and the
 * week's date range, and turns the player's placements into presents. The response JSON is parsed
 * into RankingDataP and stored in the static catran. WelletecRankingC.SetRanking is then called on
 * the same GameObject and reads catran to fill the rows. Each entry in present is parsed as a
 * RankingData and, for ranks 1 to 20, added to PresentStock with an amount that falls as the rank
 * gets worse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Welletec.Singleton;

public class WelletecRanking : MonoBehaviour
{
    public Text perdate, enddate,score;

    /// <summary>
    /// Shape of the server response. data holds player entries as JSON strings, the first shown as
    /// the top score; present holds one JSON string per placement to reward.
    /// </summary>
    [Serializable]
    public class RankingDataP
    {
        [SerializeField]
        public List<string> present;
        [SerializeField]
        public List<string> data;
    }

    [Serializable]
    public class RankingData
    {
        public string sec;
        public int rank;
    }

    public PresentData data;

    /// <summary>
    /// Shared with WelletecRankingC; stays null until a response parses.
    /// </summary>
    public static RankingDataP catran = null;

    void Start()
    {
        SingletonMono<Welletec8Sever>.Instance.LoadData(delegate (string json)
        {
            // 通信に失敗したときは JSON でなく "fail" が来る
            if (json == "fail")
            {
                return;
            }
            RankingDataP ranking = JsonUtility.FromJson<RankingDataP>(json);
            if(ranking == null)
            {
                return;
            }
            catran = ranking;
            // 答えが来てから順位の行を埋める
            GetComponent<WelletecRankingC>().SetRanking();
            List<string> list = ranking.data;
            if (list != null && list.Count >= 1)
            {
                // Only the first data entry is shown here, as the top score.
                SNS.CatData topCat = JsonUtility.FromJson<SNS.CatData>(list[0]);
                score.text = (topCat.score + " 分");
            }

            // numday steps back to the most recent Monday, today included. E.g. on a Thursday it
            // is -3, so the range runs from that Monday 00:00 to the next Monday 00:00.
            int numday = -7;
            DayOfWeek dayOfWeek = DateTime.Now.DayOfWeek;
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    numday = 0;
                    break;
                case DayOfWeek.Tuesday:
                    numday = -1;
                    break;
                case DayOfWeek.Wednesday:
                    numday = -2;
                    break;
                case DayOfWeek.Thursday:
                    numday = -3;
                    break;
                case DayOfWeek.Friday:
                    numday = -4;
                    break;
                case DayOfWeek.Saturday:
                    numday = -5;
                    break;
                case DayOfWeek.Sunday:
                default:
                    numday = -6;
                    break;
            }
            DateTime dt = DateTime.Now.AddDays(numday);
            perdate.text = dt.ToString("MM/dd") + " 00:00~";
            dt = dt.AddDays(7);
            enddate.text = dt.ToString("MM/dd") + " 00:00";


            if (ranking.present != null)
            {
                for (int i = 0; i < ranking.present.Count; i++)
                {
                    string presentJson = ranking.present[i];
                    RankingData rankData = JsonUtility.FromJson<RankingData>(presentJson);
                    PresentData data = new PresentData();
                    data.category = PresentData.CATEGORY.PRESENT_DONYATSU;
                    data.equipDictionaryKey = string.Empty;

                    // Placements that fail to parse or have rank 0 or less are skipped.
                    if (rankData != null && rankData.rank > 0)
                    {
                        if (rankData.rank == 1)
                        {
                            // For rank 1, a counter in PlayerPrefs decides the prize. It goes 0 to
                            // 1 to 2 with 150 each time. On reaching 3 it resets to 0, and the
                            // first of these equipment keys the player lacks replaces the 150 with
                            // that one item.
                            string[] npcs = { "tama499", "miko499", "lucy499", "tora499" };
                            data.presentNum = 150;
                            int id = PlayerPrefs.GetInt("welletec8rankid", 0);
                            id++;
                            if (id >= 3)
                            {
                                int npcIndex = 0;
                                id = 0;
                                for (; npcIndex < npcs.Length; npcIndex++)
                                {
                                    if (!EquipmentDataManager.Instance.HasEquipment(npcs[npcIndex]))
                                    {
                                        break;
                                    }
                                }
                                Debug.Log("welletec 499  " + npcIndex);
                                // When the player already owns all four, the third rank-1 win
                                // still gives 150 and the counter is still reset.
                                if (npcIndex != npcs.Length)
                                {
                                    data.equipDictionaryKey = npcs[npcIndex];
                                    Debug.Log("welletec 499  " + npcs[npcIndex]);
                                    data.presentNum = 1;
                                    data.category = PresentData.CATEGORY.PRESENT_EQUIPMENT;
                                }
                            }
                            PlayerPrefs.SetInt("welletec8rankid", id);
                        }
                        else if (rankData.rank == 2)
                        {
                            data.presentNum = 120;
                        }
                        else if (rankData.rank == 3)
                        {
                            data.presentNum = 90;
                        }
                        else if (rankData.rank == 4)
                        {
                            data.presentNum = 60;
                        }
                        else if (rankData.rank == 5)
                        {
                            data.presentNum = 40;
                        }
                        else if (rankData.rank <= 10)
                        {
                            // Ranks 6 to 10 reach here, since 1 to 5 were matched above; the later
                            // bands give 20 for 11 to 15 and 10 for 16 to 20.
                            data.presentNum = 30;
                        }
                        else if (rankData.rank <= 15)
                        {
                            data.presentNum = 20;
                        }
                        else if (rankData.rank <= 20)
                        {
                            data.presentNum = 10;
                        }
                        else
                        {
                            // 21 位からはプレゼント無し
                            continue;
                        }
                        // The reward text embeds the first 11 characters of sec, so sec must have
                        // at least that many.
                        data.elseReasonText = "恭喜您在" + rankData.sec.Substring(0, 11) + "比赛中获得" + rankData.rank + "名次";
                        PresentStock.instance.AddPresent(data);
                    }
                }
            }
        });
    }
}
