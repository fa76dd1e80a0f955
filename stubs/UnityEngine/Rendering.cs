// Unity エンジンの代役: 描画まわり. 何も描かない. 絵は名前だけの空のプレースホルダー.
using System;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        byte[] png;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        // 画像データはそのまま持つ (描画はしない)
        public bool LoadImage(byte[] data)
        {
            png = data;
            // Only a PNG header's width and height are read, other data leaves the size unchanged,
            // and any non-null array counts as success, while Unity decodes PNG and JPEG and
            // returns false on invalid data.
            if (data != null && data.Length > 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            return data != null;
        }
        /// <summary>
        /// Returns the loaded bytes as they are rather than encoding the pixels as Unity does.
        /// </summary>
        public byte[] EncodeToPNG() { return png ?? new byte[0]; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = 100f, name = texture != null ? texture.name : "" };
        }
        // シーンの代役が使う空のスプライト
        public static Sprite Placeholder(string name)
        {
            var tex = new Texture2D(4, 4) { name = name };
            var s = Create(tex, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        // material はこのレンダラーだけの複製 (Unity と同じく最初に触ったときに作る)
        [NonSerialized] Material own;
        public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
        public Material[] materials { get { return new[] { material }; } }
        public string sortingLayerName = "Default";
        public int sortingOrder;

        // カメラに映り始めた・映らなくなったことを知らせる (描画の後). 位置が映す範囲にあれば映る
        [NonSerialized] bool visible;
        internal static void UpdateVisibility()
        {
            var cameras = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
            foreach (var r in Object.FindObjectsOfType<Renderer>())
            {
                var p = r.transform.position;
                // Only the transform position is tested, while Unity tests the renderer's bounds.
                bool now = r.enabled && cameras.Any(c =>
                {
                    var v = c.WorldToViewportPoint(p);
                    return v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
                });
                if (now == r.visible) continue;
                r.visible = now;
                r.gameObject.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }
        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
        /// <summary>
        /// Always an orthographic projection over the whole screen's aspect with rect ignored,
        /// while Unity also supports perspective cameras.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x * 2f - 1f) * HalfWidth, c.y + (p.y * 2f - 1f) * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / HalfWidth * 0.5f + 0.5f, (p.y - c.y) / orthographicSize * 0.5f + 0.5f, p.z - c.z);
        }
    }

    // OnGUI は何も描かない
    public sealed class GUIStyle
    {
        public static GUIStyle none { get { return new GUIStyle(); } }
    }

    // OnGUI は 1 フレームに 1 度, 描画の知らせ (Repaint) の時だけ呼ばれる
    public enum EventType { Repaint = 7 }
    public sealed class Event
    {
        public static Event current { get { return new Event(); } }
        public EventType type { get { return EventType.Repaint; } }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
        /// <summary>
        /// Never reports a click, while Unity returns true when the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }

    public static class ScreenCapture
    {
        // 電話と同じく persistentDataPath に書く. 何も描かないので中身は 1 画素の PNG
        public static void CaptureScreenshot(string filename)
        {
            var path = System.IO.Path.Combine(Application.persistentDataPath, filename);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
        }
    }
}

namespace UnityEngine
{
    // アニメーションのコントローラー (アセット). 再生は Animator が受け持つ.
    public class RuntimeAnimatorController : Object { }
    public sealed class AnimatorOverrideController : RuntimeAnimatorController { }
}
