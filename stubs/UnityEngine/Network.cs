// Unity エンジンの代役: WWW, WWWForm, AssetBundle, AssetBundleManifest, Caching, JsonUtility.
// 通信は本物の file:// と http の GET/POST. ソースに書かれたホストは hostMap で
// この機械 (stubs/server) に振り向け, それ以外の外のホストには出て行かない.
// アセットバンドルは stubs/server に置いたテキストのファイル: "@asset 名前 種類" の行で区切った資産の並び.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)).ToArray())); }
        }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
    }

    public static class WebRequests
    {
        // "https://ranking.example" → "http://127.0.0.1:8080" のような振り向け
        public static readonly Dictionary<string, string> hostMap = new Dictionary<string, string>();
        public static event Action<string, string> requested;

        internal static string Map(string url)
        {
            foreach (var p in hostMap)
                if (url.StartsWith(p.Key, StringComparison.OrdinalIgnoreCase)) return p.Value + url.Substring(p.Key.Length);
            return url;
        }

        static bool IsLocal(Uri uri)
        {
            return uri.IsFile || uri.IsLoopback;
        }

        // 通信を最後まで行い, (データ, エラー) を返す
        internal static byte[] Fetch(string url, byte[] postData, Dictionary<string, string> headers, out string error)
        {
            error = null;
            var mapped = Map(url);
            if (requested != null) requested(postData == null ? "GET" : "POST", mapped);
            Uri uri;
            if (!Uri.TryCreate(mapped, UriKind.Absolute, out uri)) { error = "Malformed URL"; return new byte[0]; }
            if (!IsLocal(uri)) { error = "Cannot resolve destination host"; return new byte[0]; }
            try
            {
                if (uri.IsFile)
                {
                    if (!File.Exists(uri.LocalPath)) { error = "Cannot connect to destination host"; return new byte[0]; }
                    return File.ReadAllBytes(uri.LocalPath);
                }
                var req = (HttpWebRequest)WebRequest.Create(uri);
                req.Timeout = 10000;
                req.Proxy = null;
                if (postData != null)
                {
                    req.Method = "POST";
                    req.ContentType = headers != null && headers.ContainsKey("Content-Type") ? headers["Content-Type"] : "application/x-www-form-urlencoded";
                    using (var s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
                }
                using (var resp = (HttpWebResponse)req.GetResponse())
                using (var s = resp.GetResponseStream())
                using (var ms = new MemoryStream())
                {
                    s.CopyTo(ms);
                    return ms.ToArray();
                }
            }
            catch (WebException ex)
            {
                var resp = ex.Response as HttpWebResponse;
                error = resp != null ? (int)resp.StatusCode + " " + resp.StatusDescription : "Cannot connect to destination host";
                return new byte[0];
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] data;
        readonly string err;
        AssetBundle bundle;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        /// <summary>
        /// The whole transfer finishes inside this constructor, so isDone is always true and
        /// keepWaiting always false, and a yield on the object never waits; Unity's WWW downloads
        /// in the background and stays not done until later frames.
        /// </summary>
        WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            data = WebRequests.Fetch(url, postData, headers, out err);
        }

        WWW(string url, Hash128 hash)
        {
            this.url = url;
            var path = Caching.PathFor(url, hash);
            if (File.Exists(path)) { data = File.ReadAllBytes(path); return; }
            data = WebRequests.Fetch(url, null, null, out err);
            if (err == null) { Directory.CreateDirectory(Path.GetDirectoryName(path)); File.WriteAllBytes(path, data); }
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url, hash); }

        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get { return err; } }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public override bool keepWaiting { get { return false; } }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && err == null) bundle = AssetBundle.LoadFromMemory(data, Path.GetFileName(new Uri(WebRequests.Map(url)).LocalPath));
                return bundle;
            }
        }
        public void Dispose() { }
    }

    public static class Caching
    {
        static string Root { get { return Path.Combine(Application.temporaryCachePath, "bundles"); } }
        internal static string PathFor(string url, Hash128 hash) { return Path.Combine(Root, Path.GetFileName(url) + "_" + hash); }

        [Obsolete("Caching.ready has been deprecated.")]
        public static bool ready { get { return true; } }
        public static bool ClearCache()
        {
            if (AssetBundle.loaded.Count > 0) return false;
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
            return true;
        }
        public static bool IsVersionCached(string url, Hash128 hash) { return File.Exists(PathFor(url, hash)); }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class AssetBundleManifest : Object
    {
        readonly Dictionary<string, Hash128> hashes = new Dictionary<string, Hash128>();
        readonly Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();

        // 1 行に "バンドル名 ハッシュ [依存するバンドル...]"
        internal AssetBundleManifest(string text)
        {
            foreach (var line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                hashes[parts[0]] = Hash128.Parse(parts[1]);
                dependencies[parts[0]] = parts.Skip(2).ToArray();
            }
        }
        public Hash128 GetAssetBundleHash(string assetBundleName) { Hash128 h; return hashes.TryGetValue(assetBundleName, out h) ? h : default(Hash128); }
        public string[] GetAllDependencies(string assetBundleName)
        {
            var result = new List<string>();
            var todo = new Stack<string>(GetDirectDependencies(assetBundleName));
            while (todo.Count > 0)
            {
                var d = todo.Pop();
                if (result.Contains(d)) continue;
                result.Add(d);
                foreach (var x in GetDirectDependencies(d)) todo.Push(x);
            }
            return result.ToArray();
        }
        string[] GetDirectDependencies(string assetBundleName) { string[] d; return dependencies.TryGetValue(assetBundleName, out d) ? d : new string[0]; }
    }

    public sealed class AssetBundle : Object
    {
        internal static readonly Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();
        // プレハブなどの資産はシーンの代役が "バンドル名/資産名" で登録する
        static readonly Dictionary<string, Func<Object>> builders = new Dictionary<string, Func<Object>>();
        public static void RegisterAsset(string bundleName, string assetName, Func<Object> build) { builders[bundleName + "/" + assetName] = build; }

        readonly Dictionary<string, KeyValuePair<string, string>> entries = new Dictionary<string, KeyValuePair<string, string>>();
        readonly Dictionary<string, Object> made = new Dictionary<string, Object>();

        AssetBundle(string bundleName, string text)
        {
            name = bundleName;
            var blocks = ("\n" + text.Replace("\r\n", "\n")).Split(new[] { "\n@asset " }, StringSplitOptions.None).Skip(1);
            foreach (var block in blocks)
            {
                int nl = block.IndexOf('\n');
                var head = (nl < 0 ? block : block.Substring(0, nl)).Trim().Split(' ');
                var body = nl < 0 ? "" : block.Substring(nl + 1);
                entries[head[0]] = new KeyValuePair<string, string>(head.Length > 1 ? head[1] : "text", body.TrimEnd('\n').Replace("\n", "\r\n"));
            }
        }

        internal static AssetBundle LoadFromMemory(byte[] binary, string bundleName)
        {
            if (loaded.ContainsKey(bundleName))
            {
                Debug.LogError("The AssetBundle '" + bundleName + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            var text = Encoding.UTF8.GetString(binary);
            if (!text.StartsWith("@asset ")) { Debug.LogError("Failed to decompress data for the AssetBundle '" + bundleName + "'."); return null; }
            var b = new AssetBundle(bundleName, text);
            loaded[bundleName] = b;
            return b;
        }

        public Object LoadAsset(string assetName) { return LoadAsset(assetName, typeof(Object)); }
        Object LoadAsset(string assetName, Type type)
        {
            if (destroyed) return null;
            KeyValuePair<string, string> e;
            if (!entries.TryGetValue(assetName, out e)) return null;
            Object o;
            if (!made.TryGetValue(assetName, out o) || !o)
            {
                o = Make(assetName, e.Key, e.Value);
                made[assetName] = o;
            }
            var sprite = o as Sprite;
            if (sprite != null && type == typeof(Texture2D)) return sprite.texture;
            return o != null && type.IsInstanceOfType(o) ? o : null;
        }

        Object Make(string assetName, string kind, string body)
        {
            Object o;
            switch (kind)
            {
                case "manifest": o = new AssetBundleManifest(body); break;
                case "sprite": o = Sprite.Placeholder(assetName); break;
                case "texture": o = Sprite.Placeholder(assetName).texture; break;
                case "animator": o = new AnimatorOverrideController(); break;
                case "text": o = new TextAsset(body); break;
                default:
                    Func<Object> build;
                    if (!builders.TryGetValue(name + "/" + assetName, out build))
                    {
                        Debug.LogError("asset " + name + "/" + assetName + " has no builder");
                        return null;
                    }
                    o = Player.BuildAsset(build);
                    break;
            }
            o.name = assetName;
            return o;
        }

        public AssetBundleRequest LoadAssetAsync(string assetName, Type type)
        {
            // The asset is loaded before the request is returned, so isDone is already true; in
            // Unity an asynchronous load usually completes on a later frame.
            var r = new AssetBundleRequest { asset = LoadAsset(assetName, type) };
            r.Complete();
            return r;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in made.Values) if (o) o.destroyed = true;
            loaded.Remove(name);
            destroyed = true;
        }
    }

    // JsonUtility: Unity と同じくシリアライズされるフィールド (public か [SerializeField]) を JSON にする
    public static class JsonUtility
    {
        class FieldResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Object.SerializedFields(objectType).Cast<System.Reflection.MemberInfo>().ToList();
            }
            protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, Newtonsoft.Json.MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms);
                p.Readable = true; p.Writable = true;
                return p;
            }
        }
        static readonly Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace,
        };

        /// <summary>
        /// Serialization goes through Newtonsoft.Json over the chosen fields, so values Unity's
        /// JsonUtility leaves out, such as a Dictionary field, appear in the output here, and
        /// FromJson with an array type parses a top-level JSON array that Unity rejects.
        /// </summary>
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj, settings);
        }
        public static T FromJson<T>(string json)
        {
            if (json == null) throw new ArgumentNullException("json");
            if (json.Trim() == "") return default(T);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}

namespace UnityEngine.Networking
{
    // VersionCheck が using している名前空間. スクリプトは UnityWebRequest を呼ばず, WWW を使う.
    public class UnityWebRequest { }
}
