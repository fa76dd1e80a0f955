// Unity エンジンの代役: AndroidJavaClass / AndroidJavaObject. ネイティブ SDK の無い電話として答える:
// 呼ばれたメソッドは記録して知らせるだけで, 広告は読み込まれず (false), 文字列は返らない (null).
// ネイティブからの返事は UnitySendMessage と同じく GameObject.SendMessage で届ける (SendToUnity).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // "クラス.メソッド(引数)" の形で記録したネイティブ呼び出し
        public static readonly List<string> calls = new List<string>();
        public static event Action<string> called;

        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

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

        public void Call(string methodName, params object[] args) { Record(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return (T)Answer(typeof(T)); }
        public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return (T)Answer(typeof(T)); }
        public T Get<T>(string fieldName) { return GetStatic<T>(fieldName); }
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName);
            return (T)Answer(typeof(T));
        }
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
