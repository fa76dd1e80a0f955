// Unity エンジンの代役: プレイヤーループ. Unity のプレイヤーが行うこと (Awake/OnEnable/Start,
// Update, コルーチン, Invoke, LateUpdate, OnGUI, フレーム末の破棄とシーン読み込み) を 1 フレームずつ進める.
// ホストとシーンの代役はここからシーンの組み立て関数とリソースを登録し, フレームを回す.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        internal static int assetDepth;
        static bool loading;
        static readonly List<GameObject> pendingActivation = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> resourceBuilders = new Dictionary<string, Func<Object>>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<LoadRequest> pendingLoads = new List<LoadRequest>();

        // フレームの終わりとリセットで呼ばれる拡張 (ネイティブ側の返事が使う)
        internal static event Action lateFrameHook;
        internal static event Action resetHook;

        class LoadRequest { public string name; public LoadSceneMode mode; public AsyncOperation op; }
        class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float repeat; public Action action; }

        // ---- 登録 ----
        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }
        public static void RegisterResource(string path, Func<Object> build) { resourceBuilders[path] = build; }

        // シーンに属さないアセット (プレハブなど) を組み立てる
        public static T BuildAsset<T>(Func<T> build)
        {
            assetDepth++;
            try { return build(); }
            finally { assetDepth--; }
        }

        internal static Object LoadResource(string path)
        {
            Object o;
            if (resources.TryGetValue(path, out o) && o) return o;
            Func<Object> build;
            if (!resourceBuilders.TryGetValue(path, out build)) return null;
            o = BuildAsset(build);
            resources[path] = o;
            return o;
        }

        // すべてを初期状態に戻す (テストやホストの再起動用)
        public static void Reset()
        {
            foreach (var go in GameObject.live.ToArray())
            {
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            GameObject.live.Clear();
            pendingActivation.Clear(); coroutines.Clear(); destroyQueue.Clear(); invokes.Clear();
            pendingLoads.Clear(); resources.Clear(); AssetBundle.loaded.Clear();
            loading = false; assetDepth = 0;
            SceneManager.ResetInternal();
            Time.ResetInternal();
            if (resetHook != null) resetHook();
        }

        // ---- ライフサイクル ----
        internal static void Activate(GameObject go)
        {
            if (loading) { pendingActivation.Add(go); return; }
            if (go.destroyed || !go.activeInHierarchy || !GameObject.live.Contains(go)) return;
            foreach (var g in go.SelfAndDescendants().ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                    AwakeAndEnable(mb);
                foreach (var a in g.components.OfType<Animator>().ToArray()) a.Activated();
            }
        }

        internal static void ActivateComponent(Component c)
        {
            if (loading) { pendingActivation.Add(c.gameObject); return; }
            var mb = c as MonoBehaviour;
            if (mb != null && c.gameObject.activeInHierarchy) AwakeAndEnable(mb);
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake", null);
            }
            if (mb.enabledInternal && !mb.enabledState && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledState = true;
                CallMessage(mb, "OnEnable", null);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var g in go.SelfAndDescendants().ToArray())
            {
                foreach (var a in g.components.OfType<Animator>()) a.active = false;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    coroutines.RemoveAll(c => c.owner == mb);
                    if (mb.enabledState) { mb.enabledState = false; CallMessage(mb, "OnDisable", null); }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            var mb = b as MonoBehaviour;
            if (mb == null) return;
            if (value) AwakeAndEnable(mb);
            else if (mb.enabledState) { mb.enabledState = false; CallMessage(mb, "OnDisable", null); }
        }

        // ---- メッセージ呼び出し ----
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        internal static MethodInfo FindMethod(Type t, string name)
        {
            var key = new KeyValuePair<Type, string>(t, name);
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (var type = t; type != null && m == null; type = type.BaseType)
                m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                        .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methodCache[key] = m;
            return m;
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                var result = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg });
                // IEnumerator を返す Start などはコルーチンとして動く
                var e = result as IEnumerator;
                if (e != null && mb.gameObject.activeInHierarchy) StartCoroutine(new Coroutine(mb, e, null));
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
            }
            return true;
        }

        // ---- コルーチン ----
        internal static void StartCoroutine(Coroutine co)
        {
            coroutines.Add(co);
            Step(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && match(c)).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Step(Coroutine co)
        {
            co.waitFor = null;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    more = false;
                    co.stack.Clear();
                    break;
                }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                var nested = y as IEnumerator;
                if (nested != null && !(y is Coroutine)) { co.stack.Push(nested); continue; }
                var wfs = y as WaitForSeconds;
                if (wfs != null) co.resumeTime = Time.time + wfs.seconds;
                co.waitFor = y ?? new object();
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.waitFor;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeTime;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner.destroyed) { coroutines.Remove(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.time + time, repeat = repeat });
        }
        // 時間が来たら一度だけ呼ぶ (アニメーションのイベント)
        internal static void AddTimer(float time, Action action)
        {
            invokes.Add(new InvokeEntry { action = action, time = Time.time + time });
        }
        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.owner != null && i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.time || !invokes.Contains(i)) continue;
                if (i.action != null) { invokes.Remove(i); i.action(); continue; }
                if (i.repeat > 0f) i.time += i.repeat; else invokes.Remove(i);
                CallMessage(i.owner, i.method, null);
            }
        }

        // ---- 破棄 ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            var comp = obj as Component;
            if (go != null)
            {
                var all = go.SelfAndDescendants().ToArray();
                if (GameObject.live.Contains(go))
                {
                    foreach (var g in all)
                        foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                            DestroyBehaviour(mb);
                }
                foreach (var g in all)
                {
                    foreach (var c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    GameObject.live.Remove(g);
                }
                if (go.transform.parentInternal != null) go.transform.parentInternal.children.Remove(go.transform);
            }
            else if (comp != null && !(comp is Transform))
            {
                var mb = comp as MonoBehaviour;
                if (mb != null && GameObject.live.Contains(mb.gameObject)) DestroyBehaviour(mb);
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void DestroyBehaviour(MonoBehaviour mb)
        {
            if (mb.enabledState) { mb.enabledState = false; CallMessage(mb, "OnDisable", null); }
            if (mb.awoken) CallMessage(mb, "OnDestroy", null);
            coroutines.RemoveAll(c => c.owner == mb);
            invokes.RemoveAll(i => i.owner == mb);
        }

        // ---- シーン ----
        internal static void QueueLoad(string name, LoadSceneMode mode, AsyncOperation op)
        {
            pendingLoads.Add(new LoadRequest { name = name, mode = mode, op = op });
        }

        // シーンを今すぐ組み立てる (ホストの起動時とフレーム末の読み込みで使う)
        public static bool LoadSceneNow(string name, LoadSceneMode mode)
        {
            Action build;
            if (!sceneBuilders.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return false;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in GameObject.live.ToArray())
                    if (!go.destroyed && go.scene.handle != SceneManager.dontDestroyOnLoadScene.handle && go.transform.parent == null)
                        DestroyNow(go);
            }
            var scene = SceneManager.CreateScene(name);
            var previous = SceneManager.activeSceneInternal;
            SceneManager.activeSceneInternal = scene;
            loading = true;
            try { build(); }
            finally
            {
                loading = false;
                if (mode == LoadSceneMode.Additive) SceneManager.activeSceneInternal = previous;
            }
            if (mode == LoadSceneMode.Single) Time.levelLoadTime = Time.time;
            var pending = pendingActivation.ToArray();
            pendingActivation.Clear();
            foreach (var go in pending) Activate(go);
            SceneManager.RaiseLoaded(scene, mode);
            if (mode == LoadSceneMode.Single) Broadcast("OnLevelWasLoaded", scene.handle);
            return true;
        }

        // ---- 1 フレーム ----
        public static void Frame()
        {
            Time.Advance();
            foreach (var mb in Behaviours())
                if (!mb.started && mb.enabledInternal && mb.awoken && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    CallMessage(mb, "Start", null);
                }
            // FixedUpdate and the physics step run exactly once a frame with the frame's delta,
            // while Unity runs them at Time.fixedDeltaTime, zero or more times per frame.
            Call("FixedUpdate");
            Physics2D.Simulate(Time.deltaTime);
            Call("Update");
            RunCoroutines(false);
            RunInvokes();
            Call("LateUpdate");
            Renderer.UpdateVisibility();
            // OnGUI は描画の後 (何も描かないが, OnGUI に書かれた処理は毎フレーム動く)
            Call("OnGUI");
            if (lateFrameHook != null) lateFrameHook();
            RunCoroutines(true);
            FlushDestroyed();
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var load in loads)
            {
                LoadSceneNow(load.name, load.mode);
                // A queued load always finishes at the end of the frame that requested it, while
                // an asynchronous load in Unity can take several frames.
                if (load.op != null) load.op.Complete();
            }
            // 読み込んだシーンの Awake で破棄されたもの (重複したマネージャーなど) は Start を迎えない
            FlushDestroyed();
        }

        static void FlushDestroyed()
        {
            foreach (var d in destroyQueue.ToArray())
                if (Time.time >= d.Value) { destroyQueue.Remove(d); DestroyNow(d.Key); }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var go in GameObject.live.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!mb.destroyed) yield return mb;
            }
        }

        static void Call(string message)
        {
            foreach (var mb in Behaviours())
                if (mb.started && mb.enabledInternal && mb.gameObject.activeInHierarchy)
                    CallMessage(mb, message, null);
        }

        // アプリの一時停止・終了を全スクリプトに知らせる
        public static void Broadcast(string message, object arg)
        {
            foreach (var mb in Behaviours()) CallMessage(mb, message, arg);
        }
    }
}
