/*
 * Keeps the player's unclaimed presents in a list that survives scene loads and mirrors it into
 * saved keys of the form Present[i]:field, plus a total count. Loading runs in a coroutine that
 * waits until EquipmentDataManager is set up, then rebuilds PresentData objects and drops entries
 * that fail validation. AddPresent puts new presents at the front, DestroyPresent removes by
 * index, and each change is saved again unless loading has not finished or the tutorial is still
 * running. PresentObjectMaker receives the list by reference, and its row indices refer into it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;

public class PresentStock : MonoBehaviour
{
    private static PresentStock _instance = null;

    /// <summary>
    /// True while at least one present is held; set on load and on add, cleared when the last one
    /// is removed.
    /// </summary>
    [System.NonSerialized]
    public bool hasPresent = false;   // プレゼントを所持しているか

    private int _hasPresentNum;   // 保存されているプレゼント数

    [SerializeField]
    private const int _hasPresentMax= 99;   // 所持できるプレゼントの上限

    /// <summary>
    /// Key for the number of saved entries; loading reads exactly this many Present[i] slots.
    /// </summary>
    private const string hasPresentCheckKey = "hasPresentNum";

    private List<PresentData> present;

    /// <summary>
    /// Set at the end of the load coroutine; until then SavePresent writes nothing, so stored data
    /// is not overwritten before it has been read.
    /// </summary>
    private bool isSetUp;

    public static PresentStock instance
    {
        get
        {
            return _instance;
        }
    }

    public int hasPresentNum
    {
        get; private set;
    }

    //セーブデータから所有プレゼントを読込
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);

            StartCoroutine(SetUp());
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    private IEnumerator SetUp()
    {
        if (!isSetUp)
        {
            //装備データが揃うまで待つ
            while (EquipmentDataManager.Instance == null)
            {
                yield return null;
            }
            while (!EquipmentDataManager.Instance.IsSetUp)
            {
                yield return null;
            }

            // Equipment keys are validated during load, so reading starts only after
            // EquipmentDataManager reports IsSetUp; until then present is null and GetPresentList
            // returns null.
            _hasPresentNum = SaveManager.Instance.GetInt(hasPresentCheckKey, 0);

            if (_hasPresentNum != 0)
            {
                hasPresent = true;
            }

            present = new List<PresentData>();

            for (int i = 0; i < _hasPresentNum; i++)
            {
                // Missing keys fall back to defaults that the checks below reject:
                // PRESENT_NO_CATEGORY, a count of 0, or REASON_ELSE without text.
                int category = SaveManager.Instance.GetInt("Present[" + i + "]:category", (int)PresentData.CATEGORY.PRESENT_NO_CATEGORY);
                int reason = SaveManager.Instance.GetInt("Present[" + i + "]:reason", (int)PresentData.REASON.REASON_ELSE);
                int pNum = SaveManager.Instance.GetInt("Present[" + i + "]:presentNum", 0);
                string presentDate = PlayerPrefs.GetString("Present[" + i + "]:presentDate", string.Empty);
                int nekoid = (int)NekoData.NekoId.ID_ALL;
                string text = string.Empty;
                string equipID = string.Empty;
                if (category == (int)PresentData.CATEGORY.PRESENT_NO_CATEGORY)
                {
                    continue;
                }
                else if (category == (int)PresentData.CATEGORY.PRESENT_NEKO)
                {
                    nekoid = SaveManager.Instance.GetInt("Present[" + i + "]:nekoId", (int)NekoData.NekoId.ID_ALL);
                    // A saved cat is kept only if IsReleaseNeko approves its ID.
                    if (!NekoDataManager.Instance.IsReleaseNeko((NekoData.NekoId)nekoid))
                    {
                        Debug.LogError("猫的情况不确切");
                        continue;
                    }
                }

                if (category == (int)PresentData.CATEGORY.PRESENT_EQUIPMENT)
                {
                    equipID = PlayerPrefs.GetString("Present[" + i + "]:equipmentID", string.Empty);
                    if (!EquipmentDataManager.Instance.IsContainEquipKey(equipID))
                    {
                        Debug.LogError("服装情况不对。");
                        continue;
                    }
                    if (equipID == string.Empty)
                    {
                        Debug.LogError("保存服装信息。");
                        continue;
                    }
                }

                if (reason== (int)PresentData.REASON.REASON_ELSE) //自由入力
                {
                    text = PlayerPrefs.GetString("Present[" + i + "]:reasonElse", string.Empty);

                    if( text == string.Empty )
                    {
                        Debug.LogError("未保存理由");
                        continue;
                    }
                }
                if (pNum == 0)
                {
                    continue;
                }

                if (presentDate == null)
                {
                    continue;
                }

                PresentData presentData = new PresentData();
                presentData.category = (PresentData.CATEGORY)category;
                presentData.reason = (PresentData.REASON)reason;
                presentData.elseReasonText = text;
                presentData.equipDictionaryKey = equipID;
                presentData.nekoid = (NekoData.NekoId)nekoid;
                presentData.presentNum = pNum;
                DateTime dt;
                // If parsing fails, TryParse leaves dt as DateTime.MinValue; the text format
                // follows the current culture both here and in ToString when saving.
                DateTime.TryParse(presentDate, out dt);
                presentData.presentDate = dt;
                present.Add(presentData);
            }

            isSetUp = true;
        }
    }


    public void DestroyPresent(int num)
    {
        // num is the row index from PresentObject; removal shifts later entries down by one, which
        // is why the box is rebuilt afterwards.
        present.RemoveAt(num);
        if (present.Count == 0)
        {
            hasPresent = false;
        }
        SavePresent();
    }


    public void AddPresent(PresentData src)
    {
        if (!src.CheckIsCollectData())
        {
            return;
        }

        //最大99件。超える場合は最も古いものを削除し、最新を先頭に追加する
        if ((present.Count + 1) > _hasPresentMax)
        {
            // With 99 held, 99 + 1 > 99, so the last entry at index 98 is removed and the new one
            // is inserted at 0, leaving 99.
            present.RemoveAt(_hasPresentMax - 1);
        }

        present.Insert(0, src);

        if (!hasPresent)
        {
            hasPresent = true;
        }
        SavePresent();
    }

    /// <summary>
    /// Rewrites slots from 0 in list order and stores the written count last; slots above that
    /// count may keep old data but are never read, since loading stops at the count.
    /// </summary>
    public void SavePresent()
    {
        if (!isSetUp) { return; }

        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            // チュートリアル終了前はセーブ処理しない
            return;
        }

        int num = 0;

        foreach (PresentData presentData in present)
        {
            SaveManager.Instance.SetInt("Present[" + num + "]:category", (int)presentData.category);

            if (presentData.category == PresentData.CATEGORY.PRESENT_NEKO)
            {
                SaveManager.Instance.SetInt("Present[" + num + "]:nekoId", (int)presentData.nekoid);
            }

            if (presentData.category == PresentData.CATEGORY.PRESENT_EQUIPMENT)
            {
                if (EquipmentDataManager.Instance.IsContainEquipKey(presentData.equipDictionaryKey))
                {
                    PlayerPrefs.SetString("Present[" + num + "]:equipmentID", presentData.equipDictionaryKey);
                }
                else
                {
                    // An equipment entry with an unknown key is skipped without advancing num, so
                    // the next entry reuses its slot and overwrites the category already written
                    // there.
                    continue;
                }
            }

            if (presentData.reason == PresentData.REASON.REASON_ELSE)
            {
                // A free-text entry with empty text writes no reason key, so on load that slot
                // yields whatever reason it last held, or REASON_ELSE by default.
                if (presentData.elseReasonText != string.Empty)
                {
                    SaveManager.Instance.SetInt("Present[" + num + "]:reason", (int)presentData.reason);
                    PlayerPrefs.SetString("Present[" + num + "]:reasonElse", presentData.elseReasonText);
                }
            }
            else
            {
                SaveManager.Instance.SetInt("Present[" + num + "]:reason", (int)presentData.reason);
            }
            
            SaveManager.Instance.SetInt("Present[" + num + "]:presentNum", presentData.presentNum);

            string presentDate = presentData.presentDate.ToString();
            PlayerPrefs.SetString("Present[" + num + "]:presentDate", presentDate);

            num++;
        }

        SaveManager.Instance.SetInt (hasPresentCheckKey,  num);
        SaveManager.Instance.Save();

    }

    /// <summary>
    /// Returns the live list, not a copy; null until the load coroutine has finished.
    /// </summary>
    public List<PresentData> GetPresentList()
    {
        if (present != null)
        {
            return present;
        }

        Debug.Log("礼物未被生成");
        return null;
    }

    //pauseが入ったらセーブする
    void OnApplicationPause(bool pauseStatus)
    {
        // Saves each time the app is paused, not when it resumes.
        if (pauseStatus)
        {
            SavePresent();
        }
    }

    //アプリケーションが落ちる時とかに保存したい
    void OnApplicationQuit()
    {
        SavePresent();
    }
}
