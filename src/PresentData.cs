/*
 * Holds one present's settings as a MonoBehaviour with Inspector fields: what it is, how many, for
 * which platform and users, and until when. ItemPresenter reads the targeting fields to decide
 * whether to send it. When loading saved presents, PresentStock copies category, reason, count,
 * cat, equipment key and date into new instances. The Get*Text methods build the labels
 * PresentObject shows. Category and reason values double as indexes into the label arrays below,
 * and category also indexes PresentObjectMaker's sprite array, so the enums and those arrays must
 * stay in step.
 */
using System;
using UnityEngine;

public class PresentData : MonoBehaviour {

    /// <summary>
    /// Selects which GameManager start-up date ItemPresenter compares with the limit; NO_LIMIT
    /// skips the date check.
    /// </summary>
    public enum PRESENTCONDITION
    {
        FIRST_APPLICATION_START_UP_TIME = 0,        //アプリ初回起動時から、（アプリを起動していなくても、)
        LATEST_APPLICATION_START_UP_TIME = 1,        //アプリ起動時から、（未受け取りなら、)
        NO_LIMIT = 2                                //無制限
    }

    public enum TARGETPLATFORM
    {
        PLATFORM_ANDROID = 0,       //Android用
        PLATFORM_IPHONE = 1,        //iPhone用
        PLATFORM_ALL = 2,            //全体向け
        NO_PLATFORM = 3              //defaultの初期値
    }

    /// <summary>
    /// Values 0 to 12 index categoryString and PresentObjectMaker's sprite array;
    /// PRESENT_NO_CATEGORY marks data that is never sent or loaded.
    /// </summary>
    public enum CATEGORY
    {
        PRESENT_DONYATSU = 0,               //ドンヤツ棒
        PRESENT_FISH = 1,                   //魚
        PRESENT_ITEM_FISH_UP = 2,           //魚が増える
        PRESENT_ITEM_GUARD = 3,             //防御
        PRESENT_ITEM_JUMP_POWER_UP = 4,     //ジャンプ力アップ
        PRESENT_ITEM_EXTEND_GET = 5,        //アイテム回収範囲アップ
        PRESENT_ITEM_TRIPLE_JUMP = 6,       //3段ジャンプ
        PRESENT_ITEM_GLIDE = 7,             //滑空
        PRESENT_ITEM_UNDER_DASH = 8,        //下降
        PRESENT_HEART = 9,                  //ハート（スタミナ）
        PRESENT_EQUIPMENT = 10,              //装備品
        PRESENT_NEKO = 11,                   //ネコちゃん
        PRESENT_IMAGE_TICKET = 12,           //イメージチケット
        PRESENT_NO_CATEGORY = 13,             //未検出
    }

    /// <summary>
    /// REASON_ELSE shows elseReasonText instead of a fixed label; PresentStock drops a loaded
    /// free-text entry whose text is empty.
    /// </summary>
    public enum REASON
    {
        REASON_LOGIN_BONUS = 0,            //ログインボーナス
        REASON_MOVIE_PLAY = 1,             //動画再生報酬
        REASON_FIRST_PLAY = 2,             //初回報酬
        REASON_APOLOGY = 3,                //お詫び
        REASON_DAILY_BONUS = 4,            //デイリー報酬
        REASON_ELSE = 5,                   //自由記述
    }


    //期限を決めます。これ以前もしくは以下なら送ります。
    [SerializeField]
    private int _limitYear;

    public int limitYear
    {
        get
        {
            return _limitYear;
        }
    }

    [SerializeField]
    private int _limitMonth;

    public int limitMonth
    {
        get
        {
            return _limitMonth;
        }
    }

    [SerializeField]
    private int _limitDay;

    public int limitDay
    {
        get
        {
            return _limitDay;
        }
    }

    //贈与条件
    [SerializeField]
    private PRESENTCONDITION _condition = PRESENTCONDITION.NO_LIMIT;

    public PRESENTCONDITION condition
    {
        get
        {
            return _condition;
        }
    }

    //どのプラットフォームが対象か
    [SerializeField]
    private TARGETPLATFORM _platform = TARGETPLATFORM.NO_PLATFORM;

    /// <summary>
    /// Defaults to NO_PLATFORM, which IsPlatformMatch rejects, so a platform must be chosen in the
    /// Inspector before the present can be sent.
    /// </summary>
    public TARGETPLATFORM platform
    {
        get
        {
            return _platform;
        }
    }

    //礼物的名称
    [SerializeField]
    private string _presentName = string.Empty;

    /// <summary>
    /// Also the SaveManager key for the received-marker written by ItemPresenter, so each present
    /// needs its own name.
    /// </summary>
    public string presentName
    {
        get { return _presentName; }
        set { _presentName = value; }
    }

    //要求的用户ID。如果为空 -> 会自动发送。
    [SerializeField]
    private uint[] _presentUserIDList;

    public uint[] presentUserIDList
    {
        get { return _presentUserIDList; }
        set { _presentUserIDList = value; }
    }

    //礼物的種類
    [SerializeField]
    private CATEGORY _category = CATEGORY.PRESENT_NO_CATEGORY;

    /// <summary>
    /// Defaults to PRESENT_NO_CATEGORY, which IsResceivable refuses.
    /// </summary>
    public CATEGORY category
    {
        get { return _category; }
        set { _category = value; }
    }

    //装备ID
    [SerializeField]
    private string _equipDictionaryKey = "tama101";

    /// <summary>
    /// Read only for PRESENT_EQUIPMENT; CheckIsCollectData and PresentStock check it against
    /// EquipmentDataManager's keys.
    /// </summary>
    public string equipDictionaryKey
    {
        get { return _equipDictionaryKey; }
        set { _equipDictionaryKey = value; }
    }

    //猫ID
    [SerializeField]
    private NekoData.NekoId _nekoid = NekoData.NekoId.ID_ALL;

    /// <summary>
    /// ID_ALL is the unset value; GetPresentCategoryText gives an empty label for it.
    /// </summary>
    public NekoData.NekoId nekoid
    {
        get { return _nekoid; }
        set { _nekoid = value; }
    }

    //プレゼントの理由
    [SerializeField]
    private REASON _reason = REASON.REASON_ELSE;

    public REASON reason
    {
        get { return _reason; }
        set { _reason = value; }
    }

    //完全フリーな場合、テキストで入力して投げる
    [SerializeField]
    public string _elseReasonText = string.Empty;

    public string elseReasonText
    {
        get { return _elseReasonText; }
        set { _elseReasonText = value; }
    }

    //プレゼントの数
    [SerializeField]
    private int _presentNum;

    public int presentNum
    {
        get { return _presentNum; }
        set { _presentNum = value; }
    }

    /// <summary>
    /// Not serialized: set to today when sent, saved by PresentStock as a string and parsed back on
    /// load.
    /// </summary>
    private DateTime _presentDate;

    public DateTime presentDate
    {
        get { return _presentDate; }
        set { _presentDate = value; }
    }
    
    
    /// <summary>
    /// Indexed by (int)category in GetPresentCategoryText, with 13 entries for values 0 to 12; the
    /// equipment and cat entries are not reached there, since those categories return earlier with
    /// their own names.
    /// </summary>
    private string[] categoryString =
    {
        "甜喵圈",
        "鱼",
        "提升鱼获得量！",
        "防御",
        "跳跃力提升",
        "幸运",
        "三段跳跃",
        "滑翔",
        "下降",
        "心",
        "「」",
        "「」",
        "形象券",
    };

    /// <summary>
    /// Indexed by (int)reason; the last, empty entry sits at REASON_ELSE's index, which returns
    /// elseReasonText before reaching this array.
    /// </summary>
    private string[] reasonString =
    {
        "登录奖励",
        "动画播放奖励",
        "初次奖励",
        "运营的致歉",
        "每日任务奖励",
        string.Empty
    };

    
    /// <summary>
    /// Cat presents show only the cat's name without a count, equipment shows its name and count,
    /// and everything else shows its fixed label and count, e.g. a fish present with presentNum 3
    /// gives the label at index 1 followed by "×3".
    /// </summary>
    public string GetPresentCategoryText()
    {

        if (_category == CATEGORY.PRESENT_NEKO) //ネコちゃんの場合
        {
            if (_nekoid != NekoData.NekoId.ID_ALL)
            {
                return GetNekoName();
            }
            return string.Empty;
        }
        else if (_category == CATEGORY.PRESENT_EQUIPMENT)
        {
            if (GetEquipmentName() != null)
            {
                return GetEquipmentName() + "×" + _presentNum;
            }
            return string.Empty;
        }

        return categoryString[(int)_category] + "×" + _presentNum;
    }

    public string GetEquipmentName()
    {
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(_equipDictionaryKey);
        return equipData.EquipName;
    }

    public string GetNekoName()
    {
        NekoData nekoData = NekoDataManager.Instance.GetNekoData(_nekoid);
        return nekoData.Name;
    }

    public string GetPresentReasonText()
    {
        if (reason == REASON.REASON_ELSE) //自由文記述
        {
            return elseReasonText;
        }

        return reasonString[(int)_reason];
    }

    /// <summary>
    /// Month and day are not zero-padded, so month 3 and day 5 end the text in "/3/5".
    /// </summary>
    public string GetPresentDateText()
    {

        int year = _presentDate.Year;
        int month = _presentDate.Month;
        int day = _presentDate.Day;

        string presentDateText = year + "/" + month + "/" + day;
        return presentDateText;
    }

    /// <summary>
    /// Only equipment is validated, by checking that its key exists in EquipmentDataManager; every
    /// other category returns true. PresentStock.AddPresent calls this before storing.
    /// </summary>
    public bool CheckIsCollectData()
    {
        if(category == CATEGORY.PRESENT_EQUIPMENT)
        {
            if (!EquipmentDataManager.Instance.IsContainEquipKey(_equipDictionaryKey))
            {
                Debug.Log("装备KEY错误");
                return false;
            }
            return true;
        }

        return true;
    }
}
