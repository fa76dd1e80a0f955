/*
 * Stores each owned cat in PlayerPrefs under a key name followed by its slot number, for example
 * utinekoColor0 or utinekoName0. The total is kept through SaveManager, and the saved cats are
 * mirrored in an in-memory list indexed by slot. SetUp reloads every slot into the list.
 * SaveUtinekoData picks a slot from the active scene and GameManager or PlayerDataManager state,
 * writes it, reloads it and then updates the count. DeleteUtinekoData removes only the last slot.
 * The ownership cap and the coin cost are inspector values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UtinekoManager : MonoBehaviour
{
    #region KEY
    /// <summary>
    /// Each key name gets the slot number appended, so "utinekoName" with slot 2 becomes
    /// "utinekoName2".
    /// </summary>
    private const string GET_UTINEKO_COUNT_KEY = "utinekoCount";
    private const string UTINEKO_NAME_KEY = "utinekoName";
    private const string UTINEKO_SE_NAME_KEY = "utinekoSe";
    private const string UTINEKO_COLOR_KEY = "utinekoColor";
    private const string UTINEKO_PATTERN_KEY = "utinekoPattern";
    private const string UTINEKO_MOUTH_KEY = "utinekoMouth";
    private const string UTINEKO_EYE_KEY = "utinekoEye";

    public static string UTINEKO_COUNT_KEY
    {
        get { return GET_UTINEKO_COUNT_KEY; }
    }
    public static string NAME_KEY
    {
        get { return UTINEKO_NAME_KEY; }
    }
    public static string SE_NAME_KEY
    {
        get { return UTINEKO_SE_NAME_KEY; }
    }
    public static string COLOR_KEY
    {
        get { return UTINEKO_COLOR_KEY; }
    }
    public static string PATTERN_KEY
    {
        get { return UTINEKO_PATTERN_KEY; }
    }
    public static string MOUTH_KEY
    {
        get { return UTINEKO_MOUTH_KEY; }
    }
    public static string EYE_KEY
    {
        get { return UTINEKO_EYE_KEY; }
    }
    #endregion

    /// <summary>
    /// Changed only by SetUp, AddUtinekoCount and DeleteUtinekoData.
    /// </summary>
    public int UtinekoStockCount { get; private set; }                  //持ち猫の数

    private static UtinekoManager instance = null;                      //シングルトンにしておく
    public static UtinekoManager Instance
    {
        get
        {
            return instance;                                            //UtinekoManageが使えない時は null を返す
        }
    }

    /// <summary>
    /// The list position is meant to equal the slot number, since LoadUtinekoPartsData inserts at
    /// the slot index.
    /// </summary>
    private List<UtinekoData> hasUtinekoData = new List<UtinekoData>();       //持ち猫のデータ

    private string sceneName;                                  //現在のシーンを知る

    [SerializeField] private int _utinekoHasMax = 3;            //家猫の所持数上限

    public int utinekoHasMax
    {
        get
        {
            return _utinekoHasMax;
        }
    }

    [SerializeField] private int _makeRequireDonyatubou = 500;  //家猫を制作するのに必要なコイン数

    public int makeRequireDonyatubou
    {
        get
        {
            return _makeRequireDonyatubou;
        }
    }

    //シングルトン作成
    void Awake()
    {
        // The first instance is kept across scene loads, and later copies destroy themselves.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);          //このゲームオブジェクトが消されないように指定
        }
        else
        {
            Destroy(gameObject);                    //既にstatic変数instanceがセットされていたらこのオブジェクトを削除する
        }
    }

    //初期化処理
    public void SetUp()
    {
        // SaveManager and UtinekoDataManager must be ready before this runs. With nothing saved,
        // the count reads 0 and no slot is loaded.
        UtinekoStockCount = SaveManager.Instance.GetInt(UTINEKO_COUNT_KEY, 0, false);
        Debug.Log("家猫" + UtinekoStockCount + "只 已经获得");

        // Slots are loaded from 0 upward, so inserting at index i appends to the list.
        for (int i = 0; i < UtinekoStockCount; ++i)
        {
            LoadUtinekoPartsData(i);
        }
    }

    //保存されている猫のデータを再取得
    void LoadUtinekoPartsData(int loadNo)
    {
        sceneName = SceneManager.GetActiveScene().name;
        List<UtinekoPartsData> utinekoPartsDataList = new List<UtinekoPartsData>();//持っている猫のパーツデータ

        // The four layers build keys such as "utinekoEye" + 1 = "utinekoEye1". A missing key reads
        // as empty, the lookup returns null, and that null is stored in the part list.
        for (int i = 0; i < (int)NUtinekoImage.IMAGE_LAYER.NEKO_PART_ALL; ++i)
        {
            string key = GetUtinekoElementKey((NUtinekoImage.IMAGE_LAYER)i) + loadNo;
            string loadPartsName = PlayerPrefs.GetString(key, string.Empty);

            UtinekoPartsData data = UtinekoDataManager.Instance.GetUtinekoSpriteData(loadPartsName);
            utinekoPartsDataList.Add(data);
        }

        string name = PlayerPrefs.GetString(NAME_KEY + loadNo, string.Empty);
        // A slot with no saved name is never added to the list.
        if (name == string.Empty)
        {
            return;
        }

        string mewSoundName = PlayerPrefs.GetString(SE_NAME_KEY + loadNo, string.Empty);

        UtinekoData drawData;
        drawData = new UtinekoData();
        drawData._name = name;
        drawData._parts = utinekoPartsDataList;
        drawData._mewSoundFile = mewSoundName;
        // In the Main scene or in image change mode, the entry already at this slot is removed
        // first, so the insert replaces it. Otherwise the insert adds a new entry at the slot.
        if (sceneName == "Main" || GameManager.instance.isImageChangeMode)
        {
            hasUtinekoData.RemoveAt(loadNo);
        }
        hasUtinekoData.Insert(loadNo, drawData);
    }

    public UtinekoData GetUtinekoData(int requireNo)
    {
        // A slot that was never loaded throws ArgumentOutOfRangeException.
        return hasUtinekoData[requireNo];
    }
    //家猫の数をいじるメソッド
    public void AddUtinekoCount(int addValue)
    {
        Debug.Log("家猫" + addValue + "增加");
        UtinekoStockCount += addValue;                          //猫の数を増やす
        // The count is clamped so it never drops below 0; for example, 0 plus -1 stays 0. The new
        // value is persisted right away.
        UtinekoStockCount = (UtinekoStockCount < 0) ? 0 : UtinekoStockCount;
        SaveManager.Instance.SetInt(UTINEKO_COUNT_KEY, UtinekoStockCount, false);
        SaveManager.Instance.Save();
    }
    //家猫の数を返すメソッド
    public int GetUtinekoCount()
    {
        return UtinekoStockCount;
    }

    //猫の単品パーツを保存
    public void SaveUtinekoElement(string key, string value)
    {
        Debug.Log("key「" + key + "」" + "「" + value + "」即将保存");
        // Each value is flushed to disk as soon as it is written.
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    //猫のパーツと名前、ボイスを保存
    public void SaveUtinekoData(string name, string[] elementList, string seName)
    {
    
        sceneName = SceneManager.GetActiveScene().name;

        //今のシーンが家猫制作画面なら現在の家猫数、メインメニューなら家猫持ちデータを参照して次の家猫
        int utinekoCount = 0;
        // On the make screen a new cat goes into the next free slot, so with 2 cats it uses slot
        // 2; in image change mode it uses GameManager.utinekoNum. In Main, the selected cat is
        // overwritten. Any other scene leaves slot 0.
        switch (sceneName)
        {
            case "UtinekoMake":
                utinekoCount = GetUtinekoCount();

                if (GameManager.instance.isImageChangeMode)
                {
                    utinekoCount = GameManager.instance.utinekoNum;
                }
                break;

            case "Main":
                utinekoCount = PlayerDataManager.Instance.selectUtinekoNo;
                break;
        }

        //順番通りに配列の値を保存し、キーの入った配列を生成し、utinekoKeyにぶち込む
        for (int i = 0; i < elementList.Length; ++i)
        {
            // Element index i is saved under the key of layer i.
            string key = GetUtinekoElementKey((NUtinekoImage.IMAGE_LAYER)i) + utinekoCount;
            SaveUtinekoElement(key, elementList[i]);
        }
        
        SaveUtinekoElement(NAME_KEY + utinekoCount, name);
        SaveUtinekoElement(SE_NAME_KEY + utinekoCount, seName);
		
        // The slot is reloaded before the count changes. For a new cat the load index
        // UtinekoStockCount equals the slot just written, and only afterwards does
        // AddUtinekoCount(1) raise the count. The edit paths re-save an unchanged count with
        // AddUtinekoCount(0).
        if (sceneName == "UtinekoMake")
        {
            if (GameManager.instance.isImageChangeMode)
            {
                LoadUtinekoPartsData(utinekoCount);
                AddUtinekoCount(0);

            }
            else
            {
                PlayerDataManager.Instance.AddEquipUtinekoKey();

                //パーツの情報を家猫リストに登録する
                LoadUtinekoPartsData(UtinekoStockCount);
                AddUtinekoCount(1);
            }
        }
        else if (sceneName == "Main")
        {
            LoadUtinekoPartsData(utinekoCount);
            AddUtinekoCount(0);
        }
    }

    //指定の猫の保存情報の削除
    public void DeleteUtinekoData()
    {
        // The last slot is always the one removed. For example, with 3 cats slot 2 is deleted.
        int num = GetUtinekoCount() - 1;

        for (int i = 0; i < (int)NUtinekoImage.IMAGE_LAYER.NEKO_PART_ALL; ++i)
        {
            string key = GetUtinekoElementKey((NUtinekoImage.IMAGE_LAYER)i) + num;
            PlayerPrefs.DeleteKey(key);
        }

        //家猫名、猫のボイスの削除
        PlayerPrefs.DeleteKey(NAME_KEY + num);
        PlayerPrefs.DeleteKey(SE_NAME_KEY + num);

        //このデータを持っている猫データリストから削除
        hasUtinekoData.RemoveAt(num);

        //家猫スタンプを消す
        PlayerDataManager.Instance.DeleteEquipUtinekoKey();

        // The user's selected cat is reset to slot 0 after a deletion.
        PlayerDataManager.Instance.SetUtinekoNo(0);                 //ユーザーデータの使用家猫番号をリセット

        UtinekoStockCount--;                                        //猫の数を減らす
        // The decremented count is persisted straight away, so SetUp on the next launch loads one
        // slot fewer.
        SaveManager.Instance.SetInt(UTINEKO_COUNT_KEY, UtinekoStockCount, false);
        SaveManager.Instance.Save();
    }

    //引数の名前のキーを作る
    private string MakeUtinekoSaveKey(string elemnt, string num)
    {
        return elemnt + num;
    }


    //引数に対応した猫パーツデータへアクセス出来るキーを返すメソッド
    public string GetUtinekoElementKey(NUtinekoImage.IMAGE_LAYER layer)
    {
        string key = string.Empty;

        // A layer outside the four listed cases gives the empty string.
        switch (layer)
        {
            case NUtinekoImage.IMAGE_LAYER.COLOR: key = UTINEKO_COLOR_KEY; break;
            case NUtinekoImage.IMAGE_LAYER.PATTERN: key = UTINEKO_PATTERN_KEY; break;
            case NUtinekoImage.IMAGE_LAYER.MOUTH: key = UTINEKO_MOUTH_KEY; break;
            case NUtinekoImage.IMAGE_LAYER.EYE: key = UTINEKO_EYE_KEY; break;
        }
        return key;
    }
    /// <summary>
    /// 持ち猫の数が所持数上限より小さいならtrue
    /// </summary>
    /// <returns></returns>
    public bool IsCanMakeSpaceUtineko()
    {
        // For example, with a cap of 3, owning 2 cats returns true and owning 3 returns false.
        if (UtinekoStockCount < _utinekoHasMax)
        {
            return true;
        }
        return false;
    }
}
