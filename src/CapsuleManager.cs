/*
 * Runs the capsule-toy draw. It shows prices and enables the buy buttons for capsule kinds that
 * still have a table not at its limit. On a purchase it charges fish or the purchasable currency,
 * then picks an item by a weighted draw over a saved per-player table of remaining counts. It
 * records the result and loads the CapsuleOpen scene. The object survives scene loads so
 * CapsuleOpenSceneManager can read equipment, isLevelup and isRareCapsuleToy after the load, and
 * that scene destroys it. CapsuleSelect leaves personalTable and selectTableNumber set for
 * ProductEquipment, which then decrements and saves that table entry.
 */
using UnityEngine;
using Capsule;
using UnityEngine.UI;


public class CapsuleManager : MonoBehaviour
{
	/// <summary>
	/// capsuleData and CapsuleToyPrice are indexed by the CAPSULE_RARITY value cast to int, so
	/// their element order must match that enum.
	/// </summary>
	[SerializeField]
	private CapsuleData[] capsuleData;

	private EquipmentData equipmentData;

	[SerializeField, Space(5)]
	private int[] CapsuleToyPrice;

    [SerializeField,Space(5)]
    private Text[] normalCapsuleToyText;

	[SerializeField]
	private Text[] rareCapsuleToyText;

	public GameObject fishEmptyPlatePrefab;

	public GameObject donyatubouEmptyPanelPrefab;

	public EquipmentData equipment;

	public bool isLevelup;

	public bool isRareCapsuleToy;
    
    [SerializeField,Space(15)]
    private GameObject tutorialCapsuleStartPrefab;

    [SerializeField]
    private GameObject tutorialCapsuleEndPrefab;

    [SerializeField]
    private GameObject NormalButton;

    [SerializeField]
    private GameObject RareButton;

    [SerializeField]
    private GameObject capsuleBanner;

    PanelManager panelManager;
    //お知らせcontroller

    EventManager eventManager;

    [SerializeField]
    private GameObject normalGatyaPanel;

    [SerializeField]
    private GameObject rareGatyaPanel;

    [SerializeField]
    private GameObject fullGatyaPanel;

    /// <summary>
    /// Remaining draw counts per rarity table for the capsule drawn last. CapsuleSelect fills it,
    /// and IsAllGetHiRariryTable and UpdatePersonalCapsuleTable read it.
    /// </summary>
    int[] personalTable;

    /// <summary>
    /// Index of the table picked by the latest CapsuleSelect, restored to its value before any
    /// step-down; ProductEquipment decrements this entry.
    /// </summary>
    int selectTableNumber;

    /// <summary>
    /// The rarity name is appended to this prefix, so each capsule kind keeps its own saved entry.
    /// </summary>
    private const string PREV_CAPSULE_KEY = "prevCapsuleRabel";

    private bool isFullNormalCapsule=false;

    private bool isFullRareCapsule=false;

    private string prevCapsuleRabel = string.Empty;


    public int normalCapsuleToyPrice
    {
        get
        {
            return CapsuleToyPrice[(int)Capsule.CAPSULE_RARITY.NOMAL];
        }
    }

    public int rareCapsuleToyPrice
    {
        get
        {
            return CapsuleToyPrice[(int)Capsule.CAPSULE_RARITY.RARE];
        }
    }

    void Awake()
    {
        panelManager = FindObjectOfType<PanelManager>();
        eventManager = FindObjectOfType<EventManager>();
        // Both text arrays are walked with the normal array's length, so the rare array must be at
        // least that long.
        for (int i = 0; i < normalCapsuleToyText.Length; i++)
        {
            normalCapsuleToyText[i].text = string.Empty + CapsuleToyPrice[(int)Capsule.CAPSULE_RARITY.NOMAL];
            rareCapsuleToyText[i].text = string.Empty + CapsuleToyPrice[(int)Capsule.CAPSULE_RARITY.RARE];

        }

        // Kept across scene loads so the CapsuleOpen scene can still read the drawn equipment and
        // flags.
        DontDestroyOnLoad(gameObject);
        // Runs after the lookups above because it opens panels through panelManager.
        CheckTutoral();
    }
     void Start()
    {
        eventManager.ExecuteEventCapsuleContent(capsuleBanner);
        CapsuleData normalCapsule = eventManager.GetEventCapsuleData(CAPSULE_RARITY.NOMAL);
        CapsuleData rareCapsule = eventManager.GetEventCapsuleData(CAPSULE_RARITY.RARE);
        // Event data replaces the serialized entry only when the event manager returns one;
        // otherwise the inspector data stays in use.
        if (normalCapsule!=null)
        {
            capsuleData[(int)CAPSULE_RARITY.NOMAL] = normalCapsule;

        }

        {
            if (rareCapsule!=null)
            {
                capsuleData[(int)CAPSULE_RARITY.RARE] = rareCapsule;

            }
        }

        //NomalCapsuleの引けるかCheck
        {
            // These checks run after the event swap so they judge the data actually in use. They
            // only ever make a button interactable. A kind whose tables are all full leaves its
            // button untouched and sets the flag that makes its details panel show fullGatyaPanel.
            CheckCanPlayNormalCapsule();
        }

        {
            CheckCanPlayRareCapsule();
        }
    }

    /// <summary>
    /// Walks the tables in order and stops at the first one that is not full. isFullNormalCapsule
    /// is set only when every table is full.
    /// </summary>
    void CheckCanPlayNormalCapsule()
    {
        CapsuleData normalCapsuleData = capsuleData[(int)CAPSULE_RARITY.NOMAL];
        for (int i = 0; i < normalCapsuleData.rareProbability.Length; i++)
        {
            CapsuleDataTable capsuleDataTable = normalCapsuleData.GetCapsuleDataTable(i);
            if (capsuleDataTable.isFullRarityTable() == false)
            {
                Debug.Log("NormalCapsule is not Max");
                NormalButton.GetComponent<Button>().interactable = true;
                return;
            }
        }
        Debug.Log("NormalCapsule is All Max");
        isFullNormalCapsule = true;
    }

    void CheckCanPlayRareCapsule()
    {
        CapsuleData rareCapsuleData = capsuleData[(int)CAPSULE_RARITY.RARE];
        for (int i = 0; i < rareCapsuleData.rareProbability.Length; i++)
        {
            CapsuleDataTable capsuleDataTable = rareCapsuleData.GetCapsuleDataTable(i);
            if (capsuleDataTable.isFullRarityTable() == false)
            {
                Debug.Log("RareCapsule is not Max");
                RareButton.GetComponent<Button>().interactable = true;
                return;
            }
        }
        Debug.Log("RareCapsule is All Max");
        isFullRareCapsule = true;
    }

    /// <summary>
    /// 現在の個人テーブルを作成します。
    /// これは各抽選表の残量を記録します。残量がなくなった抽選表は選ばれる可能性がゼロになります。
    /// </summary>
    /// <param name="dat"></param>
    /// <returns></returns>
    int[] CreatePersonalCapsuleTable(CapsuleData dat)
    {
        // Each entry comes from save, defaulting to the table's configured count cast to int when
        // no value exists, and is clamped to zero or more. For example, a saved -1 becomes 0, and
        // a missing key with a configured count of 30 gives 30.
        int[] personalTable = new int[dat.rareProbability.Length];
        for (int i = 0; i < personalTable.Length; i++)
        {
            personalTable[i] = SaveManager.Instance.GetInt(dat.GetpersonalTableKey(i), (int)dat.GetProbablyValue(i));
            personalTable[i] = Mathf.Max(personalTable[i], 0);
            Debug.Log("レアリティ配列" + i + "には" + personalTable[i] + "个 放在其中");
        }

        return personalTable;
    }

    /// <summary>
    /// Pre-decrements the in-memory entry, writes the new value under the same key and flushes the
    /// save. A count of 0 drops to -1, which CreatePersonalCapsuleTable later clamps back to 0.
    /// </summary>
    void UpdatePersonalCapsuleTable(CapsuleData dat, int[] personalTable, int index)
    {
        //キーの残量を減らす
        SaveManager.Instance.SetInt(dat.GetpersonalTableKey(index), --personalTable[index]);
        //残量を表示
        Debug.Log("レアリティ配列" + index + "に" + personalTable[index] + "个 即将放入");
        //保存
        SaveManager.Instance.Save();
    }

    /// <summary>
    /// 個人テーブルを初期化します。
    /// </summary>
    /// <param name="dat"></param>
    /// <returns></returns>
    int[] InitializePersonalCapsuleTable(CapsuleData dat)
    {
        Debug.Log("初始化个人卡池");
        // Builds counts from the configuration only; nothing is written to save here.
        int[] personalTable = new int[dat.rareProbability.Length];
        for (int i = 0; i < personalTable.Length; i++)
        {
            personalTable[i] = (int)dat.GetProbablyValue(i);
            Debug.Log("レアリティ配列" + i + "には" + personalTable[i] + "个 放在其中");
        }

        return personalTable;
    }

    /// <summary>
    /// Highランクが全部取得されているか確認
    /// </summary>
    /// <returns></returns>
    bool IsAllGetHiRariryTable(CapsuleData dat)
    {
        // With no reset indices configured the reset never triggers. Indices past the table length
        // are skipped, and any listed table with a non-zero count blocks the reset.
        if (dat.resetFlagIndex.Length == 0) return false;
        for (int i = 0; i < dat.resetFlagIndex.Length; i++)
        {
            if (personalTable.Length <= dat.resetFlagIndex[i]) continue;
            if (personalTable[dat.resetFlagIndex[i]] != 0) return false;
        }

        return true;
    }

    public EquipmentData CapsuleSelect(CAPSULE_RARITY rarity)
    {
        CAPSULE_RARITY checkRarity = rarity;

        CapsuleData dat;
        float val = 0;
        //ガチャ母数
        int lottery_all = 0;

        int count = 0;

        dat = capsuleData[(int)rarity];

        prevCapsuleRabel = SaveManager.Instance.GetString(PREV_CAPSULE_KEY + rarity, "nothing");

        personalTable = CreatePersonalCapsuleTable(dat);


        for (int i = 0; i < personalTable.Length; i++)
        {
            //全部最大の表の残量は数えない (それしか残っていないと引き直しが終わらない)
            if (!dat.GetCapsuleDataTable(i).isFullRarityTable()) lottery_all += personalTable[i];
        }


        //残量がない、又はHighランク全部取得してた場合
        if (lottery_all <= 0 || IsAllGetHiRariryTable(dat))
        {
            // Refills when nothing countable remains or every high table is used up. For example,
            // counts {0,0,5} with table 2 full give a total of 0 and trigger the refill.
            personalTable = InitializePersonalCapsuleTable(dat);
        }

        // The total is recounted over all tables, full ones included, so the draw range covers
        // every entry walked below.
        lottery_all = 0;
        for (int i = 0; i < personalTable.Length; i++)
        {
            lottery_all += personalTable[i];
        }


        Debug.Log("个人卡池个数:" + lottery_all);


        //ガチャ数値
        int random = Random.Range(0, lottery_all);
        Debug.Log(random + "号 出现了");
        // Cumulative walk over the counts. With counts {5,3,2} and a total of 10, a random value
        // of 6 passes 5 and stops at 8, which selects table 1. Tables with a count of 0 add
        // nothing and cannot be picked.
        for (int i = 0; i < dat.rareProbability.Length; i++)
        {
            val += personalTable[i];
            if (random < val)
            {
                Debug.Log(val + "％内");
                selectTableNumber = i;
                break;
            }
        }

        // The drawn index is kept and restored at the end, so UpdatePersonalCapsuleTable
        // decrements the drawn table even when the item comes from a lower one.
        int preNumber = selectTableNumber;
        //一番希少度が高い場合
        if (selectTableNumber == dat.rareProbability.Length - 1)
        {

            // Only the last, highest table steps down: the index moves down one at a time while
            // the table at that index is full.
            bool roop = true;
            while (roop)
            {
                roop = dat.GetCapsuleDataTable(selectTableNumber).isFullRarityTable();
                if (roop == true)
                {
                    Debug.Log("最高稀有度到达上限，将降低稀有度");
                    selectTableNumber--;
                }
            }

        }

        //最終判定でガチャを確定させる
        EquipmentData e = EquipmentDataManager.Instance.GetEquipmentData(dat.GetCapsule(selectTableNumber));


        if (e.Count > 0)
        {
            Debug.Log("重复了，因此再抽一次");

            e = EquipmentDataManager.Instance.GetEquipmentData(dat.GetCapsule(selectTableNumber));

        }


        selectTableNumber = preNumber;



        return e;
    }


    /// <summary>
    /// Returns the first capsule entry of the given kind, with no draw, payment or save.
    /// </summary>
    public EquipmentData GetTutorialCapsule(CAPSULE_RARITY rarity)
    {
        CAPSULE_RARITY checkRarity = rarity;

        CapsuleData dat;
        dat = capsuleData[(int)rarity];
        EquipmentData e = EquipmentDataManager.Instance.GetEquipmentData(dat.GetCapsule(0));
        return e;
    }

    void CheckTutoral()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.CAPSULE_TOY_START)
        {
            panelManager.MakeNoticePanel(tutorialCapsuleStartPrefab);
        }
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.CAPSULE_TOY_END)
        {

            panelManager.MakeNoticePanel(tutorialCapsuleEndPrefab);
        }
    }

    /// <summary>
    /// CapsuleButton からボタンクリックに応じて種類と個数が指定される
    /// </summary>
    /// <param name="button">CapsuleButtonのキャッシュ</param>
    public void ProductEquipment(CapsuleToyButton button)
    {
        //カプセルトイの希少性
        CAPSULE_RARITY rarity = button.rarity;
        // The price comes from CapsuleToyPrice at the button's rarity index.
        int cost = CapsuleToyPrice[(int)rarity];

        //値段が足りているか |　値段を減らす
        bool ok = CheckCurrency(rarity, cost);
        // On a shortfall CheckCurrency has already shown the empty notice, so this returns before
        // any charge.
        if (!ok) return;
        PaymentCurrency(rarity, cost);

        //カプセルトイを抽出
        EquipmentData e = CapsuleSelect(rarity);
        Debug.Log("LoadKey:" + "Neko[" + (int)e.Id + "]" + e.LocalKey);
        // The owned count is stored under a key built from the item's id and local key, and the
        // same key is written back below.
        int nowCount = SaveManager.Instance.GetInt("Neko[" + (int)e.Id + "]" + e.LocalKey, 0);
        int MaxLevel = EquipmentDataManager.Instance.GetEquipmentMaxLevel(e);

        // Items already at their max level are redrawn until one below max comes up. Each redraw
        // rebuilds personalTable and selectTableNumber, while the payment above was taken once.
        while (MaxLevel <= nowCount)
        {
            Debug.Log("重新抽取");
            e = CapsuleSelect(rarity);
            Debug.Log("LoadKey:" + "Neko[" + (int)e.Id + "]" + e.LocalKey);
            nowCount = SaveManager.Instance.GetInt("Neko[" + (int)e.Id + "]" + e.LocalKey, 0);
            MaxLevel = EquipmentDataManager.Instance.GetEquipmentMaxLevel(e);

        }


        //カプセルトイを獲得したことを記録
        nowCount += 1;
        // Count becomes the new owned total. Any value other than 1 means the item was already
        // owned, so the open scene shows the level-up effect.
        e.Count = nowCount;
        if (e.Count != 1)
        {
            isLevelup = true;
        }

        SaveManager.Instance.SetInt("Neko[" + (int)e.Id + "]" + e.LocalKey, nowCount);
        // Decrements only the table behind the final accepted draw, because personalTable and
        // selectTableNumber hold the last CapsuleSelect's state.
        UpdatePersonalCapsuleTable(capsuleData[(int)rarity], personalTable, selectTableNumber);
        equipment = e;
        if (rarity == CAPSULE_RARITY.RARE)
        {
            isRareCapsuleToy = true;
        }


        // Forces a full collection before loading the open scene, logging the heap size before and
        // after.
        Debug.LogFormat("before first GC {0,0:N0}", System.GC.GetTotalMemory(false));
        System.GC.Collect();
        long mem = System.GC.GetTotalMemory(false);
        Debug.LogFormat("first memory {0,0:N0}", mem);
        GameManager.instance.LoadScene("CapsuleOpen", 0.5f);

    }



    //お支払
    bool CheckCurrency(CAPSULE_RARITY rarity, int cost)
    {
        bool ok = true;

        // Only NOMAL and RARE are checked, so any other rarity passes with ok still true. A
        // shortfall closes the open panel and shows the matching empty-currency notice.
        switch (rarity)
        {
            case CAPSULE_RARITY.NOMAL:

                if (!FishManager.Instance.isFishEnough(cost))
                {
                    panelManager.destroyPanel();
                    panelManager.MakeNoticePanel(fishEmptyPlatePrefab);
                    ok = false;
                }
                break;

            case CAPSULE_RARITY.RARE:
                if (!PurchasableCurrencyManager.instance.IsDonyatubouEnough(cost))
                {
                    panelManager.destroyPanel();
                    panelManager.MakeNoticePanel(donyatubouEmptyPanelPrefab);
                    ok = false;
                }
                break;
        }
        return ok;
    }

    public void PaymentCurrency(CAPSULE_RARITY rarity, int cost)
    {
        switch (rarity)
        {
            // TUTORIAL is charged in fish, the same as NOMAL.
            case CAPSULE_RARITY.TUTORIAL:
            case CAPSULE_RARITY.NOMAL:
                // The cost is passed negated, so AddFish subtracts it.
                FishManager.Instance.AddFish(-cost);
                break;

            case CAPSULE_RARITY.RARE:
                PurchasableCurrencyManager.instance.AddCurrency(-cost);
                break;

        }
    }

    /// <summary>
    /// NomalGatyaの詳細Panel
    /// </summary>
    public void OpenNormalGatyaPanel()
    {
        var panel = FindObjectOfType<PanelManager>();
        GameObject gatyaPanel = null;
        // A kind whose tables were all full at Start shows the shared fullGatyaPanel instead of
        // its own details panel.
        if (isFullNormalCapsule)
        {
            gatyaPanel = fullGatyaPanel;
        }
        else
        {
            gatyaPanel = normalGatyaPanel;
        }

        panelManager.MakeNoticePanel(gatyaPanel);
    }

    /// <summary>
    /// RareGatyaの詳細Panel
    /// </summary>
    public void OpenRareGatyaPanel()
    {
        var panel = FindObjectOfType<PanelManager>();

        GameObject gatyaPanel = null;

        if (isFullRareCapsule)
        {
            gatyaPanel = fullGatyaPanel;
        }
        else
        {
            gatyaPanel = rareGatyaPanel;
        }

        panelManager.MakeNoticePanel(gatyaPanel);
    }
 
}
