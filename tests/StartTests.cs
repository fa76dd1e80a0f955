/*
 * Drives the Start scene through the Play harness and checks what it does while loading: the gauge
 * fills as asset bundles download, the main background music starts, and the buttons unlock. It
 * also checks that the user ID and tutorial state persist across a restart, and that cache
 * clearing leads to a fresh download. Most tests advance to Start and run "wait 1" before
 * asserting, so they assume one second is enough for every download to finish. The last test
 * serves a temporary copy of the default stub server without the "hoi" bundle to reach the error
 * path, then restores the file to check recovery.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Finds a UI Button under Canvas by its path. If the object cannot be found, GetComponent is
    /// called on null and the test fails with an exception instead of an assertion message.
    /// </summary>
    static Button Button(string name) { return GameObject.Find("Canvas/" + name).GetComponent<Button>(); }

    [Fact]
    public void DownloadsBundlesStartsMusicAndUnlocksButtons()
    {
        using (var play = new Play().UntilScene("Start"))
        {
            // One frame after the scene opens, the downloads are still running, so the start
            // button is locked and the gauge is below full.
            play.host.Frames(1);
            Assert.False(Button("StartButton").interactable);
            var gauge = GameObject.Find("Canvas/Gauge").GetComponent<Image>();
            Assert.True(gauge.fillAmount < 1f);

            // After one second, every bundle in the Start scene's list must be downloaded, the
            // gauge full, the main BGM playing and logged, both buttons unlocked and the Loading
            // object gone.
            play.Run("wait 1");
            Assert.Equal(1f, gauge.fillAmount);
            foreach (var bundle in Scenes.Start.Bundles)
                Assert.True(AssetBundleManager.instance.IsDownloaded(bundle), bundle);
            Assert.NotNull(AudioManager.instance);
            Assert.True(AudioManager.instance.IsPlayingBGM("00_main"));
            Assert.Contains("sound: 00_main", play.Output);
            Assert.True(Button("StartButton").interactable && Button("CacheClearButton").interactable);
            Assert.Null(GameObject.Find("Canvas/Loading"));
            Assert.Equal("1.0", GameObject.Find("Canvas/VersionText").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void UserIdIsMadeOnceKeptAndEndsTheTutorialOnNextLaunch()
    {
        // On a fresh save the first launch makes an ID above 100000 and sets the state to
        // FIRST_TIME, but nothing is stored under TutorialState yet, so the -1 default comes back.
        var play = new Play().UntilScene("Start").Run("wait 1");
        uint id = GameManager.instance.userID;
        Assert.True(id > 100000);
        Assert.Equal(GameManager.TUTORIAL_STATE.FIRST_TIME, GameManager.instance.tutorialState);
        Assert.Equal(-1, SaveManager.Instance.GetInt("TutorialState", -1));

        // Restart keeps the save, so the same ID returns and this launch stores 1 as TUTORIAL_END.
        // The play is disposed by hand because the variable was reassigned.
        play = play.Restart().UntilScene("Start").Run("wait 1");
        Assert.Equal(id, GameManager.instance.userID);
        Assert.Equal(GameManager.TUTORIAL_STATE.TUTORIAL_END, GameManager.instance.tutorialState);
        Assert.Equal(1, SaveManager.Instance.GetInt("TutorialState", -1));
        play.Dispose();
    }

    [Fact]
    public void StartButtonLoadsInit()
    {
        // There is no Assert here; reaching Init through UntilScene after the click is the whole
        // expectation.
        using (var play = new Play().UntilScene("Start").Run("wait 1", "click Canvas/StartButton"))
        {
            play.UntilScene("Init");
        }
    }

    [Fact]
    public void CacheClearUnloadsAndDownloadsAgainFromCaution()
    {
        using (var play = new Play().UntilScene("Start").Run("wait 1"))
        {
            // The cache lookup pairs the download path plus the bundle name with the manifest
            // hash, so it checks for that exact version of "music".
            var manifest = AssetBundleManager.instance.assetBundleManifest;
            string url = AssetBundleUtility.GetDownloadPath() + "music";
            Assert.True(Caching.IsVersionCached(url, manifest.GetAssetBundleHash("music")));

            // Clearing drops the bundle from the manager and from Unity's cache at once; the game
            // then passes through Caution back to Start, which downloads it again.
            play.Run("click Canvas/CacheClearButton");
            Assert.False(AssetBundleManager.instance.IsDownloaded("music"));
            Assert.False(Caching.IsVersionCached(url, manifest.GetAssetBundleHash("music")));
            play.UntilScene("Caution").UntilScene("Start").Run("wait 1");
            Assert.True(AssetBundleManager.instance.IsDownloaded("music"));
            Assert.True(Caching.IsVersionCached(url, manifest.GetAssetBundleHash("music")));
            // The success log line is written once per download, so two matches stand for the
            // first launch and the download after clearing.
            Assert.Equal(2, Regex.Matches(play.Output, "music下载成功").Count);
            Assert.True(Button("StartButton").interactable);
        }
    }

    [Fact]
    public void AFailedBundleShowsTheErrorAndCacheClearDownloadsItAgain()
    {
        // "hoi" の無いサーバー
        string stubs = new Uri(GameHost.DefaultServerUrl()).LocalPath, server = Path.Combine(Path.GetTempPath(), "game-test-server-" + Guid.NewGuid().ToString("N"));
        // Copies every stub file except "hoi" and keeps its relative path. This relies on stubs
        // ending in a separator: with stubs "/srv/stubs/" (length 11) and f
        // "/srv/stubs/Android/a", Substring(10) gives "/Android/a", which is then appended to
        // server.
        foreach (var f in Directory.GetFiles(stubs, "*", SearchOption.AllDirectories).Where(f => Path.GetFileName(f) != "hoi"))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(server + f.Substring(stubs.Length - 1)));
            File.Copy(f, server + f.Substring(stubs.Length - 1));
        }
        try
        {
            // The trailing slash makes the temp directory a base URL that bundle names are
            // appended to.
            using (var play = new Play(new Uri(server + "/").AbsoluteUri).UntilScene("Start").Run("wait 1"))
            {
                // The missing bundle shows an ErrorCanvas instance and leaves "hoi" not
                // downloaded.
                Assert.NotNull(GameObject.Find("ErrorCanvas(Clone)"));
                Assert.False(AssetBundleManager.instance.IsDownloaded("hoi"));
                // やり直してもまた失敗する: エラーを出し, ほかのバンドルは揃ってボタンが押せる
                play.Run("click Canvas/CacheClearButton").UntilScene("Caution").UntilScene("Start").Run("wait 1");
                Assert.NotNull(GameObject.Find("ErrorCanvas(Clone)"));
                Assert.True(Button("StartButton").interactable);
                // サーバーが直ればやり直しで揃う
                File.Copy(Path.Combine(stubs, "Android", "hoi"), Path.Combine(server, "Android", "hoi"));
                play.Run("click Canvas/CacheClearButton").UntilScene("Caution").UntilScene("Start").Run("wait 1");
                Assert.True(AssetBundleManager.instance.IsDownloaded("hoi"));
                Assert.Null(GameObject.Find("ErrorCanvas(Clone)"));
                Assert.DoesNotContain("exception", play.Output);
            }
        }
        finally { Directory.Delete(server, true); }
    }
}
