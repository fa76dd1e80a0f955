/*
 * Supplies the fixed list of purchasable currency packs, implementing IPurchasableCurrencyAssets
 * so the purchaser can read them through purchasableCurrencyPack. Each pack pairs an internal name
 * with a currency count, a price, and its product id on Google Play and on the Apple App Store, in
 * the order the PurchasableCurrencyPack constructor expects. For example, the first pack grants 10
 * currency for a price of 120.
 */
using UnityEngine;

public class CurrencyAssets : IPurchasableCurrencyAssets {

    // 販売用の通貨パック商品一覧
    // ここを書き換えると課金ストア画面に出現する個数が変わる
    private const string DONYATSU_10_ITEM_NAME = "donyatsubou_010";
    private const string DONYATSU_33_ITEM_NAME = "donyatsubou_033";
    private const string DONYATSU_96_ITEM_NAME = "donyatsubou_096";
    private const string DONYATSU_240_ITEM_NAME = "donyatsubou_240";
    private const string DONYATSU_640_ITEM_NAME = "donyatsubou_640";

    /// <summary>
    /// Google Play product ids, one per pack, passed as the fourth constructor argument.
    /// </summary>
    private const string DONYATSU_10_ID_ON_GOOGLE_PLAY = "tamarun.donyatsubou_010";
    private const string DONYATSU_33_ID_ON_GOOGLE_PLAY = "tamarun.donyatsubou_033";
    private const string DONYATSU_96_ID_ON_GOOGLE_PLAY = "tamarun.donyatsubou_096";
    private const string DONYATSU_240_ID_ON_GOOGLE_PLAY = "tamarun.donyatsubou_240";
    private const string DONYATSU_640_ID_ON_GOOGLE_PLAY = "tamarun.donyatsubou_640";

    /// <summary>
    /// Apple App Store product ids, one per pack, passed as the fifth constructor argument.
    /// </summary>
    private const string DONYATSU_10_ID_ON_APPLE_STORE = "com.cynonia.tamarun.donyatsubou_010";
    private const string DONYATSU_33_ID_ON_APPLE_STORE = "com.cynonia.tamarun.donyatsubou_033";
    private const string DONYATSU_96_ID_ON_APPLE_STORE = "com.cynonia.tamarun.donyatsubou_096";
    private const string DONYATSU_240_ID_ON_APPLE_STORE = "com.cynonia.tamarun.donyatsubou_240";
    private const string DONYATSU_640_ID_ON_APPLE_STORE = "com.cynonia.tamarun.donyatsubou_640";

    // 課金できる対象物データ一覧
    private static PurchasableCurrencyPack[] currencyPacks = new PurchasableCurrencyPack[]
    {
        new PurchasableCurrencyPack(DONYATSU_10_ITEM_NAME, 10 , 120,DONYATSU_10_ID_ON_GOOGLE_PLAY,DONYATSU_10_ID_ON_APPLE_STORE ),
        new PurchasableCurrencyPack(DONYATSU_33_ITEM_NAME, 33 , 360,DONYATSU_33_ID_ON_GOOGLE_PLAY,DONYATSU_33_ID_ON_APPLE_STORE ),
        new PurchasableCurrencyPack(DONYATSU_96_ITEM_NAME, 96 , 960,DONYATSU_96_ID_ON_GOOGLE_PLAY,DONYATSU_96_ID_ON_APPLE_STORE ),
        new PurchasableCurrencyPack(DONYATSU_240_ITEM_NAME, 240 , 1900,DONYATSU_240_ID_ON_GOOGLE_PLAY,DONYATSU_240_ID_ON_APPLE_STORE ),
        new PurchasableCurrencyPack(DONYATSU_640_ITEM_NAME, 640 , 3800,DONYATSU_640_ID_ON_GOOGLE_PLAY,DONYATSU_640_ID_ON_APPLE_STORE)
    };

    /// <summary>
    /// Returns the shared static array itself rather than a copy, so replacing an element here is
    /// seen by every CurrencyAssets instance and by any manager built from it.
    /// </summary>
    public PurchasableCurrencyPack[] purchasableCurrencyPack
    {
        get { return currencyPacks; }
    }
}
