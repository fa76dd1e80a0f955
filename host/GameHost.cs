// ゲームの起動と操作. 設定 (保存フォルダ, サーバーの場所) を決め, ランキングのサーバーの代役を起こし, シーンの代役を登録して最初のシーン
// "Caution" を読み込み, 1/60 秒ずつフレームを回す. 打ち込まれたコマンド (wait, click, tap, swipe, hold, key,
// show, quit) を実行し, Debug.Log, シーンの読み込み, 鳴った音, 開いた URL, ネイティブ呼び出しを表示する.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The constructor resets static, process-wide state and then points it at dataDir and serverUrl,
/// so it must finish before Start runs any scene. Start subscribes the output handlers and loads
/// the first scene. Frames and Wait advance the game one step at a time. Execute parses one command
/// line and turns it into input presses, button presses or a Show listing. Stop raises the quit
/// broadcast, saves prefs and unsubscribes. Main wires these together over standard input.
/// </summary>
public class GameHost
{
    /// <summary>
    /// Every event handler and every command writes its report here as one line.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// Start sets this to true and Stop clears it. Frames, Execute and the Main loop all stop once
    /// it is false.
    /// </summary>
    public bool running { get; private set; }

    // debugMode: Caution の GameManager の isDebugMode (エディタでインスペクターの印を付けるのと同じ)
    public GameHost(string dataDir, string serverUrl, TextWriter output, bool debugMode = false)
    {
        // These resets clear static state that outlives any one host before the host applies its
        // own data folder and server URL.
        this.output = output;
        Player.Reset();
        Application.persistentDataPath = dataDir;
        PlayerPrefs.Unload();
        Input.ResetInternal();
        AndroidJavaObject.calls.Clear();
        Application.quitRequested = false;
        AssetBundleUtility.serverUrl = serverUrl;
        // ランキングのサーバーはこの機械の代役へ
        var ranking = RankingServer.Start(Path.Combine(dataDir, "ranking-server"));
        WebRequests.hostMap["https://ranking.example"] = ranking;
        WebRequests.hostMap["http://games.ranking.example"] = ranking;
        // Scenes must be registered before Start, which loads "Caution" by name. The debug flag is
        // set on that scene's class before it is ever loaded.
        Scenes.SceneList.RegisterAll();
        Scenes.Caution.debugMode = debugMode;
    }

    // stubs/server をこの機械のファイルとして指す URL
    public static string DefaultServerUrl()
    {
        for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
        {
            var server = Path.Combine(dir.FullName, "stubs", "server");
            if (Directory.Exists(server)) return new Uri(server + "/").AbsoluteUri;
        }
        throw new DirectoryNotFoundException("stubs/server");
    }

    public void Start()
    {
        // The handlers are subscribed before the first scene loads, so the logs, sounds and scene
        // events from loading Caution are printed too.
        Application.logMessageReceived += OnLog;
        SceneManager.sceneLoaded += OnSceneLoaded;
        Application.urlOpened += OnUrl;
        AndroidJavaObject.called += OnNative;
        AudioSource.played += OnSound;
        running = true;
        Player.LoadSceneNow("Caution", LoadSceneMode.Single);
    }

    public void Stop()
    {
        // The quit broadcast and the save happen only while running. A second Stop, such as the
        // one in Main after a quit command, only unsubscribes the handlers again, which does no
        // harm.
        if (running)
        {
            Player.Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }
        running = false;
        Application.logMessageReceived -= OnLog;
        SceneManager.sceneLoaded -= OnSceneLoaded;
        Application.urlOpened -= OnUrl;
        AndroidJavaObject.called -= OnNative;
        AudioSource.played -= OnSound;
    }

    void OnLog(string text, string stack, LogType type)
    {
        // LogType.Log prints as "log" and every other type prints as its lowercased name, such as
        // "warning: ...". An exception also prints its stack on the next line.
        output.WriteLine((type == LogType.Log ? "log" : type.ToString().ToLowerInvariant()) + ": " + text);
        if (type == LogType.Exception) output.WriteLine(stack);
    }
    void OnSceneLoaded(Scene scene, LoadSceneMode mode) { output.WriteLine("scene: " + scene.name + (mode == LoadSceneMode.Additive ? " (additive)" : "")); }
    void OnUrl(string url) { output.WriteLine("url: " + url); }
    void OnNative(string call) { output.WriteLine("native: " + call); }
    void OnSound(string clip) { output.WriteLine("sound: " + clip); }

    public void Frames(int count)
    {
        // The loop checks running before each frame, so a quit requested during a long wait ends
        // the remaining frames at once.
        for (int i = 0; i < count && running; i++)
        {
            Player.Frame();
            if (Application.quitRequested) { output.WriteLine("quit"); Stop(); }
        }
    }

    /// <summary>
    /// The seconds are rounded to whole frames and there is always at least one. With a step of
    /// 1/60, 0.5 s gives 30 frames, and 0.001 s rounds to 0 and is raised to 1.
    /// </summary>
    public void Wait(float seconds) { Frames(Mathf.Max(1, Mathf.RoundToInt(seconds / Time.frameStep))); }

    // 1 行のコマンドを実行する. 終了したら false
    public bool Execute(string line)
    {
        // The line splits only at the first space. "hold Canvas/Big Button 2" gives the command
        // "hold" and the argument "Canvas/Big Button 2". A blank line gives "", and that case does
        // nothing.
        var parts = line.Trim().Split(new[] { ' ' }, 2);
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "": break;
            case "wait":
                float s;
                // The invariant culture makes "0.5" parse the same way whatever the machine's
                // locale is.
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out s)) Wait(s);
                else output.WriteLine("usage: wait <seconds>");
                break;
            case "click": Click(arg); break;
            case "tap":
                // The press and the release each get their own frame, so the game sees a down
                // frame and then an up frame at the screen centre.
                Input.Press(new Vector2(Screen.width / 2f, Screen.height / 2f));
                Frames(1);
                Input.Release();
                Frames(1);
                break;
            case "swipe": Swipe(arg); break;
            case "hold": Hold(arg); break;
            case "key":
                // Escape is the only key accepted. Any other argument prints the usage and sends
                // no input.
                if (arg != "escape") { output.WriteLine("usage: key escape"); break; }
                Input.KeyPress(KeyCode.Escape);
                Frames(1);
                Input.KeyRelease(KeyCode.Escape);
                Frames(1);
                break;
            case "show": Show(); break;
            case "quit": Stop(); break;
            default: output.WriteLine("commands: wait <seconds>, click <name or path>, tap, swipe up|down|left|right, hold <name or path> <seconds>, key escape, show, quit"); break;
        }
        // After a quit command, or a quit the game itself requested during the frames above, this
        // returns false.
        return running;
    }

    // 同じパスのものが並ぶときは "パス#n" で n 番目 (1 から)
    static T Target<T>(string target) where T : Component
    {
        // Only a '#' after the first character counts, and the text after it must parse as an
        // integer to be the 1-based index. "Canvas/Button#2" picks the second match of
        // "Canvas/Button". If the parse fails, n becomes 0 and the whole string is the path, and
        // Math.Max turns 0 or any negative index into the first match. Matches are counted in the
        // order FindObjectsOfType returns them, the same order Show uses.
        var at = target.LastIndexOf('#');
        int n = 1;
        var path = at > 0 && int.TryParse(target.Substring(at + 1), out n) ? target.Substring(0, at) : target;
        return UnityEngine.Object.FindObjectsOfType<T>().Where(b => PathOf(b.transform) == path).Skip(Math.Max(n, 1) - 1).FirstOrDefault();
    }

    void Click(string target)
    {
        // When Press returns false, no frame is advanced, so the game state stays as it was.
        var button = Target<Button>(target);
        if (button == null) { output.WriteLine("click: no button " + target); return; }
        if (!button.Press()) { output.WriteLine("click: " + target + " is not interactable"); return; }
        Frames(1);
    }

    void Swipe(string direction)
    {
        // Any direction other than the four words gives Vector2.zero, and that value selects the
        // usage message.
        var d = direction == "up" ? Vector2.up : direction == "down" ? Vector2.down : direction == "left" ? Vector2.left : direction == "right" ? Vector2.right : Vector2.zero;
        if (d == Vector2.zero) { output.WriteLine("usage: swipe up|down|left|right"); return; }
        var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Input.Press(start);
        Frames(1);
        // Three moves of 100 px each, one frame apiece, end the drag 300 px from the centre. The
        // whole swipe takes five frames.
        for (int i = 1; i <= 3; i++) { Input.Move(start + d * (100f * i)); Frames(1); }
        Input.Release();
        Frames(1);
    }

    // そのものの EventTrigger を押したまま時間を進めて離す (長押し)
    void Hold(string arg)
    {
        // The split is at the last space, so a path may contain spaces. "Canvas/Big Button 1.5"
        // gives the path "Canvas/Big Button" and 1.5 seconds.
        var at = arg.LastIndexOf(' ');
        float s;
        if (at < 0 || !float.TryParse(arg.Substring(at + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out s)) { output.WriteLine("usage: hold <name or path> <seconds>"); return; }
        var path = arg.Substring(0, at).Trim();
        var trigger = Target<EventTrigger>(path);
        if (trigger == null) { output.WriteLine("hold: no EventTrigger " + path); return; }
        // The press passes the trigger itself along with the screen centre. It is held for the
        // whole Wait and released one frame before the command ends.
        Input.Press(new Vector2(Screen.width / 2f, Screen.height / 2f), trigger);
        Wait(s);
        Input.Release();
        Frames(1);
    }

    /// <summary>
    /// The names are joined from the root down with "/", for example "Canvas/Panel/OK".
    /// </summary>
    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    // RectMask2D の矩形の外にあるものは見えない
    static bool Masked(Transform t)
    {
        // The local positions are summed going up the tree. At each parent that has a RectMask2D,
        // the running sum is the object's position in that parent's space. It is tested against
        // the rect built from sizeDelta and pivot. For a 200x100 rect with pivot 0.5, x must lie
        // in [-100, 100] and y in [-50, 50], so an offset of x = 120 counts as masked. Scale and
        // rotation are not used.
        var offset = Vector3.zero;
        for (; t.parent != null; t = t.parent)
        {
            offset += t.localPosition;
            if (t.parent.GetComponent<RectMask2D>() == null) continue;
            var rect = t.parent.GetComponent<RectTransform>();
            var min = new Vector2(-rect.sizeDelta.x * rect.pivot.x, -rect.sizeDelta.y * rect.pivot.y);
            if (offset.x < min.x || offset.y < min.y || offset.x > min.x + rect.sizeDelta.x || offset.y > min.y + rect.sizeDelta.y) return true;
        }
        return false;
    }

    void Show()
    {
        output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // This counts the printings of each path within the current section. The first printing
        // shows the plain path and later ones show "path#n". It is cleared between sections, so
        // each kind numbers from 1.
        var seen = new System.Collections.Generic.Dictionary<string, int>();
        Func<Transform, string> name = t =>
        {
            var path = PathOf(t);
            int n;
            seen[path] = n = seen.TryGetValue(path, out n) ? n + 1 : 1;
            return n > 1 ? path + "#" + n : path;
        };
        // A text is listed only if it is active, enabled and inside every RectMask2D above it.
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled && !Masked(t.transform)))
            output.WriteLine("  text " + name(text.transform) + ": " + text.text);
        // 数字の絵は左から読む
        // (NumberImage が桁の絵を替える並びも. 桁それぞれが NumberImage のものは除く)
        var numbers = UnityEngine.Object.FindObjectsOfType<MakeNumModule>().Cast<Component>()
            .Concat(UnityEngine.Object.FindObjectsOfType<NumberImage>().Where(n => n.GetComponent<Image>() == null)).ToArray();
        // The digit sprite names under each display are joined in world x order. A digit image
        // with no sprite adds nothing.
        foreach (var number in numbers)
            output.WriteLine("  number " + PathOf(number.transform) + ": " + string.Concat(number.GetComponentsInChildren<Image>()
                .OrderBy(i => i.transform.position.x).Select(i => i.sprite != null ? i.sprite.name : "")));
        // ボタンは見えている絵の名前も出す
        seen.Clear();
        // The name is taken before the mask check, so a masked button still uses up its #n. This
        // keeps the numbers shown for visible buttons in line with the order Target counts in.
        foreach (var b in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            var label = name(b.transform);
            var image = b.GetComponent<Image>();
            if (!Masked(b.transform))
                output.WriteLine("  button " + label + (image != null && image.sprite != null ? ": " + image.sprite.name : "") + (b.interactable && b.enabled ? "" : " (disabled)"));
        }
        // ボタンでない絵 (数字として読んだ桁の絵は除く)
        seen.Clear();
        // Any image that is read as a digit of a number display is left out of the plain image
        // list below.
        var digits = numbers.SelectMany(n => n.GetComponentsInChildren<Image>()).ToArray();
        foreach (var image in UnityEngine.Object.FindObjectsOfType<Image>())
            if (image.isActiveAndEnabled && image.sprite != null && image.GetComponent<Button>() == null && !digits.Contains(image) && !Masked(image.transform))
                output.WriteLine("  image " + name(image.transform) + ": " + image.sprite.name);
    }

    public static int Main(string[] args)
    {
        // UTF-8 without a byte-order mark lets non-ASCII text from the game print, and no mark
        // appears before the first line.
        Console.OutputEncoding = new System.Text.UTF8Encoding(false);
        // "--debug" may appear anywhere and is removed first. The remaining args are the data
        // folder (default ./save) and the server URL (default DefaultServerUrl).
        bool debug = args.Contains("--debug");
        args = args.Where(a => a != "--debug").ToArray();
        string data = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "save");
        string server = args.Length > 1 ? args[1] : DefaultServerUrl();
        var host = new GameHost(data, server, Console.Out, debug);
        host.Start();
        string line;
        // Lines are read until a quit or the end of input. The Stop after the loop is harmless if
        // a quit already stopped the host.
        while (host.running && (line = Console.ReadLine()) != null)
            host.Execute(line);
        host.Stop();
        return 0;
    }
}
