/*
 * Checks the launch path from the Caution scene: the one-time privacy and ad calls, and the
 * version check against the server followed by the switch to Start after four seconds. It also
 * covers an unreachable server, SaveManager's encrypted values and backups across a restart, and
 * the fade of GameManager.LoadScene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CautionTests
{
    [Fact]
    public void FirstLaunchShowsPrivacyAndPRAdsOnlyOnce()
    {
        var play = new Play().Run("wait 0.1");
        Assert.Contains("showPrivacy()", AndroidJavaObject.calls);
        Assert.Contains("prads(True)", AndroidJavaObject.calls);

        // After Restart the call list holds nothing, so neither call repeats on a later launch.
        play = play.Restart().Run("wait 0.1");
        Assert.Empty(AndroidJavaObject.calls);
        play.Dispose();
    }

    [Fact]
    public void VersionCheckReadsServerThenStartLoadsAfterFourSeconds()
    {
        using (var play = new Play())
        {
            play.Run("wait 1");
            Assert.Equal("1.0", GameManager.instance.ApplicationVersion);
            Assert.Equal(Application.version, GameManager.instance.BeforeApplicationVersion);
            Assert.Equal("Caution", SceneManager.GetActiveScene().name);
            // One plus four seconds passes the four-second delay, and Start is then the active
            // scene.
            play.Run("wait 4");
            Assert.Equal("Start", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void UnreachableServerShowsErrorAndStays()
    {
        // A file URL to a path that does not exist makes the version request fail; six seconds
        // passes the four-second mark, yet Start is never loaded.
        using (var play = new Play("file:///nonexistent-server/"))
        {
            play.Run("wait 6");
            Assert.NotNull(GameObject.Find("ErrorCanvas(Clone)"));
            Assert.False(VersionCheck.isLoading);
            Assert.Equal("Caution", SceneManager.GetActiveScene().name);
            Assert.DoesNotContain("scene: Start", play.Output);
        }
    }

    [Fact]
    public void SaveManagerEncryptsAndKeepsValuesAcrossRestart()
    {
        var play = new Play().Run("wait 0.1");
        SaveManager.Instance.SetInt("fish", 1234);
        SaveManager.Instance.SetString("name", "たま", true);
        // The stored string must not contain the plain number, and passing true writes the same
        // stored string under the key with Backup appended.
        Assert.DoesNotContain("1234", PlayerPrefs.GetString("fish"));
        Assert.Equal(PlayerPrefs.GetString("name"), PlayerPrefs.GetString("nameBackup"));
        SaveManager.Instance.Save();
        play.Run("wait 0.1");

        play = play.Restart().Run("wait 0.1");
        Assert.Equal(1234, SaveManager.Instance.GetInt("fish", 0));
        Assert.Equal("たま", SaveManager.Instance.GetString("name", ""));
        Assert.Equal(7, SaveManager.Instance.GetInt("missing", 7));
        // 消えた値はバックアップから読む
        SaveManager.Instance.DeleteKey("name");
        Assert.Equal("たま", SaveManager.Instance.GetString("name", "", true));
        // Without the flag the deleted key gives back the default "".
        Assert.Equal("", SaveManager.Instance.GetString("name", ""));
        play.Dispose();
    }

    [Fact]
    public void LoadSceneFadesKeepsManagersAndIgnoresSecondCall()
    {
        using (var play = new Play())
        {
            Player.RegisterScene("Other", () => new GameObject("OtherObject"));
            play.Run("wait 0.1");
            var save = SaveManager.Instance;
            GameManager.instance.LoadScene("Start", 0.5f);
            // The second call arrives while the first fade runs and is ignored: at 0.3 s the fade
            // is on and Caution remains, and by 0.8 s Start is active, not Other.
            GameManager.instance.LoadScene("Other", 0.5f);
            play.Run("wait 0.3");
            Assert.True(FadeManager.instance.isFading);
            Assert.Equal("Caution", SceneManager.GetActiveScene().name);
            play.Run("wait 0.5");
            Assert.Equal("Start", SceneManager.GetActiveScene().name);
            Assert.Null(GameObject.Find("CautionMain"));
            // SaveManager, GameManager and ManagerList survive the scene change, the SaveManager
            // as the very same object.
            Assert.True(save == SaveManager.Instance && save != null);
            Assert.NotNull(GameManager.instance);
            Assert.NotNull(ManagerList.instance);
            play.Run("wait 1");
            Assert.False(FadeManager.instance.isFading);
            Assert.Equal("Start", SceneManager.GetActiveScene().name);
        }
    }
}
