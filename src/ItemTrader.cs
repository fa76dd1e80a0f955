/*
 * Persistent singleton that performs item trades. On Start, the first instance registers itself in
 * ManagerList, survives scene loads and indexes its child TradeData components by itemName, while
 * any later instance destroys itself. SearchTradeItem looks a trade up without side effects.
 * TradeItem hands out the trade's reward first and then takes its cost through the matching
 * managers.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemTrader : MonoBehaviour
{
    // 唯一のインスタンスであることを保証
    static ItemTrader instance = null;

    // アイテム情報
    Dictionary<string, TradeData> tradeDataList;

    //取引が成功した時の効果音
    public AudioClip tradeSe;

    // 唯一のインスタンスを参照
    public static ItemTrader Instance
    {
        get
        {
            // Returns null until Start has run on some instance.
            return instance;
        }
    }

    void Start()
    {
        // Awakeの場合、Instantiate時に呼び出されるので、
        // ItemManagerのチェックは、他のオブジェクトを初期化していないとエラーの可能性あり。
        // Startなら、独自スクリプトの初期化を終えてからチェック。
        // （シーン開始時に、Resourcesから読み込まれて生成されたオブジェクトは、
        //   最後の引数で指定したオブジェクトがDontDestroyOnLoadを呼び出し引き継ぎされる。)
        if ( instance == null )
        {
            //存在しなかったので、自分自身(このインスタンス)を唯一の実態とする。
            instance = this;

            //Listから検索できるように登録する
            ManagerList.instance.SetManagerList(typeof(ItemTrader).Name, this.gameObject );

            //シーンを遷移しても破棄しないようにする。
            DontDestroyOnLoad(this.gameObject);

            //アイテム情報の初期化
            tradeDataList = new Dictionary<string, TradeData>();

            //子に配置する交換情報オブジェクトのTradeDataを取得して
            TradeData[] nowDataList = this.GetComponentsInChildren<TradeData>();

            //全交換情報登録
            foreach (TradeData tradeData in nowDataList)
            {
                //itemNameをkeyにして
                RegisterTradeItem(tradeData.itemName, tradeData);
            }
        }
        //唯一のインスタンスが既に存在する場合
        else
        {
            //同じものが複数存在しないように、自分自身を破棄する。
            Destroy(this.gameObject);
        }
    }

    //名前から取引情報を取得する
    public TradeData SearchTradeItem( string itemName )
    {
        //登録件数が0件なら失敗！
        if ( tradeDataList.Count == 0)
        {
            Debug.Log("没有登录道具!!");
            // The null result lets callers tell "no data at all" from a found trade. Both failure
            // cases return null.
            return null;
        }

        //指定のアイテムが未登録なら失敗！
        if ( !tradeDataList.ContainsKey( itemName ) )
        {
            Debug.Log("指定道具未登录！！");
            return null;
        }

        //アイテム情報を返す
        TradeData tradeData = tradeDataList[ itemName ];
        return tradeData;
    }

    //取引を行う
    public void TradeItem( string itemName )
    {
        //交換情報を取得する
        TradeData tradeData = tradeDataList[itemName];

        //何かをもらう
        switch (tradeData.item)
        {
            //魚を得る
            case TradeData.ItemCategory.Item_Fish:
                //魚が増える
                FishManager.Instance.AddFish(tradeData.giveItemNum);
                break;

            //心
            case TradeData.ItemCategory.Item_Heart:

                Debug.Log("心回复");

                //体力を増やす
                StaminaManager.instance.AddStamina(tradeData.giveItemNum);

                break;

            //アイテム
            case TradeData.ItemCategory.Item_Item:

                Debug.Log("道具增加");
                ItemDataManager.Instance.AddItemData(tradeData.itemKind, tradeData.giveItemNum, true);
                break;

            //猫
            case TradeData.ItemCategory.Item_Neko:
                Debug.Log("解锁猫");
                NekoDataManager.Instance.SetNekoUnlock(tradeData.nekoId);
                break;

            //甜喵棒
            case TradeData.ItemCategory.Item_Donyatsubou:

                Debug.Log("甜喵棒増加");

                //甜喵棒を増やす
                PurchasableCurrencyManager.instance.AddCurrency( tradeData.giveItemNum );

                break;
        }

        //何かを支払う
        if ( tradeData.require != TradeData.RequireCategory.Require_NoCategory)
        {
            switch (tradeData.require)
            {
                //甜喵棒
                case TradeData.RequireCategory.Require_Donyatsubou:

                    //甜喵棒を減らす
                    PurchasableCurrencyManager.instance.AddCurrency(-tradeData.requireNum);
                    break;

                //魚
                case TradeData.RequireCategory.Require_Fish:

                    //魚を減らす
                    FishManager.Instance.AddFish( -tradeData.requireNum);
                    break;


                // Other require categories take no payment.
                default:
                    break;
            }
        }
    }

    void Update()
    {
        
    }

    // アイテムの追加
    public void RegisterTradeItem(string itemName, TradeData tradeData)
    {
        // Keyed by name. A name that is already registered makes Add throw.
        tradeDataList.Add( itemName, tradeData );
    }
}
