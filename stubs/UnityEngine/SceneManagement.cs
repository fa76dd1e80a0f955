// Unity エンジンの代役: UnityEngine.SceneManagement と UnityEngine.Events.
// シーンの中身はシーンの代役 (stubs/Scenes) が Player.RegisterScene で登録した組み立て関数が作る.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Imitates Unity's scene manager and UnityEvent for the host. LoadScene and LoadSceneAsync
    /// only queue the load through Player.QueueLoad. CreateScene hands out handles counting up from
    /// 3, after the fixed DontDestroyOnLoad scene (1) and the first active scene (2). ResetInternal
    /// restores that starting point. Each event keeps its listeners in a list, and CloneRemapped
    /// copies that list, passing listener targets and ObjectCall arguments through the remap
    /// function.
    /// </summary>
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly int m_Handle;
        readonly string m_Name;
        internal Scene(int handle, string name) { m_Handle = handle; m_Name = name; }
        public int handle { get { return m_Handle; } }
        public string name { get { return m_Name; } }
        public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
        public override bool Equals(object o) { return o is Scene && ((Scene)o).m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }

    public static class SceneManager
    {
        internal static readonly Scene dontDestroyOnLoadScene = new Scene(1, "DontDestroyOnLoad");
        internal static Scene activeSceneInternal = new Scene(2, "");
        static int nextHandle = 3;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return activeSceneInternal; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Player.QueueLoad(sceneName, mode, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Player.QueueLoad(sceneName, mode, op);
            return op;
        }

        internal static Scene CreateScene(string name)
        {
            return new Scene(nextHandle++, name);
        }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
        {
            if (sceneLoaded != null) sceneLoaded(scene, mode);
        }

        internal static void ResetInternal()
        {
            activeSceneInternal = new Scene(2, "");
            nextHandle = 3;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEventBase
    {
        // Instantiate の複製: 木の中のオブジェクトを指すリスナーは複製先を指すようにする
        internal virtual UnityEventBase CloneRemapped(Func<object, object> remap) { return this; }
        internal static T Remap<T>(T listener, Func<object, object> remap) where T : class
        {
            var d = (Delegate)(object)listener;
            var target = d.Target == null ? null : remap(d.Target);
            return target == d.Target ? listener : (T)(object)Delegate.CreateDelegate(d.GetType(), target, d.Method);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        // エディタで登録する, 引数 (オブジェクトや数) を渡す呼び出し (複製では呼び先も, オブジェクトの引数も付け替える)
        public void AddListener<T>(UnityAction<T> call, T argument) { listeners.Add(new ObjectCall<T> { call = call, argument = argument }.Invoke); }
        internal override UnityEventBase CloneRemapped(Func<object, object> remap)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            foreach (var l in listeners)
            {
                var call = l.Target as IObjectCall;
                copy.listeners.Add(call != null ? call.Remap(remap) : Remap(l, remap));
            }
            return copy;
        }

        interface IObjectCall { UnityAction Remap(Func<object, object> remap); }
        class ObjectCall<T> : IObjectCall
        {
            public UnityAction<T> call;
            public T argument;
            public void Invoke() { call(argument); }
            public UnityAction Remap(Func<object, object> remap) { return new ObjectCall<T> { call = UnityEventBase.Remap(call, remap), argument = (T)remap(argument) }.Invoke; }
        }
        public void Invoke()
        {
            foreach (var l in listeners.ToArray())
            {
                try { l(); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        internal override UnityEventBase CloneRemapped(Func<object, object> remap)
        {
            var copy = (UnityEvent<T0>)Activator.CreateInstance(GetType(), true);
            foreach (var l in listeners) copy.listeners.Add(Remap(l, remap));
            return copy;
        }
        public void Invoke(T0 arg0)
        {
            foreach (var l in listeners.ToArray())
            {
                try { l(arg0); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }
    }
}
