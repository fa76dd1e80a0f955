/*
 * Handles in-app purchases through the Android current activity. DoPurchase sends a product as
 * JSON, GetPriceTable requests a package's prices, and the activity's JSON answers arrive at
 * SendToAndroidBuyMessage and SendToAndroidPriceMessage. Those methods parse the text with
 * JsonUtility and pass the result to one stored callback, which the overloads taking a callback
 * replace only when the new one is non-null. The small classes above the bridge are the JSON
 * shapes exchanged.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Welletec.Singleton;

[SerializeField]
public class Welletec8PriceGet
{
    public bool success;
    public string pujiatype;
    public string errors;
    public string value;
}

[SerializeField]
public class Welletec8ReStoreGet
{
    public bool success;
    public string pujiatype;
    public string errors;
    public string value;
}

[SerializeField]
public class Welletec8Product
{
	public string purchaseID;
	public string name;
	/// <summary>
	/// Defaults to true both here and through the constructor's isCon argument.
	/// </summary>
	public bool isConsumable = true;

	/// <summary>
	/// A null name falls back to the id: new Welletec8Product("gem10") gets the name "gem10" and
	/// isConsumable true.
	/// </summary>
	public Welletec8Product(string id, string name = null, bool isCon = true)
	{
		this.purchaseID = id;
		if (name == null)
			name = id;
		this.name = name;
        this.isConsumable = isCon;
	}
}

[SerializeField]
public class Welletec8PayModelOutput{
    public string success;
    public string message;
    public string produceid;
}

public class Welletec8PayAndroidBridge : SingletonMono<Welletec8PayAndroidBridge>{
    private Action<Welletec8PayModelOutput> buyMessageCallBack;
    private Action<Welletec8MapData> priceMessageCallBack;

	private void Start(){
        // Renames the GameObject on Start, so lookups by name must use this exact string.
        name = "welletec8androidtounitypay";        
    }

    public void setBuyMessageCallBack(Action<Welletec8PayModelOutput> buyMessageCallBack){
        this.buyMessageCallBack = buyMessageCallBack;
    }
    public void setPriceMessageCallBack(Action<Welletec8MapData> priceMessageCallBack){
        this.priceMessageCallBack = priceMessageCallBack;
    }

    public void SendToAndroidBuyMessage(string message){
        print("dornerex getbuymessage "+message);
        // The message is parsed before the callback check, so malformed JSON throws even when no
        // callback is set.
        Welletec8PayModelOutput model = JsonUtility.FromJson<Welletec8PayModelOutput>(message);
        if (buyMessageCallBack != null)
			buyMessageCallBack(model);

    }

    public void SendToAndroidPriceMessage(string message){
        print("dornerex getprice "+message);
        Welletec8PriceGet priceget = JsonUtility.FromJson<Welletec8PriceGet>(message);

        // A failed answer is only printed above and never reaches the callback.
        if (priceget.success)
        {
            // JsonUtility cannot parse a top-level array, so the array in value is wrapped:
            // [{"key":"a","value":"1"}] becomes {"maplist":[{"key":"a","value":"1"}]}.
            Welletec8MapData mapdata = JsonUtility.FromJson<Welletec8MapData>("{\"maplist\":" + priceget.value + "}");
            if (priceMessageCallBack != null)
			    priceMessageCallBack(mapdata);
        }
    }

    public void SendToAndroidReStoreMessage(string message){
        Welletec8ReStoreGet restoreget = JsonUtility.FromJson<Welletec8ReStoreGet>(message);
    }


	public void DoPurchase(Welletec8Product product, Action<Welletec8PayModelOutput> buyMessageCallBack)
	{
		if (buyMessageCallBack != null)
		{
            setBuyMessageCallBack(buyMessageCallBack);
		}
		DoPurchase(product);
	}

	public void GetPriceTable(string pack, Action<Welletec8MapData> priceMessageCallBack)
	{
        // A null pack falls back to Welletec8CoreModel.data.pack before the request is sent.
        if (pack == null)
            pack = Welletec8CoreModel.data.pack;
		if (priceMessageCallBack != null)
		{
			setPriceMessageCallBack(priceMessageCallBack);
		}
		GetPriceTable(pack);
	}

	public void DoPurchase(Welletec8Product product)
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		// The activity receives the product as the text produced by JsonUtility.ToJson.
		currentActivity.Call ("doPurchase", JsonUtility.ToJson(product));
    }

    public void GetPriceTable(string pack){
        print("dornerex  GetPriceTable "+pack);
        AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
        currentActivity.Call ("getPriceTable",pack);
    }

    public void GetStoneTable(string pack){
        AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
        currentActivity.Call ("getStoneTable",pack);
    }

}
