// Unity エンジンの代役: GameObject, Component, Behaviour, Transform, RectTransform.
// 位置は親の位置と lossyScale から求める (回転は位置の計算に入れない: 2D の横スクロールでは使わない).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's GameObject, Component, Behaviour, Transform and RectTransform over plain
    /// lists: each GameObject keeps its own components, the static live list holds registered scene
    /// objects, and activation, enabling and reparenting report changes to Player; an object built
    /// while Player.assetDepth is above zero gets a scene with handle -1 and is never registered.
    /// </summary>
    public sealed class GameObject : Object
    {
        // シーン (と DontDestroyOnLoad) にある生きたオブジェクト. アセット (プレハブ) は入らない.
        internal static readonly List<GameObject> live = new List<GameObject>();

        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfInternal = true;
        [NonSerialized] internal Scene sceneInternal;
        [NonSerialized] Transform transformInternal;

        /// <summary>
        /// Any string can be stored here, including a tag that is not defined; Unity's tag setter
        /// throws for a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            Attach(new Transform());
            if (Player.assetDepth > 0) { sceneInternal = new Scene(-1, null); return; }
            if (!register) return;
            sceneInternal = SceneManager.activeSceneInternal;
            Register(this);
            Player.Activate(this);
        }

        internal static void Register(GameObject go)
        {
            if (go.scene.handle <= 0) return;
            foreach (var g in go.SelfAndDescendants())
            {
                g.sceneInternal = go.scene;
                if (!live.Contains(g)) live.Add(g);
            }
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in transform.children.ToArray())
                foreach (var g in child.gameObject.SelfAndDescendants())
                    yield return g;
        }

        internal void SetSceneRecursive(Scene s)
        {
            foreach (var g in SelfAndDescendants()) g.sceneInternal = s;
        }

        internal void Attach(Component c)
        {
            c.gameObjectInternal = this;
            if (c is Transform) transformInternal = (Transform)c;
            components.Add(c);
        }

        // Transform を RectTransform に替える (UI のオブジェクト)
        internal Transform ReplaceTransform(bool rect)
        {
            var old = transformInternal;
            var nt = rect ? new RectTransform() : new Transform();
            nt.gameObjectInternal = this;
            if (old != null)
            {
                nt.localPosition = old.localPosition; nt.localScale = old.localScale; nt.localRotation = old.localRotation;
                foreach (var ch in old.children.ToArray()) ch.SetParent(nt, false);
                var p = old.parent;
                if (p != null) { int i = p.children.IndexOf(old); p.children[i] = nt; nt.parentInternal = p; }
                components[components.IndexOf(old)] = nt;
            }
            else components.Insert(0, nt);
            transformInternal = nt;
            return nt;
        }

        public Transform transform { get { return transformInternal; } }
        public GameObject gameObject { get { return this; } }
        public Scene scene { get { return sceneInternal; } }

        public bool activeSelf { get { return activeSelfInternal; } }
        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfInternal) return false;
                return true;
            }
        }
        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfInternal == value || destroyed) return;
            bool before = activeInHierarchy;
            activeSelfInternal = value;
            bool after = activeInHierarchy;
            if (before == after) return;
            if (after) Player.Activate(this);
            else Player.Deactivate(this);
        }

        // ---- コンポーネント ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
                return type == typeof(RectTransform) ? ReplaceTransform(true) : transform;
            // UI の絵は RectTransform が要る
            if (typeof(UI.Graphic).IsAssignableFrom(type) && !(transform is RectTransform)) ReplaceTransform(true);
            var c = (Component)CreateInstanceOf(type);
            Attach(c);
            if (scene.handle > 0 && live.Contains(this)) Player.ActivateComponent(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var a = GetComponentsInChildren<T>(includeInactive);
            return a.Length > 0 ? a[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            Collect(this, type, includeInactive, list);
            return list.ToArray();
        }
        static void Collect(GameObject g, Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            list.AddRange(g.GetComponents(type));
            foreach (var ch in g.transform.children) Collect(ch.gameObject, type, includeInactive, list);
        }
        /// <summary>
        /// This stub also returns a match from an inactive object, whereas Unity's
        /// GetComponentInParent without includeInactive returns only components on active
        /// GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToArray())
                if (!c.destroyed && Player.CallMessage(c, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- 検索 ----
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                bool rooted = name.StartsWith("/");
                var parts = name.Trim('/').Split('/');
                foreach (var g in live.ToArray())
                {
                    if (g.destroyed || !g.activeInHierarchy || g.name != parts[0]) continue;
                    if (rooted && g.transform.parent != null) continue;
                    var t = g.transform.Find(string.Join("/", parts.Skip(1).ToArray()));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (var g in live.ToArray())
                if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectInternal;

        public GameObject gameObject { get { return gameObjectInternal; } }
        public Transform transform { get { return gameObjectInternal.transform; } }
        public override string name { get { return gameObjectInternal != null ? gameObjectInternal.name : base.name; } set { if (gameObjectInternal != null) gameObjectInternal.name = value; else base.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool enabledInternal = true;
        public bool enabled
        {
            get { return enabledInternal; }
            set
            {
                if (enabledInternal == value) return;
                enabledInternal = value;
                if (gameObject != null && gameObject.scene.handle > 0 && gameObject.activeInHierarchy && GameObject.live.Contains(gameObject))
                    Player.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled { get { return enabledInternal && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentInternal;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentInternal; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentInternal) return;
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentInternal != null) parentInternal.children.Remove(this);
            parentInternal = p;
            if (p != null)
            {
                p.children.Add(this);
                if (p.gameObject.scene.handle != gameObject.scene.handle)
                {
                    gameObject.SetSceneRecursive(p.gameObject.scene);
                    if (p.gameObject.scene.handle > 0) GameObject.Register(gameObject);
                }
            }
            if (worldPositionStays) position = world;
            if (gameObject.scene.handle <= 0 || !GameObject.live.Contains(gameObject)) return;
            bool isActive = gameObject.activeInHierarchy;
            if (isActive && !wasActive) Player.Activate(gameObject);
            else if (!isActive && wasActive) Player.Deactivate(gameObject);
        }

        public Transform root { get { var t = this; while (t.parentInternal != null) t = t.parentInternal; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        // "a/b/c" の形の名前で子孫を探す (非アクティブも含む)
        public Transform Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return this;
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part == "") continue;
                if (part == "..") { t = t.parentInternal; if (t == null) return null; continue; }
                t = t.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 lossyScale
        {
            get { return parentInternal == null ? localScale : Vector3.Scale(parentInternal.lossyScale, localScale); }
        }
        public Vector3 position
        {
            get { return parentInternal == null ? localPosition : parentInternal.position + Vector3.Scale(parentInternal.lossyScale, localPosition); }
            set
            {
                if (parentInternal == null) { localPosition = value; return; }
                var s = parentInternal.lossyScale;
                var d = value - parentInternal.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        public Quaternion rotation
        {
            get { return parentInternal == null ? localRotation : parentInternal.rotation * localRotation; }
            // The value goes straight into localRotation, so under a rotated parent the rotation
            // read back differs from the one set; Unity's setter takes a world rotation and
            // derives localRotation from the parent's rotation.
            set { localRotation = value; }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }

        // 自分の向きで動かす (Unity の既定 Space.Self)
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    }

    // UI の矩形. 中心を pivot として anchoredPosition を localPosition に重ねる.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        /// <summary>
        /// Size always comes from sizeDelta alone because this stub has no anchors; in Unity the
        /// rect size equals sizeDelta only when both anchors coincide.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }
}
