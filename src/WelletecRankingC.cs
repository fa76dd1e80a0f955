/*
 * Fills twenty ranking rows from WelletecRanking.catran once its data has arrived. Rows 0 to 9
 * show name, score and an equipment sprite; rows 10 to 19 show only name and score. Rows beyond
 * the data list are cleared, and in the top ten the sprite is also hidden by making it fully
 * transparent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WelletecRankingC : MonoBehaviour
{
    /// <summary>
    /// Needs at least 20 rows, each with children in the order rank, name, score and, for the first
    /// ten, sprite.
    /// </summary>
    public List<GameObject> ranking;

    // WelletecRanking の答えが来たら呼ばれる
    public void SetRanking()
    {
        for (int i = 0; i < 10; i++)
        {
            Transform rank = ranking[i].transform.GetChild(0);
            Transform name = ranking[i].transform.GetChild(1);
            Transform score = ranking[i].transform.GetChild(2);
            Transform sprite = ranking[i].transform.GetChild(3);
            List<string> list = WelletecRanking.catran.data;
            // catran must be set before this runs; WelletecRanking assigns it right before calling
            // here.
            if (list != null && i < WelletecRanking.catran.data.Count)
            {
                SNS.CatData catData = JsonUtility.FromJson<SNS.CatData>(list[i]);
                if (catData.name == null)
                {
                    catData.name = string.Empty;
                }
                int nameLength = catData.name.Length;
                // Names are cut to 10 characters, e.g. a 12-character name keeps its first 10; a
                // null name shows as empty.
                if(nameLength > 10)
                {
                    nameLength = 10;
                }
                name.GetComponent<Text>().text = catData.name.Substring(0, nameLength);
                score.GetComponent<Text>().text = catData.score +" 分";
                // The runner sprite comes from the equipment named in the entry's EquipDat. The
                // colour is reset to opaque white in case an earlier call had hidden it.
                sprite.GetComponent<Image>().sprite = EquipmentDataManager.Instance.GetEquipmentData(catData.EquipDat).GetRunSprite();
                sprite.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                name.GetComponent<Text>().text = string.Empty;
                score.GetComponent<Text>().text = string.Empty;
                sprite.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            }
        }

        // Same as above for ranks 11 to 20, whose rows have no sprite child.
        for (int i = 10; i < 20; i++)
        {
            Transform rank = ranking[i].transform.GetChild(0);
            Transform name = ranking[i].transform.GetChild(1);
            Transform score = ranking[i].transform.GetChild(2);
            List<string> list = WelletecRanking.catran.data;
            if (list != null && i < WelletecRanking.catran.data.Count)
            {
                SNS.CatData catData = JsonUtility.FromJson<SNS.CatData>(list[i]);
                if (catData.name == null)
                {
                    catData.name = string.Empty;
                }
                int nameLength = catData.name.Length;
                if (nameLength > 10)
                {
                    nameLength = 10;
                }
                name.GetComponent<Text>().text = catData.name.Substring(0, nameLength);
                score.GetComponent<Text>().text = catData.score + " 分";
            }
            else
            {
                name.GetComponent<Text>().text = string.Empty;
                score.GetComponent<Text>().text = string.Empty;
            }
        }
    }
}
