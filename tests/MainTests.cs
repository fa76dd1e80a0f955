/*
 * Drives the Main scene through Play: each test boots a host from a prepared save with
 * Play.ToMain, sends click, wait, key, swipe and show commands, and asserts on objects found by
 * hierarchy path and on lines in the collected output. The tests cover the home cats and the
 * friend cat, the footer's mode switching and how the mode survives a reload, the gauges, the back
 * key and sharing, the settings panel across an app restart, and the play data panels. They run
 * one at a time because of the assembly attribute in Play.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MainTests
{

    [Fact]
    public void HomeCatsIdleInPlaceMewWithABubbleAndTheFriendCatComes()
    {
        // The save holds one Utineko, and the hook runs once the Init managers exist, before Main
        // loads. It sets FriendNekoManager's _comingPercent to 100 so the friend cat shows up
        // here. The second block sets 0 and expects no friend cat.
        using (var play = Play.ToMain(Play.SaveOneUtineko, () => Scenes.Build.Set(FriendNekoManager.instance, "_comingPercent", 100)))
        {
            // When a Utineko is present, the two cats stand at x -200 and 200. Without one, the
            // main cat is centred at x 0, as the second block checks.
            Assert.Equal(new Vector3(-200f, -300f), Obj("Canvas/MainNeko").transform.localPosition);
            Assert.Equal(new Vector3(200f, -300f), Obj("Canvas/MainUtineko").transform.localPosition);
            var neko = Obj("Canvas/MainNeko").GetComponent<Animator>();
            // Exactly one of StateSit and StateSleep is true, so the idle cat is in one of the two
            // poses and never both or neither.
            Assert.NotEqual(neko.GetBool("StateSit"), neko.GetBool("StateSleep"));
            // ウチネコは保存された部品の絵を重ねる
            Assert.StartsWith("color02_s01_s", SpriteOf("Canvas/MainUtineko/Layer0"));
            // Layer sprites take their names from the saved parts in Play.UtinekoParts: "eye01" is
            // saved, so Layer3 shows an "eye01_s…" sprite.
            Assert.StartsWith("eye01_s", SpriteOf("Canvas/MainUtineko/Layer3"));

            // The short wait lets the speech bubble appear after the tap.
            play.Run("click Canvas/MainNeko", "wait 0.2");
            Assert.Contains("sound: mew01", play.Output);
            Assert.True(Obj("Canvas/MainNeko/Hukidashi").activeSelf);
            // While the main cat's bubble is up, the Utineko does not take clicks, and the host
            // reports the ignored click in its output.
            play.Run("click Canvas/MainUtineko");
            Assert.Contains("click: Canvas/MainUtineko is not interactable", play.Output);
            // After 1.5 s the bubble is gone and the Utineko reacts. mew02 is the sound
            // SaveOneUtineko stored as its voice.
            play.Run("wait 1.5", "click Canvas/MainUtineko");
            Assert.Null(Obj("Canvas/MainNeko/Hukidashi"));
            Assert.Contains("sound: mew02", play.Output);

            // 友達ネコは選んだネコ以外の遊べるネコ
            var friend = SpriteOf("Canvas/FriendNeko/NekoImage");
            // The friend is drawn with a "_standard" sprite but never tama's, since tama is the
            // selected cat.
            Assert.EndsWith("_standard", friend);
            Assert.NotEqual("tama_standard", friend);
            Assert.Equal(new Vector3(0f, -100f), Obj("Canvas/FriendNeko").transform.localPosition);
            // Tapping the friend opens a present panel. Closing that panel removes the friend cat
            // from the canvas.
            play.Run("click Canvas/FriendNeko", "click NoticeCanvas/FriendNekoPresentPanel(Clone)/CloseButton");
            Assert.Null(Obj("Canvas/FriendNeko"));
            Assert.DoesNotContain("exception", play.Output);
        }
        // A null save means no Utineko, so the layout falls back to a single centred cat.
        using (var play = Play.ToMain(null, () => Scenes.Build.Set(FriendNekoManager.instance, "_comingPercent", 0)))
        {
            Assert.Null(Obj("Canvas/FriendNeko"));
            Assert.Null(Obj("Canvas/MainUtineko"));
            Assert.Equal(new Vector3(0f, -300f), Obj("Canvas/MainNeko").transform.localPosition);
        }
    }

    [Fact]
    public void FooterSwitchesModesAndReturningRestoresTheMode()
    {
        using (var play = Play.ToMain())
        {
            var manager = Play.Find<MainSceneManager>();
            // The manager starts in SelectNekoState, with NekoPanel shown and no ItemPanel.
            Assert.IsType<SelectNekoState>(manager._nowState);
            Assert.True(Obj("Canvas/NekoPanel") != null && Obj("Canvas/ItemPanel") == null);
            // LeftTopButton toggles between cat and item selection. The 0.3 s wait lets the panel
            // swap finish before the state and sprites are checked.
            play.Run("click FooterCanvas/LeftTopButton", "wait 0.3");
            Assert.IsType<SelectItemState>(manager._nowState);
            Assert.True(Obj("Canvas/ItemPanel") != null && Obj("Canvas/NekoPanel") == null);
            // Footer button sprites change their names with the current mode. Here they are the
            // item-mode versions.
            Assert.Equal("main_bt_LeftTopButton1", SpriteOf("FooterCanvas/LeftTopButton"));
            Assert.Equal("main_bt_RightBottomBigButton1", SpriteOf("FooterCanvas/RightBottomBigButton"));
            play.Run("click FooterCanvas/LeftTopButton", "wait 0.3");
            Assert.IsType<SelectNekoState>(manager._nowState);

            // ウチネコがいなければ家に入れず, お知らせが出る
            play.Run("click FooterCanvas/SmallButton");
            // Without a Utineko the state does not change; only the notice opens.
            Assert.IsType<SelectNekoState>(manager._nowState);
            Assert.NotNull(Obj("NoticeCanvas/NoUtinekoNotice(Clone)"));
            // パネルが開いている間の左上のボタンはパネルを閉じる
            play.Run("click FooterCanvas/LeftTopButton");
            Assert.Null(Obj("NoticeCanvas/NoUtinekoNotice(Clone)"));
            Assert.IsType<SelectNekoState>(manager._nowState);
        }
        // One Utineko plus 2 image tickets, so the Utineko mode can open and the ticket count has
        // a value to show.
        using (var play = Play.ToMain(s => { Play.SaveOneUtineko(s); s.SetInt("OtherItem:ImageTicket", 2); }))
        {
            var manager = Play.Find<MainSceneManager>();
            play.Run("click FooterCanvas/SmallButton", "wait 0.3");
            Assert.IsType<SelectUtinekoState>(manager._nowState);
            Assert.NotNull(Obj("Canvas/UtinekoPanel"));
            Assert.Equal("main_bt_SmallButton2", SpriteOf("FooterCanvas/SmallButton"));

            // ウチネコを選ぶと着せ替え: 小さいボタンはチケットで見た目を変える
            manager.ChangeMainState(new SelectUtinekoEquipmentState());
            play.Run("wait 0.1");
            // The ticket count label reads the saved value of 2. Leaving the equipment state
            // removes that label again.
            Assert.Equal("2", Obj("FooterCanvas/SmallButton/ImageTicketNum/Text").GetComponent<Text>().text);
            play.Run("click FooterCanvas/LeftTopButton", "wait 0.3");
            Assert.IsType<SelectUtinekoState>(manager._nowState);
            Assert.Null(Obj("FooterCanvas/SmallButton/ImageTicketNum"));

            // 他のシーンから戻ると, 出たときの家の画面
            GameManager.instance.LoadScene("Main", 0.3f);
            play.Run("wait 1");
            Assert.IsType<SelectUtinekoState>(Play.Find<MainSceneManager>()._nowState);
            Assert.NotNull(Obj("Canvas/UtinekoPanel"));
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void GaugesShowTheSavedValues()
    {
        // The save gives each gauge a distinct value so every label can be matched exactly.
        Action<SaveManager> save = s =>
        {
            s.SetInt("fish", 1234);
            s.SetInt("PurchasableCurrencyKey", 56);
            s.SetInt("StaminaCount", 3);
            // The next heart recovers 125 s from now, stored as a tick string. 125 s is 2:05, and
            // time passing during boot lowers it, so the regex accepts 2:00 through 2:05.
            s.SetString("StaminaRecoverTime", DateTime.Now.AddSeconds(125).Ticks.ToString());
            s.SetInt("OtherItem:ImageTicket", 3);
            // A set score-update flag makes the best-score button's animator start with
            // IsNewRecord on.
            s.SetInt(PlayerDataManager.SCORE_UPDATE_KEY, 1);
            s.SetInt("DailyDistance", 700);
            s.SetInt("NowMission", 0);
        };
        using (var play = Play.ToMain(save))
        {
            Func<string, string> text = p => Obj(p).GetComponent<Text>().text;
            Assert.Equal("1234", text("Canvas/FishGauge/Text"));
            Assert.Equal("56", text("Canvas/DonyatsubouGauge/Text"));
            Assert.Matches("^2:0[0-5]$", text("Canvas/StaminaGauge/Time"));
            // Three of the first five children of the stamina gauge are active, matching the saved
            // count of 3.
            Assert.Equal(3, Enumerable.Range(0, 5).Count(i => Obj("Canvas/StaminaGauge").transform.GetChild(i).gameObject.activeSelf));
            Assert.True(Obj("Canvas/BestScoreButton").GetComponent<Animator>().GetBool("IsNewRecord"));
            // The progress label joins the saved DailyDistance of 700 with the "／500m" shown here.
            Assert.Equal("700／500m", text("Canvas/DailyMissionImage/Progress"));

            // 上限を超えたハートは "+N"
            StaminaManager.instance.AddStamina(4);
            play.Run("wait 0.1");
            Assert.Equal("+2", text("Canvas/StaminaGauge/Time"));
            Assert.Equal(5, Enumerable.Range(0, 5).Count(i => Obj("Canvas/StaminaGauge").transform.GetChild(i).gameObject.activeSelf));
            // 新記録の印は見たら消える
            play.Run("click Canvas/BestScoreButton", "wait 0.1");
            Assert.False(Obj("Canvas/BestScoreButton").GetComponent<Animator>().GetBool("IsNewRecord"));
        }
    }

    [Fact]
    public void BackKeyAsksToQuitAndShareSendsTheStoreLink()
    {
        using (var play = Play.ToMain())
        {
            // Escape opens the quit check. Cancel closes it; Quit stops the host, so host.running
            // turns false.
            play.Run("key escape");
            Assert.NotNull(Obj("NoticeCanvas/CheckQuit(Clone)"));
            play.Run("click NoticeCanvas/CheckQuit(Clone)/CancelButton");
            Assert.Null(Obj("NoticeCanvas/CheckQuit(Clone)"));
            // Sharing ends up as one native doShare call, recorded in the output with its text and
            // store link.
            play.Run("click FooterCanvas/ShareButton");
            Assert.Contains("native: doShare(一起玩玉之丞的冒险, https://www.gamestore.example/library/10723/, )", play.Output);
            play.Run("key escape", "click NoticeCanvas/CheckQuit(Clone)/QuitButton");
            Assert.False(play.host.running);
        }
    }

    [Fact]
    public void SettingsTurnSoundOffForGoodOpenLinksShowTheIdAndClearTheCache()
    {
        using (var play = Play.ToMain())
        {
            // While the menu is open, the gallery button is not interactable. It becomes
            // interactable again once escape closes the menu.
            play.Run("click Canvas/MenuButton");
            Assert.False(Obj("Canvas/GalleryButton").GetComponent<Button>().interactable);
            Assert.Equal(GameManager.instance.userID.ToString(), Obj("MenuCanvas/EtcMenu/UserIDText").GetComponent<Text>().text);
            play.Run("click MenuCanvas/EtcMenu/SettingButton");
            const string panel = "PanelCanvas/EtcPanel(Clone)/";
            // One SoundButton click mutes BGM and SE. HomePageButton and QuestionButton open the
            // same address, hence the count of 2, and SnsButton opens another one.
            play.Run("click " + panel + "SoundButton", "click " + panel + "HomePageButton", "click " + panel + "QuestionButton", "click " + panel + "SnsButton");
            Assert.Equal(0f, AudioManager.instance.transform.Find("BGM/00_main").GetComponent<AudioSource>().volume);
            Assert.Equal(0f, AudioManager.instance.transform.Find("SE/01_decide_1").GetComponent<AudioSource>().volume);
            Assert.Equal(2, play.Output.Split('\n').Count(l => l == "url: https://www.catrun.example/"));
            Assert.Contains("url: https://sns.catrun.example/", play.Output);
            Assert.Equal(GameManager.instance.userID.ToString(), Obj(panel + "IDText").GetComponent<Text>().text);
            play.Run("key escape");
            Assert.Null(Obj("MenuCanvas/EtcMenu"));
            Assert.True(Obj("Canvas/GalleryButton").GetComponent<Button>().interactable);

            // 音を切ったままアプリを起動し直す
            var again = play.Restart().UntilScene("Start").Run("wait 1");
            Assert.Equal(0f, AudioManager.instance.transform.Find("BGM/00_main").GetComponent<AudioSource>().volume);
            again.Run("click Canvas/StartButton").UntilScene("Main").Run("wait 1", "click Canvas/MenuButton", "click MenuCanvas/EtcMenu/SettingButton");
            // A second SoundButton click turns sound back on. CacheClearButton takes the app to
            // the Caution scene and removes the downloaded "music" bundle.
            again.Run("click " + panel + "SoundButton", "click " + panel + "CacheClearButton").UntilScene("Caution");
            Assert.Equal(1f, AudioManager.instance.transform.Find("SE/01_decide_1").GetComponent<AudioSource>().volume);
            Assert.False(AssetBundleManager.instance.IsDownloaded("music"));
            // 最初からもう一度 Main まで進める
            again.UntilScene("Start").Run("wait 1", "click Canvas/StartButton").UntilScene("Main");
            Assert.DoesNotContain("exception", again.Output);
            again.Dispose();
        }
    }

    [Fact]
    public void PlayDataShowsBestsAndPlayCountsPagedByArrowsAndSwipes()
    {
        Action<SaveManager> save = s =>
        {
            s.SetString(PlayerDataManager.HISCORE_KEY, "12345");
            s.SetInt(PlayerDataManager.HIFISH_KEY, 67);
            s.SetInt(PlayerDataManager.HIDISTANCE_KEY, 890);
            // Cat 0 was used 3 times and cat 7 was used 4 times, so the panel's total play count
            // is 3 + 4 = 7.
            s.SetInt("NekoUseCount[0]", 3);
            s.SetInt("NekoUseCount[7]", 4);
            // The high-score outfit goes straight into PlayerPrefs. The panel shows it as the
            // "tama101_run" sprite.
            PlayerPrefs.SetString(PlayerDataManager.HISCORE_SELECT_EQUIP, "tama101");
        };
        using (var play = Play.ToMain(save))
        {
            play.Run("click Canvas/BestScoreButton");
            // show prints the scene contents. Number images appear as "number <path>: <value>".
            var output = play.Run("show").Output;
            Assert.Contains("number PanelCanvas/PlayDataPanel(Clone)/bestScoreNumber: 12345", output);
            Assert.Contains("number PanelCanvas/PlayDataPanel(Clone)/bestFishNumber: 67", output);
            Assert.Contains("number PanelCanvas/PlayDataPanel(Clone)/bestDistanceNumber: 890", output);
            Assert.Contains("number PanelCanvas/PlayDataPanel(Clone)/playCountNumber: 7", output);
            Assert.Equal("tama101_run", SpriteOf("PanelCanvas/PlayDataPanel(Clone)/UseNekoImage"));

            play.Run("click PanelCanvas/PlayDataPanel(Clone)/CloseButton", "click Canvas/MenuButton", "click MenuCanvas/EtcMenu/PlayCountButton", "click MenuCanvas/EtcMenu/CloseButton");
            const string content = "PanelCanvas/PlayCountPanel(Clone)/PaparMiddle/PlayCountMask/ContentPlayCount";
            // Runs show, keeps only the text after the last "scene: Main" so earlier dumps are
            // ignored, and keeps the content lines that are not image lines. It then joins the
            // last word of each, giving the counts currently shown, for example "3,0,0,0,0".
            Func<string> counts = () =>
            {
                var shown = play.Run("show").Output;
                shown = shown.Substring(shown.LastIndexOf("scene: Main"));
                return string.Join(",", shown.Split('\n').Where(l => l.Contains(content) && !l.Contains("image ")).Select(l => l.Substring(l.LastIndexOf(' ') + 1)));
            };
            Assert.Equal("3,0,0,0,0", counts());
            Assert.Equal("tama_standard", SpriteOf(content + "/Neko0"));
            // Slot 0 uses tama's standard picture, and slot 9 shows the neko_unknown sprite.
            Assert.Equal("neko_unknown", SpriteOf(content + "/Neko9"));
            // NextButton slides the content 480 to the left, and the page with cat 7's count of 4
            // is now shown.
            play.Run("click PanelCanvas/PlayCountPanel(Clone)/NextButton", "wait 0.5");
            Assert.Equal(-480f, Obj(content).transform.localPosition.x);
            Assert.Equal("0,4,0,0,0", counts());
            // A left swipe on this page leaves the content at -480. A right swipe brings it back
            // to 0.
            play.Run("swipe left", "wait 0.5");
            Assert.Equal(-480f, Obj(content).transform.localPosition.x);
            play.Run("swipe right", "wait 0.5");
            Assert.Equal(0f, Obj(content).transform.localPosition.x);
            Assert.DoesNotContain("exception", play.Output);
        }
    }
}
