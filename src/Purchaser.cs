using UnityEngine;
using Welletec.Singleton;

/// <summary>
/// 通貨パックの購入. ストアとのやり取りは Welletec8PayAndroidBridge が行う.
/// </summary>
public class Purchaser
{
    //購入の結果 (引数はパックの名前)
    public System.Action<string> callbackOnPurchaseSucceeded;
    public System.Action<string> callbackOnPurchaseFailed;

    private IPurchasableCurrencyAssets assets;

    public Purchaser(IPurchasableCurrencyAssets assets)
    {
        this.assets = assets;
    }

    public void Initialize()
    {
        //ストアからの購入結果を受け取る
        SingletonMono<Welletec8PayAndroidBridge>.Instance.setBuyMessageCallBack(OnBuyMessage);
    }

    //パックの名前で購入する
    public void Buy(string packName)
    {
        foreach (PurchasableCurrencyPack pack in assets.purchasableCurrencyPack)
        {
            if (pack.name == packName)
            {
                SingletonMono<Welletec8PayAndroidBridge>.Instance.DoPurchase(new Welletec8Product(ProductId(pack), pack.name));
                return;
            }
        }
    }

    private string ProductId(PurchasableCurrencyPack pack)
    {
        return Application.platform == RuntimePlatform.IPhonePlayer ? pack.productIdOnAppleStore : pack.productIdOnGooglePlay;
    }

    private void OnBuyMessage(Welletec8PayModelOutput output)
    {
        //商品の ID からパックの名前に戻す
        string packName = output.produceid;
        foreach (PurchasableCurrencyPack pack in assets.purchasableCurrencyPack)
        {
            if (ProductId(pack) == output.produceid) packName = pack.name;
        }

        if (output.success == "true")
        {
            if (callbackOnPurchaseSucceeded != null) callbackOnPurchaseSucceeded(packName);
        }
        else if (callbackOnPurchaseFailed != null)
        {
            callbackOnPurchaseFailed(packName);
        }
    }
}
