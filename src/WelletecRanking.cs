using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Welletec.Singleton;

public class WelletecRanking : MonoBehaviour
{
    public Text perdate, enddate,score;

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

    public static RankingDataP catran = null;

    void Start()
    {
        SingletonMono<Welletec8Sever>.Instance.LoadData(delegate (string o)
        {
            // 通信に失敗したときは JSON でなく "fail" が来る
            if (o == "fail")
            {
                return;
            }
            RankingDataP r = JsonUtility.FromJson<RankingDataP>(o);
            if(r == null)
            {
                return;
            }
            catran = r;
            // 答えが来てから順位の行を埋める
            GetComponent<WelletecRankingC>().SetRanking();
            List<string> list = r.data;
            if (list != null && list.Count >= 1)
            {
                SNS.CatData cdd = JsonUtility.FromJson<SNS.CatData>(list[0]);
                score.text = (cdd.score + " 分");
            }

            int numday = -7;
            DayOfWeek w = DateTime.Now.DayOfWeek;
            switch (w)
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


            if (r.present != null)
            {
                for (int i = 0; i < r.present.Count; i++)
                {
                    string ss = r.present[i];
                    RankingData cd = JsonUtility.FromJson<RankingData>(ss);
                    PresentData data = new PresentData();
                    data.category = PresentData.CATEGORY.PRESENT_DONYATSU;
                    data.equipDictionaryKey = string.Empty;

                    if (cd != null && cd.rank > 0)
                    {
                        if (cd.rank == 1)
                        {
                            string[] npcs = { "tama499", "miko499", "lucy499", "tora499" };
                            data.presentNum = 150;
                            int id = PlayerPrefs.GetInt("welletec8rankid", 0);
                            id++;
                            if (id >= 3)
                            {
                                int ll = 0;
                                id = 0;
                                for (; ll < npcs.Length; ll++)
                                {
                                    if (!EquipmentDataManager.Instance.HasEquipment(npcs[ll]))
                                    {
                                        break;
                                    }
                                }
                                Debug.Log("welletec 499  " + ll);
                                if (ll != npcs.Length)
                                {
                                    data.equipDictionaryKey = npcs[ll];
                                    Debug.Log("welletec 499  " + npcs[ll]);
                                    data.presentNum = 1;
                                    data.category = PresentData.CATEGORY.PRESENT_EQUIPMENT;
                                }
                            }
                            PlayerPrefs.SetInt("welletec8rankid", id);
                        }
                        else if (cd.rank == 2)
                        {
                            data.presentNum = 120;
                        }
                        else if (cd.rank == 3)
                        {
                            data.presentNum = 90;
                        }
                        else if (cd.rank == 4)
                        {
                            data.presentNum = 60;
                        }
                        else if (cd.rank == 5)
                        {
                            data.presentNum = 40;
                        }
                        else if (cd.rank <= 10)
                        {
                            data.presentNum = 30;
                        }
                        else if (cd.rank <= 15)
                        {
                            data.presentNum = 20;
                        }
                        else if (cd.rank <= 20)
                        {
                            data.presentNum = 10;
                        }
                        else
                        {
                            // 21 位からはプレゼント無し
                            continue;
                        }
                        data.elseReasonText = "恭喜您在" + cd.sec.Substring(0, 11) + "比赛中获得" + cd.rank + "名次";
                        PresentStock.instance.AddPresent(data);
                    }
                }
            }
        });
    }
}
