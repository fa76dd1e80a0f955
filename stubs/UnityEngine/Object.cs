// Unity エンジンの代役: UnityEngine.Object (生成・複製・破棄・検索).
// Instantiate はゲームオブジェクトの木をコンポーネントとシリアライズされるフィールドごと複製し,
// 木の中を指す参照は複製先に付け替える. 破棄されたオブジェクトは null と等しく false になる.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceID = 1;
        [NonSerialized] int instanceID = nextInstanceID++;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return instanceID; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            var o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }
        public override int GetHashCode() { return instanceID; }

        // ---- 複製 ----
        public static Object Instantiate(Object original) { return Clone(original, null, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, position, rotation); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, null, null); }
        /// <summary>
        /// worldPositionStays is ignored: the clone is always parented with SetParent(parent,
        /// false), keeping the original's local values, whereas Unity with true keeps the clone's
        /// world position.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) { return Clone(original, parent, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, position, rotation); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, position, rotation); }

        static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
            if (srcGo == null)
            {
                // ScriptableObject などの単体アセット
                var copy = (Object)CreateInstanceOf(original.GetType());
                var m = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                CopyFields(original, copy, m);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = CloneTree(srcGo, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Transform)
                    CopyFields(pair.Key, pair.Value, map);
            clone.name = srcGo.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            // プレハブを組み立てる途中の複製 (handle -1) はアセットのまま
            if (clone.scene.handle == 0) clone.sceneInternal = parent != null ? parent.gameObject.scene : SceneManagement.SceneManager.activeSceneInternal;
            GameObject.Register(clone);
            Player.Activate(clone);
            if (original is Component) return (Object)map[original];
            return clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false);
            go.activeSelfInternal = src.activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            foreach (var c in src.components)
            {
                Component nc;
                if (c is Transform)
                {
                    nc = c is RectTransform && !(go.transform is RectTransform) ? go.ReplaceTransform(true) : go.transform;
                }
                else
                {
                    nc = (Component)CreateInstanceOf(c.GetType());
                    go.Attach(nc);
                }
                map[c] = nc;
            }
            foreach (Transform child in src.transform)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }

        internal static object CreateInstanceOf(Type t)
        {
            return Activator.CreateInstance(t, true);
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Unity がシリアライズするフィールド (public か [SerializeField]) と, エンジン側の状態
        internal static FieldInfo[] SerializedFields(Type t)
        {
            FieldInfo[] result;
            if (fieldCache.TryGetValue(t, out result)) return result;
            var list = new List<FieldInfo>();
            for (var type = t; type != null && type != typeof(object); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Object).Assembly;
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            }
            result = list.ToArray();
            fieldCache[t] = result;
            return result;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (v is Object)
                return map.TryGetValue(v, out mapped) ? mapped : v;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && !HasObjectFields(t)) return v;
            var ev = v as Events.UnityEventBase;
            if (ev != null) return ev.CloneRemapped(o => map.TryGetValue(o, out mapped) ? mapped : o);
            if (v is Array)
            {
                var a = (Array)v;
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)v;
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in l) nl.Add(CopyValue(e, map));
                return nl;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(Object).Assembly)
            {
                if (map.TryGetValue(v, out mapped)) return mapped;
                var copy = CreateInstanceOf(t);
                map[v] = copy;
                CopyFields(v, copy, map);
                return copy;
            }
            // Any other value, such as a Dictionary or a class without [Serializable], is handed
            // over by reference, so the original and the clone share one instance; Unity does not
            // serialize such fields, so its clone keeps its own initial value.
            return v;
        }

        static bool HasObjectFields(Type t)
        {
            return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(f => !f.FieldType.IsValueType);
        }

        // ---- 破棄 ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Player.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Player.DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored and assets are destroyed like scene objects, whereas
        /// Unity's DestroyImmediate refuses to destroy an asset unless this flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is GameObject ? (GameObject)target : target is Component ? ((Component)target).gameObject : null;
            if (go == null) return;
            // Passing a child here moves its whole root hierarchy, whereas Unity's
            // DontDestroyOnLoad only works on root GameObjects and warns for others.
            go.transform.root.gameObject.SetSceneRecursive(SceneManagement.SceneManager.dontDestroyOnLoadScene);
        }

        // ---- 検索 (アクティブなオブジェクトのみ) ----
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (var go in GameObject.live.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || go.scene.handle <= 0) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            // Unity と同じく配列は求めた型のもの ((LoopScroll[])FindObjectsOfType(typeof(LoopScroll)) と書ける)
            var array = (Object[])Array.CreateInstance(type, result.Count);
            result.CopyTo(array);
            return array;
        }
    }

    sealed class ReferenceEqualityComparer : IEqualityComparer<object>
    {
        public static readonly ReferenceEqualityComparer Instance = new ReferenceEqualityComparer();
        public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
        public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The instance is built only through its constructor, so Awake and OnEnable are not
        /// called, unlike Unity's ScriptableObject.CreateInstance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstanceOf(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)CreateInstanceOf(type); }
    }
}
