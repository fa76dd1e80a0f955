// Unity エンジンの代役: AndroidJavaClass / AndroidJavaObject. ネイティブ SDK の無い電話として答える:
// 呼ばれたメソッドは記録して知らせる. 空の広告が 1 つ用意されていて (hasAd), 見せると閉じた・報酬の知らせを返す.
// SDK の情報は既定のまま ("{}"), ストアは購入も価格表も失敗と答える. その返事は UnitySendMessage と同じく次のフレームで届く.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // "メソッド(引数)" の形で記録したネイティブ呼び出し
        public static readonly List<string> calls = new List<string>();
        public static event Action<string> called;

        static readonly List<Action> replies = new List<Action>();
        // 広告が用意されているか (false で広告の無い電話)
        public static bool hasAd = true;

        static AndroidJavaObject()
        {
            Player.lateFrameHook += DeliverReplies;
            Player.resetHook += () => { replies.Clear(); hasAd = true; };
        }

        static void DeliverReplies()
        {
            var now = replies.ToArray();
            replies.Clear();
            foreach (var r in now) r();
        }

        // ネイティブ SDK の無い電話の答え
        static object Native(string methodName, object[] args)
        {
            const string pay = "welletec8androidtounitypay", ads = "welletec8androidtounityads";
            switch (methodName)
            {
                case "intersAdIsReady":
                case "readyVideoAdIsReady": return hasAd;
                case "intersAdShow":
                    if (hasAd) replies.Add(() => SendToUnity(ads, "InterstitialAdCallBack", "AggregationInterstitialDismissScreen"));
                    return hasAd;
                case "readyVideoAdShow":
                    if (hasAd) replies.Add(() => SendToUnity(ads, "SendToAndroidMovieReward", "WELLETEC8SUCCESS"));
                    return hasAd;
                case "getWelletec8Info": return "{}";
                case "doPurchase":
                    var product = JsonUtility.FromJson<Product>((string)args[0]);
                    replies.Add(() => SendToUnity(pay, "SendToAndroidBuyMessage", "{\"success\":\"false\",\"message\":\"no store\",\"produceid\":\"" + product.purchaseID + "\"}"));
                    return null;
                case "getPriceTable":
                    replies.Add(() => SendToUnity(pay, "SendToAndroidPriceMessage", "{\"success\":false,\"pujiatype\":\"\",\"errors\":\"no store\",\"value\":\"\"}"));
                    return null;
            }
            return null;
        }
        [Serializable] class Product { public string purchaseID = ""; }

        /// <summary>
        /// The class name and arguments are ignored here, whereas Unity creates an instance of that
        /// Java class.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { }

        static object Answer(Type t)
        {
            if (t == typeof(string) || !t.IsValueType) return null;
            return Activator.CreateInstance(t);
        }

        void Record(string methodName, object[] args)
        {
            var line = methodName + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString()).ToArray()) + ")";
            calls.Add(line);
            if (called != null) called(line);
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args); Native(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return (T)(Native(methodName, args) ?? Answer(typeof(T))); }
        /// <summary>
        /// No Java field is read: an object request gives a new empty object, and other types give
        /// null or a zeroed value, whereas Unity reads the static field.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName);
            return (T)Answer(typeof(T));
        }
        /// <summary>
        /// Empty here; Unity releases the Java reference.
        /// </summary>
        public void Dispose() { }

        // ネイティブ側からの UnitySendMessage
        public static void SendToUnity(string objectName, string methodName, string message)
        {
            var go = GameObject.Find(objectName);
            if (go != null) go.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
