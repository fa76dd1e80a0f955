/*
 * Hands out configured presents once for the life of this object. It waits until the tutorial has
 * ended and the currency manager is ready. Then it checks each PresentData from the scene's
 * PresentDataTable and from the change-model tables: category, a saved received-marker, platform,
 * user ID and date. Presents from the scene table are dated today and added to PresentStock for
 * the player to claim later, while change-model presents are applied at once through a
 * PresentObject. In both cases the present's name is written to SaveManager with value 1, which
 * later marks it as already received, and the object then destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ItemPresenter : MonoBehaviour {

    /// <summary>
    /// Assigned in Start by the first ItemPresenter to start; later copies destroy themselves
    /// without touching it.
    /// </summary>
    public static ItemPresenter Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    PresentDataTable presentDataTable;
    /// <summary>
    /// Filled in the Inspector; null slots are skipped in both Start and Update, and only entries
    /// whose presentNum is at least 1 are sent from these tables.
    /// </summary>
    public ChangeModelPresentDataTable[] changeModelPresentDataTable;

    /// <summary>
    /// Reused for every change-model present: directlyPresent swaps in its dat and calls
    /// ReflectPresent, so the reward is applied without creating a stock entry.
    /// </summary>
    private PresentObject presentObject = new PresentObject();
    
    // staticなメンバの宣言
    private static ItemPresenter instance = null;

    void Start()
    {
        //シーン移動や読み込みで破壊されないようにする
        if (instance == null)
        {
            instance = this;

            // シーン遷移で消えないようにする
            DontDestroyOnLoad(gameObject);

            // 一覧の取得
            presentDataTable = FindObjectOfType<PresentDataTable>();

            // Each non-null change-model table gets SetPresent called here, before the first
            // Update reads its presentCount.
            for (int index = 0; index < changeModelPresentDataTable.Length; index++)
            {
                if (changeModelPresentDataTable[index] == null)
                {
                    continue;
                }

                changeModelPresentDataTable[index].SetPresent();
            }

            //忘れる
            if (presentDataTable == null && changeModelPresentDataTable == null)
            {
                Debug.Log("没有礼物");
                Destroy(gameObject);
            }

            
        }
        else
        {
            // A second ItemPresenter, for example one placed in a scene loaded later, is removed
            // so only the first instance sends presents.
            Destroy(gameObject);
        }


    }

    /// <summary>
    /// Returns early every frame until both gates pass, then does the whole send in a single frame
    /// and destroys itself, so each present is checked once per lifetime of this object.
    /// </summary>
    void Update()
    {
        //チュートリアル終了後でなければ不可
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            return;
        }



        //アイテムが準備できていなければ不可
        if (IsOKToPresent() == false)
        {
            Debug.Log("礼物未准备好");
            return;
        }

        // これまでに送っていないアイテムを
        // 一覧から探し出して送る (シーンに一覧が無ければ機種変更の表だけ)
        if (presentDataTable != null && presentDataTable.presentCount > 0)
        {
            // Every entry goes through Present, which runs its own checks; two entries sharing a
            // presentName act as one, because the first one sent writes the marker that the second
            // then finds.
            foreach (PresentData presentData in presentDataTable.presentDataTable)
            {
                Present(presentData);
            }
        }



        // Unlike the scene-table loop above, change-model entries with presentNum below 1 are
        // skipped before any check and get no received-marker.
        for (int index = 0; index < changeModelPresentDataTable.Length; index++)
        {
            if (changeModelPresentDataTable[index] == null)
            {
                continue;
            }

            if (changeModelPresentDataTable[index].presentCount > 0)
            {
                foreach (PresentData presentData in changeModelPresentDataTable[index].changeModelPresentDataTable)
                {
                    //送らなくても良い礼物
                    if (presentData.presentNum < 1)
                    {
                        continue;
                    }
                    directlyPresent(presentData);
                }
            }

        }



        // データを送り終わったら
        // 即刻自壊する
        Destroy(gameObject);
    }

    /// <summary>
    /// Same checks and bookkeeping as Present, but the reward goes straight to the game managers
    /// through presentObject.ReflectPresent instead of into PresentStock.
    /// </summary>
    private void directlyPresent(PresentData presentData)
    {
        if (!IsResceivable(presentData))
        {
            return;
        }

        switch (presentData.category)
        {
            case PresentData.CATEGORY.PRESENT_DONYATSU:
                Debug.Log("甜喵棒" + presentData.presentNum + "个 送出");
                break;
            case PresentData.CATEGORY.PRESENT_NEKO:
                // A cat present goes out only if IsReleaseNeko returns true for its nekoid;
                // otherwise it returns without writing the received-marker, so it is checked again
                // the next time an ItemPresenter runs.
                if (!NekoDataManager.Instance.IsReleaseNeko(presentData.nekoid))
                {
                    return;
                }
                break;
        }

        presentData.presentDate = System.DateTime.Today;

        presentObject.dat = presentData;
        presentObject.ReflectPresent();


        //残ったプレゼントの保存処理
        SaveManager.Instance.SetInt(presentData.presentName, 1);



        // The marker written above uses the present's name as key and 1 as value; PlayerPrefs.Save
        // then writes pending PlayerPrefs to disk at once.
        PlayerPrefs.Save();
    }


    /// <summary>
    /// True only when PurchasableCurrencyManager exists and its currencyCount is not negative;
    /// Update sends nothing until this holds.
    /// </summary>
    private bool IsOKToPresent()
    {

        if (PurchasableCurrencyManager.instance == null)
        {
            return false;
        }
        if (PurchasableCurrencyManager.instance.currencyCount < 0)
        {
            return false;
        }
        return true;
    }

    // アイテムを発見したら
    // プレゼントリストに追加
    public void Present(PresentData presentData)
    {
        //送らなくても良い礼物
        if (!IsResceivable(presentData))
        {
            return;
        }

        switch (presentData.category)
        {
            case PresentData.CATEGORY.PRESENT_DONYATSU:
                Debug.Log("甜喵棒" + presentData.presentNum + "个 送出");
                break;
            case PresentData.CATEGORY.PRESENT_NEKO:
                // Same cat rule as in directlyPresent: an unreleased cat is left for a later run.
                if (!NekoDataManager.Instance.IsReleaseNeko(presentData.nekoid))
                {
                    return;
                }
                break;
        }

        // Stamped at send time; PresentStock saves it and GetPresentDateText shows it in the
        // present box.
        presentData.presentDate = System.DateTime.Today;


        // AddPresent can still refuse the data when an equipment key is unknown to
        // EquipmentDataManager, but the received-marker below is written either way.
        PresentStock.instance.AddPresent(presentData);


        //残ったプレゼントの保存処理
        SaveManager.Instance.SetInt(presentData.presentName, 1);



        PlayerPrefs.Save();
    }

    /// <summary>
    /// Checks run in this order and stop at the first failure: category set, not yet received,
    /// platform, user ID, then date; an already received present never reaches the platform, ID or
    /// date logs.
    /// </summary>
    private bool IsResceivable(PresentData presentData)
    {
        if (presentData.category == PresentData.CATEGORY.PRESENT_NO_CATEGORY)
        {
            return false;
        }


        //一度收取
        if (IsPresentReceived(presentData))
        {
            return false;
        }


        //平台是否匹配。同时或者iPhone。
        if (!IsPlatformMatch(presentData))
        {
            return false;
        }

        if (!IsUserIDMatch(presentData))
        {
            return false;
        }

        //礼物要求的日期检查
        if (!IsInTimeForPresent(presentData))
        {
            return false;
        }



        return true;
    }



    /// <summary>
    /// Looks up the present's name in SaveManager with -1 as the not-found default; any stored
    /// value, not only 1, counts as received.
    /// </summary>
    private bool IsPresentReceived(PresentData presentData)
    {
        if (SaveManager.Instance.GetInt(presentData.presentName, -1) != -1)
        {
            Debug.Log("已经" + presentData.presentName + "已经收取");
            return true;
        }
        return false;
    }

    //比较你指定的ID和你的ID。如果在某些情况下是0 -> GameManager的用户ID。
    private bool IsUserIDMatch(PresentData presentData)
    {
        // An empty ID list lets every user qualify; otherwise GameManager.instance.userID must
        // equal one listed entry, e.g. list {5, 9} with userID 9 matches on the second element.
        if (presentData.presentUserIDList.Length == 0)
        {
            return true;
        }

        foreach (uint elementUserID in presentData.presentUserIDList)
        {
            if (GameManager.instance.userID == elementUserID)
            {
                Debug.Log("IDが一致しました");
                return true;
            }
        }

        Debug.Log("IDが一致しませんでした");
        return false;
    }

    /// <summary>
    /// NO_LIMIT passes without reading the limit fields. For the other two conditions the reference
    /// date is GameManager's first or latest start-up date, and the result is whatever
    /// Utility.CompareDate returns for it against the limit date.
    /// </summary>
    private bool IsInTimeForPresent(PresentData presentData)
    {
        System.DateTime now = new System.DateTime();

        switch (presentData.condition)
        {
            case PresentData.PRESENTCONDITION.FIRST_APPLICATION_START_UP_TIME:
                now = GameManager.instance.firstStartUpDate;
                Debug.Log("初次启动日" + now.Year + "年" + now.Month + "月" + now.Day + "日");
                break;

            case PresentData.PRESENTCONDITION.LATEST_APPLICATION_START_UP_TIME:
                now = GameManager.instance.latestStartUpDate;
                Debug.Log("本次启动日" + now.Year + "年" + now.Month + "月" + now.Day + "日");
                break;

            case PresentData.PRESENTCONDITION.NO_LIMIT:
                return true;
        }

        Debug.Log("期限日为" + presentData.limitYear + "年" + presentData.limitMonth + "月" + presentData.limitDay + "日");

        //おかしな値を拾ってしまったら、プレゼント不可にする
        if (presentData.limitYear <= 0 || presentData.limitMonth <= 0 || presentData.limitDay <= 0)
        {
            Debug.Log("数据不正确");
            return false;
        }

        // Reached only when year, month and day are all above zero; an unfilled limit, whose int
        // fields stay 0, is refused just above.
        System.DateTime limitDateTime = new System.DateTime(presentData.limitYear, presentData.limitMonth, presentData.limitDay);
        Debug.Log(limitDateTime);

        //日付比較
        if (Utility.CompareDate(now, limitDateTime))
        {
            Debug.Log("期限内");
            return true;
        }

        string logString = "期限已过";
        Debug.Log(logString);
        return false;
    }




    /// <summary>
    /// Android and iPhone targets compare against Application.platform, so in the Unity Editor,
    /// whose platform value is neither, only PLATFORM_ALL presents match. NO_PLATFORM, the field's
    /// default, leaves isCollect false.
    /// </summary>
    private bool IsPlatformMatch(PresentData presentData)
    {
        bool isCollect = false;
        string logText = string.Empty;

        //どのプラットフォームが対象かによって判定が変わる
        switch (presentData.platform)
        {
            //Android対象か
            case PresentData.TARGETPLATFORM.PLATFORM_ANDROID:
                isCollect = (Application.platform == RuntimePlatform.Android);
                logText = "这个礼物只针对Android用户: ";
                logText += (isCollect) ? "对象平台" : "该平台不在范围内";
                break;

            //iOS対象か
            case PresentData.TARGETPLATFORM.PLATFORM_IPHONE:
                isCollect = (Application.platform == RuntimePlatform.IPhonePlayer);
                logText = "这个礼物只针对iPhone用户 : ";
                logText += (isCollect) ? "对象平台" : "该平台不在范围内";
                break;

            case PresentData.TARGETPLATFORM.PLATFORM_ALL:
                isCollect = true;
                logText = "这个礼物针对全平台用户";
                break;

            case PresentData.TARGETPLATFORM.NO_PLATFORM:
                logText = "请设定平台对象。";
                break;
        }


        Debug.Log(logText);
        return isCollect;
    }
}
