/*
 * Runs the single persistent manager for the paid currency. Awake loads the saved balance, sets up
 * a Purchaser over CurrencyAssets and indexes the packs by name. Buy looks a pack up by name and
 * asks the purchaser to buy it. The purchaser's success callback maps the product name back to a
 * pack and adds that pack's count to the balance, which is saved on every change. The AddCallback
 * methods use the purchaser created in Awake, so they only work after that Awake has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welletec.Singleton;

public class PurchasableCurrencyManager : MonoBehaviour
{
    private Purchaser purchaser;
    private const string PURCHASABLE_CURRENCY_KEY = "PurchasableCurrencyKey";

    // 購入できる通貨パックを、名前で即参照できるように保持する
    private Dictionary<string, PurchasableCurrencyPack> currencyPackDic;
    public static PurchasableCurrencyManager instance
    {
        get
        {
            return _instance;
        }
    }
    private static PurchasableCurrencyManager _instance = null;
    public int currencyCount { get; private set; }
    private static System.Action<Welletec8MapData> cp;
    public static string DONYATSUBOU_KEY { get { return PURCHASABLE_CURRENCY_KEY; } }

    private void Awake()
    {
        if (_instance == null)
        {
            // Requests the price table from the payment bridge singleton and stores whatever the
            // callback receives in CheckBuyDonyatsuPanel.priceTable.
            SingletonMono<Welletec8PayAndroidBridge>.Instance.GetPriceTable(null,delegate(Welletec8MapData obj) {
                CheckBuyDonyatsuPanel.priceTable = obj;
            });
            _instance = this;
            DontDestroyOnLoad(gameObject);
            currencyCount = SaveManager.Instance.GetInt(PURCHASABLE_CURRENCY_KEY, 0, false);
            Debug.Log(currencyCount + "个 持有");

           

            CurrencyAssets currencyAssets = new CurrencyAssets();
            purchaser = new Purchaser(currencyAssets);
            purchaser.Initialize();
            purchaser.callbackOnPurchaseSucceeded += CallbaekOnPurchaseSucceeded;
            purchaser.callbackOnPurchaseFailed += CallbaekOnPurchaseFailed;

            currencyPackDic = new Dictionary<string, PurchasableCurrencyPack>();

            // Dictionary.Add throws on a duplicate key, so every pack name must be unique.
            foreach (var item in currencyAssets.purchasableCurrencyPack)
            {
                currencyPackDic.Add(item.name, item);

            }
        }
        else
        {
            // すでにインスタンスが登録されているため、自身を破棄
            Destroy(gameObject);
        }
    }

    // 指定した名前（＝プレハブ名）の通貨パック商品を購入する
    public void Buy(string packName)
    {

        PurchasableCurrencyPack proper = null;
        // An unknown name leaves proper null, and the call does nothing.
        currencyPackDic.TryGetValue(packName, out proper);
        if (proper != null)
        {
            purchaser.Buy(proper.name);
        }

      

    }

    // 購入成功時、登録されている通貨パックかをチェックし、登録されてれば購入数を加算する
    private void CallbaekOnPurchaseSucceeded(string productName)
    {
        PurchasableCurrencyPack proper = null;

        // A product that is not in the dictionary is ignored, so only listed packs add currency.
        // Buying the 33-count pack adds 33.
        currencyPackDic.TryGetValue(productName, out proper);
        if (proper != null)
        {

            AddCurrency(proper.currencyCount);
            Debug.Log(productName + "将购买");

        }
    }
    private void CallbaekOnPurchaseFailed(string productName)
    {
        Debug.LogError(productName + "购买失败");
    }
 

    public void AddCurrency(int addCount)
    {
       
        currencyCount += addCount;
        // Clamped at zero, so 20 plus -30 stores 0. The value is persisted through
        // PlayerPrefs.Save.
        currencyCount = currencyCount < 0 ? 0 : currencyCount;
        SaveManager.Instance.SetInt(PURCHASABLE_CURRENCY_KEY, currencyCount,false);
        PlayerPrefs.Save();
    }

    public void SetCurrency(int setCount)
    {

        currencyCount = setCount;
        // Same clamp as AddCurrency, so setting -5 stores 0.
        currencyCount = currencyCount < 0 ? 0 : currencyCount;
        SaveManager.Instance.SetInt(PURCHASABLE_CURRENCY_KEY, currencyCount, false);
        PlayerPrefs.Save();
    }

    // コールバック追加
    public void AddCallbackOnPurchaseSucceded(Action<string> callback)
    {
        // The callback runs in addition to the manager's own success handler, not instead of it.
        purchaser.callbackOnPurchaseSucceeded += callback;
    }

    public void AddCallbackOnPurchaseFailed(Action<string> callback)
    {
        purchaser.callbackOnPurchaseFailed += callback;
    }


    public bool IsDonyatubouEnough(int cost)
    {
        // Equal counts pass, so a cost of 10 with 10 held returns true.
        if (cost <= currencyCount)
        {
            return true;
        }

        return false;

    }


}
