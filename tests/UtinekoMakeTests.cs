/*
 * Covers making a cat from Main: the notice when the house is full, building a new cat from a
 * silhouette, parts, voice and a katakana name and paying currency for it, and image-change mode,
 * which uses a ticket instead. Each test seeds the save through the Play.ToMain callback before
 * launch, then drives everything with clicks. The static import of Play supplies Obj and SpriteOf.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class UtinekoMakeTests
{
    /// <summary>
    /// Paths to the generated choice buttons. Clones share one name, so these paths alone do not
    /// pick a particular button.
    /// </summary>
    const string Parts = "Canvas/ChoiceElementPanel/ChoiceScroll/ChoiceContent/ElementMaker/PartButton(Clone)";
    const string Voices = "Canvas/ChoiceElementPanel/ChoiceScroll/ChoiceContent/VoiceMaker/VoiceButton(Clone)";
    const string Keys = "PanelCanvas/KeyBoardPanel(Clone)/";

    static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }

    // Main のウチネコの家から作るシーンへ (着せ替えのときは見た目の変更)
    static Play ToMake(Play play, bool imageChange = false)
    {
        // The first SmallButton click and a 0.3 second wait come before an optional cat selection
        // for image change. The second click then opens UtinekoMake.
        play.Run("click FooterCanvas/SmallButton", "wait 0.3");
        if (imageChange) play.Run("click Canvas/UtinekoPanel/UtinekoScroll/ContentUtineko/UtinekoButtonMaker/UtinekoButton(Clone)");
        return play.Run("click FooterCanvas/SmallButton").UntilScene("UtinekoMake").Run("wait 0.5");
    }

    static void Name(Play play, string letters)
    {
        // Opens the name keyboard and switches to the katakana panel. Each letter is clicked as
        // the button named by that character, and Enter confirms.
        play.Run("click Canvas/UtinekoMakePanel/NameButton", "wait 0.1", "click " + Keys + "KataButton");
        foreach (var c in letters) play.Run("click " + Keys + "KataPanel/" + c);
        play.Run("click " + Keys + "EnterButton");
    }

    [Fact]
    public void MakingACatNeedsRoomAndDonyatsubouAndSavesThePickedPartsVoiceAndName()
    {
        // 3 匹いれば家はいっぱい
        using (var play = Play.ToMain(s =>
        {
            // One saved cat is copied from slot 0 into slots 1 and 2 for each key, and the count
            // is set to 3, so the house is full.
            Play.SaveOneUtineko(s);
            s.SetInt("utinekoCount", 3);
            foreach (var key in new[] { "utinekoColor", "utinekoPattern", "utinekoMouth", "utinekoEye", "utinekoName", "utinekoSe" })
                for (int i = 1; i < 3; i++) PlayerPrefs.SetString(key + i, PlayerPrefs.GetString(key + 0));
        }))
        {
            // The same two clicks that open UtinekoMake elsewhere show the full notice here and
            // stay in Main.
            play.Run("click FooterCanvas/SmallButton", "wait 0.3", "click FooterCanvas/SmallButton", "wait 1");
            Assert.NotNull(Obj("NoticeCanvas/UtinekoFullNotice(Clone)"));
            Assert.Equal("Main", Scene());
        }

        // ウチネコがいなければ, 家のボタンのお知らせから作るシーンへ
        using (var play = Play.ToMain(s => s.SetInt("PurchasableCurrencyKey", 100)))
        {
            play.Run("click Canvas/UtinekoHouseButton", "click NoticeCanvas/NoUtinekoNotice(Clone)/MakeButton").UntilScene("UtinekoMake").Run("wait 0.5");
            // Entered from the no-cat notice, the scene is not in image-change mode and has no
            // image-decide button.
            Assert.False(GameManager.instance.isImageChangeMode);
            Assert.Null(Obj("Canvas/UtinekoMakePanel/ImageDecideButton"));
            // シルエットを選ぶとその既定の部品
            play.Run("click Canvas/UtinekoSilhouetteChoicePanel/silhouette02", "wait 0.1");
            Assert.Equal("color02_s02_sit01", SpriteOf("Canvas/UtinekoMakePanel/UtinekoImage/Color"));
            Assert.Equal("eye02_icon", SpriteOf("Canvas/UtinekoMakePanel/EyeButton"));

            // 色はそのシルエットのものだけ. 決定で残り, 取り消しで戻る
            play.Run("click Canvas/UtinekoMakePanel/ColorButton");
            // Only the two color icons for silhouette s02 are offered.
            Assert.Equal(new[] { "color01_s02_icon", "color02_s02_icon" }, Object.FindObjectsOfType<UtinekoStatusButton>().Where(b => b.name == "PartButton(Clone)").Select(b => b.GetComponent<Image>().sprite.name));
            play.Run("click " + Parts, "click Canvas/ChoiceElementPanel/DecideButton", "wait 0.5");
            Assert.Null(Obj("Canvas/ChoiceElementPanel"));
            Assert.Equal("color01_s02_icon", SpriteOf("Canvas/UtinekoMakePanel/ColorButton"));
            // Picking a pattern changes the preview at once. Cancel restores the silhouette
            // default, pattern02.
            play.Run("click Canvas/UtinekoMakePanel/PatternButton", "click " + Parts);
            Assert.Equal("pattern01_s02_sit01", SpriteOf("Canvas/UtinekoMakePanel/UtinekoImage/Pattern"));
            play.Run("click Canvas/ChoiceElementPanel/CancelButton", "wait 0.5");
            Assert.Equal("pattern02_s02_sit01", SpriteOf("Canvas/UtinekoMakePanel/UtinekoImage/Pattern"));

            // 声は鳴らして選ぶ (10 あれば 10 番目は mew10). 名前
            for (int n = 4; n <= 10; n++)
                UtinekoDataManager.Instance.GetUtinekoVoiceDataDictionary().Add("mew" + n.ToString("00"), new UtinekoVoiceData { ButtonSprite = "voice_button_mew01", LoadAssetBundleName = "utineko" });
            // Clicking the voice button with the "#3" suffix plays mew03, as the next asserts
            // show.
            play.Run("click Canvas/UtinekoMakePanel/VoiceButton", "click " + Voices + "#3");
            Assert.Contains("mew10", Object.FindObjectsOfType<UtinekoVoiceButton>().Select(b => b.key));
            Assert.Contains("sound: mew03", play.Output);
            play.Run("click Canvas/ChoiceElementPanel/DecideButton", "wait 0.5");
            Assert.Equal("voice_icon_mew03", SpriteOf("Canvas/UtinekoMakePanel/VoiceButton"));
            Name(play, "タマ");

            // ドニャツボウが足りなければ作れない
            play.Run("click Canvas/UtinekoMakePanel/DecideButton");
            Assert.NotNull(Obj("NoticeCanvas/DonyatubouEmptyPanel(Clone)"));
            play.Run("click NoticeCanvas/DonyatubouEmptyPanel(Clone)/CloseButton");
            PurchasableCurrencyManager.instance.AddCurrency(500);

            // 作ると払って保存し, 白いフェードの後に完成のパネル
            play.Run("click Canvas/UtinekoMakePanel/DecideButton", "click NoticeCanvas/DecideCheckPanel(Clone)/OKButton");
            Assert.Equal(100, PurchasableCurrencyManager.instance.currencyCount);
            Assert.Equal(1, SaveManager.Instance.GetInt("utinekoCount", 0));
            // The chosen parts, name and voice are saved as strings in slot 0. The mouth and eye
            // values are still the silhouette defaults.
            Assert.Equal(new[] { "color01_s02", "pattern02_s02", "mouth02", "eye02", "タマ", "mew03" },
                new[] { "utinekoColor0", "utinekoPattern0", "utinekoMouth0", "utinekoEye0", "utinekoName0", "utinekoSe0" }.Select(k => PlayerPrefs.GetString(k)));
            // The end panel appears only after the 2.5 second white fade.
            Assert.Null(Obj("Canvas/MakeEndPanel"));
            play.Run("wait 2.5");
            Assert.Equal("タマ", Obj("Canvas/MakeEndPanel/NameText").GetComponent<Text>().text);
            Assert.Equal("color01_s02_sit01", SpriteOf("Canvas/MakeEndPanel/EndUtinekoImage/Color"));
            Assert.Contains("sound: 06_gohuku02", play.Output);

            // OK で Main のウチネコの家へ, 新しいウチネコがいる
            play.Run("click Canvas/MakeEndPanel/OKButton").UntilScene("Main").Run("wait 1");
            // Back in Main, the scene is in the cat-selection state and shows one cat button.
            Assert.IsType<SelectUtinekoState>(Play.Find<MainSceneManager>()._nowState);
            Assert.Single(Object.FindObjectsOfType<UtinekoButton>());
            Assert.Equal("タマ", UtinekoManager.Instance.GetUtinekoData(0)._name);
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void ImageChangeUsesATicketRewritesTheChosenCatAndShowsItsOwnEndPanel()
    {
        // The seed holds one cat, one image ticket and 600 currency. ToMake selects the cat, so
        // the scene opens in image-change mode.
        using (var play = ToMake(Play.ToMain(s => { Play.SaveOneUtineko(s); s.SetInt("OtherItem:ImageTicket", 1); s.SetInt("PurchasableCurrencyKey", 600); }), true))
        {
            Assert.True(GameManager.instance.isImageChangeMode);
            play.Run("click Canvas/UtinekoSilhouetteChoicePanel/silhouette03", "wait 0.1");
            Name(play, "ミケ");
            // The change uses the ticket and no currency: 600 stays, tickets drop to 0, the count
            // stays 1, and slot 0 is rewritten with the s03 color and the new name.
            play.Run("click Canvas/UtinekoMakePanel/ImageDecideButton", "click NoticeCanvas/ImageDecideCheckPanel(Clone)/OKButton", "wait 2.5");
            Assert.NotNull(Obj("Canvas/TicketEndPanel"));
            Assert.Null(Obj("Canvas/MakeEndPanel"));
            Assert.False(GameManager.instance.isImageChangeMode);
            Assert.Equal(0, OtherItemDataManager.Instance.GetItemData(OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET).Count);
            Assert.Equal(600, PurchasableCurrencyManager.instance.currencyCount);
            Assert.Equal(1, UtinekoManager.Instance.GetUtinekoCount());
            Assert.Equal("color01_s03", PlayerPrefs.GetString("utinekoColor0"));
            Assert.Equal("ミケ", UtinekoManager.Instance.GetUtinekoData(0)._name);

            // チケットが無ければ見た目の変更のボタンは押せない
            play.Run("click Canvas/TicketEndPanel/OKButton").UntilScene("Main").Run("wait 1");
            // Without a ticket the harness reports SmallButton as not interactable, and the scene
            // stays Main.
            play.Run("click Canvas/UtinekoPanel/UtinekoScroll/ContentUtineko/UtinekoButtonMaker/UtinekoButton(Clone)", "wait 0.1", "click FooterCanvas/SmallButton", "wait 1");
            Assert.Contains("click: FooterCanvas/SmallButton is not interactable", play.Output);
            Assert.Equal("Main", Scene());
            Assert.DoesNotContain("exception", play.Output);
        }
    }
}
