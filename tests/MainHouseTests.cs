/*
 * xUnit tests for the house-cat panel of the Main scene, driven through the Play harness. Play
 * runs scripted commands such as "click path" and "wait seconds" and collects a text log in
 * Output. Each test seeds the save through the callback given to Play.ToMain, then opens panels by
 * clicking. It checks the UI objects, the scene manager's current state, PlayerPrefs and the
 * manager singletons. The first test covers listing cats, trying on an outfit and wearing it. The
 * second covers the rename keyboard, its limits and a name surviving a restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MainHouseTests
{
    /// <summary>
    /// Ends with a slash so a button name can be appended; the cat button and its PartsParent
    /// children are reached under it.
    /// </summary>
    const string Cats = "Canvas/UtinekoPanel/UtinekoScroll/ContentUtineko/UtinekoButtonMaker/";
    /// <summary>
    /// A "#n" suffix added to this path picks the nth button that shares it, so "#2" is the second
    /// outfit button.
    /// </summary>
    const string Outfits = "Canvas/UtinekoPanel/UtinekoEquipmentPanel/UtinekoEquipScroll/ContentUtinekoEquip/UtinekoEquipButtonMaker/UtinekoEquipButton(Clone)";
    const string Keys = "PanelCanvas/KeyBoardPanel(Clone)/";

    static string TextOf(string path) { return Obj(path).GetComponent<Text>().text; }
    /// <summary>
    /// The test indexes the result by position, so it depends on the order in which the equip
    /// buttons are found.
    /// </summary>
    static Button[] OutfitButtons() { return Object.FindObjectsOfType<UtinekoEquipButton>().Select(b => b.GetComponent<Button>()).ToArray(); }
    /// <summary>
    /// Each character of letters becomes one click on the key object named by that single character
    /// under HiraPanel. The same Play is returned so a Run call can follow.
    /// </summary>
    static Play Type(Play play, string letters) { foreach (var c in letters) play.Run("click " + Keys + "HiraPanel/" + c); return play; }

    [Fact]
    public void HouseCatsAreListedFromTheirPartsAndAPickedOneTriesOnAndWearsAnOwnedOutfit()
    {
        // Besides the one saved cat, Neko[6]001 is set to 1 so that outfit 001 counts as owned in
        // the outfit list.
        using (var play = Play.ToMain(s => { Play.SaveOneUtineko(s); s.SetInt("Neko[6]001", 1); }))
        {
            // The 0.3 s wait lets the panel finish opening before any lookup.
            play.Run("click FooterCanvas/SmallButton", "wait 0.3");
            // 3 匹分の枠: ウチネコは部品の絵を重ね, 空きは押せない
            Assert.Equal("color02_s01_sit01", SpriteOf(Cats + "UtinekoButton(Clone)/PartsParent/Color"));
            // The button stacks one image per saved part, and each sprite name combines the part
            // with the sitting pose.
            Assert.Equal("eye01_sit01", SpriteOf(Cats + "UtinekoButton(Clone)/PartsParent/Eye"));
            // One cat fills one of the three slots, so exactly two blank slots remain and neither
            // can be pressed.
            Assert.Equal(2, Object.FindObjectsOfType<Button>().Count(b => b.name == "UtinekoBlankButton(Clone)" && !b.interactable));
            Assert.Equal("こむぎ", TextOf("Canvas/UtinekoPanel/NowUtineko/NameText"));

            // 選ぶと着せ替え: はだかを着ていて, 持っている 001 は選べ, 101 は鍵
            play.Run("click " + Cats + "UtinekoButton(Clone)");
            // Selecting the cat switches the scene manager's state object rather than opening a
            // new scene.
            Assert.IsType<SelectUtinekoEquipmentState>(Play.Find<MainSceneManager>()._nowState);
            Assert.Equal("いつもの毛並み", TextOf("Canvas/UtinekoPanel/NowUtineko/NameText"));
            // In outfit mode the rename button is destroyed, not hidden, so the lookup returns
            // null.
            Assert.Null(Obj("Canvas/UtinekoPanel/NowUtineko/RenameButton"));
            // The worn outfit is shown with its Button disabled, the owned one is usable and the
            // third is locked (not interactable).
            Assert.Equal(new[] { false, true, false }, OutfitButtons().Select(b => b.interactable && b.enabled));
            Assert.NotNull(OutfitButtons()[2].transform.Find("Unknown(Clone)"));
            // Wearing stays impossible until a different outfit has been tried on.
            Assert.False(Obj("FooterCanvas/RightBottomBigButton").GetComponent<Button>().interactable);

            // 押すと試着, 大きいボタンで着て保存される. 選び直しても着せ替えのまま
            play.Run("click " + Outfits + "#2");
            Assert.Equal("uti001_sit", SpriteOf("Canvas/UtinekoPanel/NowUtineko/Layer4"));
            Assert.Equal("はっぴ", TextOf("Canvas/UtinekoPanel/NowUtineko/NameText"));
            play.Run("click FooterCanvas/RightBottomBigButton");
            Assert.Contains("sound: 11_wear", play.Output);
            Assert.Equal("uti001", PlayerPrefs.GetString("EquipUtineko0"));
            play.Run("click " + Cats + "UtinekoButton(Clone)");
            // Reopening the same cat shows the newly worn 001 as the disabled entry.
            Assert.False(OutfitButtons()[1].enabled);

            // 左上で一覧へ: 名前と名前を変えるボタンが戻る
            play.Run("click FooterCanvas/LeftTopButton", "wait 0.3");
            Assert.IsType<SelectUtinekoState>(Play.Find<MainSceneManager>()._nowState);
            Assert.Equal("こむぎ", TextOf("Canvas/UtinekoPanel/NowUtineko/NameText"));
            Assert.NotNull(Obj("Canvas/UtinekoPanel/NowUtineko/RenameButton"));
            // Leaving outfit mode destroys the equipment panel entirely.
            Assert.Null(Obj("Canvas/UtinekoPanel/UtinekoEquipmentPanel"));

            // ホーム画面のウチネコもその服
            GameManager.instance.LoadScene("Main", 0.3f);
            play.Run("wait 1");
            // Only the prefix is checked, so any pose of outfit 001 on the home cat passes.
            Assert.StartsWith("uti001_s", SpriteOf("Canvas/MainUtineko/Layer4"));
            // Play writes logged exceptions into Output, so this catches errors that no assertion
            // would see.
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void RenameTypesAtMostTenKanaRefusesNgAndEmptyNamesAndKeepsAGoodOneAfterARestart()
    {
        using (var play = Play.ToMain(Play.SaveOneUtineko))
        {
            play.Run("click FooterCanvas/SmallButton", "wait 0.3", "click Canvas/UtinekoPanel/NowUtineko/RenameButton", "wait 0.1");
            // 空の名前と使えない言葉は消されてお知らせ
            play.Run("click " + Keys + "EnterButton");
            Assert.NotNull(Obj("NoticeCanvas/NGNameNotice(Clone)"));
            play.Run("click NoticeCanvas/NGNameNotice(Clone)/CloseButton");
            Type(play, "たくそ").Run("click " + Keys + "EnterButton");
            Assert.NotNull(Obj("NoticeCanvas/NGNameNotice(Clone)"));
            // A refused name is cleared from the label, but the saved name is left as it was.
            Assert.Equal("", TextOf("Canvas/UtinekoPanel/NowUtineko/NameText"));
            Assert.Equal("こむぎ", PlayerPrefs.GetString("utinekoName0"));
            play.Run("click NoticeCanvas/NGNameNotice(Clone)/CloseButton");

            // 10 文字まで. 濁点と消す
            Type(play, "あいうえおかきくけこさ");
            Assert.Equal("あいうえおかきくけこ", TextOf("Canvas/UtinekoPanel/NowUtineko/NameText"));
            // The voicing key changes only the last character.
            play.Run("click " + Keys + "SonantButton");
            Assert.Equal("あいうえおかきくけご", TextOf("Canvas/UtinekoPanel/NowUtineko/NameText"));
            play.Run("click " + Keys + "BackButton", "click " + Keys + "BackButton", "click " + Keys + "BackButton");
            // Three Back presses leave seven characters. Two more make nine, and voicing again
            // touches only the ninth.
            Type(play, "たは").Run("click " + Keys + "SonantButton");
            Assert.Equal("あいうえおかきたば", TextOf("Canvas/UtinekoPanel/NowUtineko/NameText"));
            play.Run("click " + Keys + "EnterButton", "wait 0.1");
            // Accepting a valid name closes and destroys the keyboard panel.
            Assert.Null(Obj(Keys.TrimEnd('/')));
            Assert.Equal("あいうえおかきたば", PlayerPrefs.GetString("utinekoName0"));
            Assert.DoesNotContain("exception", play.Output);

            // A full restart through the Start scene proves the name was written to the save, not
            // just held in memory.
            using (var again = play.Restart().UntilScene("Start").Run("wait 1", "click Canvas/StartButton").UntilScene("Main").Run("wait 1"))
            {
                Assert.Equal("あいうえおかきたば", UtinekoManager.Instance.GetUtinekoData(0)._name);
                // The saved parts come back unchanged alongside the new name.
                Assert.Equal("mouth02", UtinekoManager.Instance.GetUtinekoData(0)._parts[2].name);
            }
        }
    }
}
