using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    static Button Button(string name) { return GameObject.Find("Canvas/" + name).GetComponent<Button>(); }

    [Fact]
    public void DownloadsBundlesStartsMusicAndUnlocksButtons()
    {
        using (var play = new Play().UntilScene("Start"))
        {
            play.host.Frames(1);
            Assert.False(Button("StartButton").interactable);
            var gauge = GameObject.Find("Canvas/Gauge").GetComponent<Image>();
            Assert.True(gauge.fillAmount < 1f);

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
        var play = new Play().UntilScene("Start").Run("wait 1");
        uint id = GameManager.instance.userID;
        Assert.True(id > 100000);
        Assert.Equal(GameManager.TUTORIAL_STATE.FIRST_TIME, GameManager.instance.tutorialState);
        Assert.Equal(-1, SaveManager.Instance.GetInt("TutorialState", -1));

        play = play.Restart().UntilScene("Start").Run("wait 1");
        Assert.Equal(id, GameManager.instance.userID);
        Assert.Equal(GameManager.TUTORIAL_STATE.TUTORIAL_END, GameManager.instance.tutorialState);
        Assert.Equal(1, SaveManager.Instance.GetInt("TutorialState", -1));
        play.Dispose();
    }

    [Fact]
    public void StartButtonLoadsInit()
    {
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
            var manifest = AssetBundleManager.instance.assetBundleManifest;
            string url = AssetBundleUtility.GetDownloadPath() + "music";
            Assert.True(Caching.IsVersionCached(url, manifest.GetAssetBundleHash("music")));

            play.Run("click Canvas/CacheClearButton");
            Assert.False(AssetBundleManager.instance.IsDownloaded("music"));
            Assert.False(Caching.IsVersionCached(url, manifest.GetAssetBundleHash("music")));
            play.UntilScene("Caution").UntilScene("Start").Run("wait 1");
            Assert.True(AssetBundleManager.instance.IsDownloaded("music"));
            Assert.True(Caching.IsVersionCached(url, manifest.GetAssetBundleHash("music")));
            Assert.Equal(2, Regex.Matches(play.Output, "music下载成功").Count);
            Assert.True(Button("StartButton").interactable);
        }
    }
}
