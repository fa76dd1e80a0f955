/*
 * Describes one currency pack: its name, the currency it grants, its price, and its product id on
 * each store. All of these are set only by the constructor and have private setters.
 */
using UnityEngine;

public class PurchasableCurrencyPack{

    public PurchasableCurrencyPack(string packName, int packCount, float packPrice, string productIdOnGooglePlay, string productIdOnAppleStore)
    {
        name = packName;
        currencyCount = packCount;
        price = packPrice;
        this.productIdOnGooglePlay = productIdOnGooglePlay;
        this.productIdOnAppleStore = productIdOnAppleStore;
    }

    public string name { get; private set; }
    public int currencyCount { get; private set; }
    public float price { get; private set; }
    public string productIdOnGooglePlay { get; private set; }
    public string productIdOnAppleStore { get; private set; }

}
