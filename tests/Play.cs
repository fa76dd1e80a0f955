// テストの土台: 新しい保存フォルダでホストを起動し, コマンドを実行して出力を集める.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Wraps one GameHost that runs in a data folder and writes everything it reports into the shared
/// StringWriter.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string dataDir;
    readonly StringWriter output = new StringWriter();
    public GameHost host { get; private set; }

    public Play(string serverUrl = null, string dataDir = null, bool debugMode = false)
    {
        // Without a dataDir, each Play gets a fresh folder under the temp path, named with a
        // dash-free GUID. Passing an existing folder lets a new host reuse its save.
        this.dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        host = new GameHost(this.dataDir, serverUrl ?? GameHost.DefaultServerUrl(), output, debugMode);
        host.Start();
    }

    // 同じ保存フォルダでアプリを起動し直す
    public Play Restart(bool debugMode = false)
    {
        // The host is stopped before the new one starts on the same folder. The returned Play has
        // its own empty output, so earlier lines are not carried over.
        host.Stop();
        return new Play(null, dataDir, debugMode);
    }

    public string Output { get { return output.ToString(); } }

    public Play Run(params string[] commands)
    {
        // Commands run in order on the host, and the method returns this so calls can be chained.
        foreach (var c in commands) host.Execute(c);
        return this;
    }

    // そのシーンが読み込まれるまでフレームを進める (最大 20 秒)
    public Play UntilScene(string name)
    {
        for (int i = 0; i < 1200 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != name; i++) host.Frames(1);
        // On failure, the message includes all output collected so far.
        Assert.True(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == name, "not in " + name + ":\n" + Output);
        return this;
    }

    // チュートリアルを終え, 今日のログインボーナスとミッションを済ませた保存から Main に入る.
    // before は保存の後, Init のマネージャーが揃ったところで呼ばれる. debugMode はホストの --debug
    public static Play ToMain(Action<SaveManager> save = null, Action before = null, bool debugMode = false)
    {
        // This first host only serves as a place to write the save. Restart then boots the game
        // fresh from that save.
        var play = new Play();
        var s = SaveManager.Instance;
        s.SetInt("TutorialState", 1);
        PlayerPrefs.SetString("LOGINDAY", DateTime.Today.ToString());
        for (int i = 0; i < 3; i++)
        {
            // Missions 0 to 2 get mission IDs and difficulties 0, 1 and 2.
            s.SetInt("Mission:[" + i + "]MissonID", i);
            s.SetInt("Mission:[" + i + "]Difficulty", i);
        }
        if (save != null) save(s);
        s.Save();
        play = play.Restart(debugMode).UntilScene("Start").Run("wait 1", "click Canvas/StartButton").UntilScene("Init");
        if (before != null) before();
        return play.UntilScene("Main").Run("wait 1");
    }

    // ウチネコが 1 匹いる保存
    public static readonly string[] UtinekoParts = { "color02_s01", "pattern01_s01", "mouth02", "eye01" };
    public static void SaveOneUtineko(SaveManager s)
    {
        s.SetInt("utinekoCount", 1);
        string[] keys = { "utinekoColor0", "utinekoPattern0", "utinekoMouth0", "utinekoEye0" };
        // Each key is paired by index with UtinekoParts, for example utinekoEye0 = "eye01".
        for (int i = 0; i < 4; i++) PlayerPrefs.SetString(keys[i], UtinekoParts[i]);
        PlayerPrefs.SetString("utinekoName0", "こむぎ");
        PlayerPrefs.SetString("utinekoSe0", "mew02");
    }

    // 玉之丞の服 (outfit は "tama001" など) を 1 つ持って着ている保存
    public static void WearTamaOutfit(SaveManager s, string outfit)
    {
        // Substring(4) drops the first four characters, so "tama001" sets the key "Neko[0]001".
        s.SetInt("Neko[0]" + outfit.Substring(4), 1);
        PlayerPrefs.SetString("Equip0", outfit);
    }

    public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    public static GameObject Obj(string path) { return GameObject.Find(path); }
    public static string Text(string path) { return Obj(path).GetComponent<UnityEngine.UI.Text>().text; }
    public static string SpriteOf(string path) { return Obj(path).GetComponent<UnityEngine.UI.Image>().sprite.name; }

    public void Dispose()
    {
        host.Stop();
        // The folder is deleted recursively, which removes the save shared through Restart.
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }
}
