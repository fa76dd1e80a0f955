// カプセルトイ (CapsuleToy) とカプセルを開ける (CapsuleOpen) の仕事
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Drives the capsule toy scene from Main through Play commands. It checks payment in fish or
/// purchasable currency, the saved outfit counts and personal draw tables, the event period and the
/// opening sequence. ToCapsuleToy prepares the save, walks to CapsuleToy and rewrites the
/// EventManager dates. Buy turns a machine and confirms its check panel. Key, Count and Max turn an
/// outfit name into its save key, its owned count and a maxed count.
/// </summary>
public class CapsuleTests
{
    /// <summary>
    /// Buy picks the check panel by comparing the prefix with Normal, so any other prefix is
    /// treated as the rare machine.
    /// </summary>
    const string Normal = "Canvas/NormalCapsuleToy/", Rare = "Canvas/RareCapsuleToy/";
    static readonly string[] NormalPool = { "tama001", "miko001", "lucy001", "tama101", "miko101" };
    static readonly string[] RarePool = { "tora101", "mona101", "tama201", "tama301" };

    /// <summary>
    /// Splits the name into the cat part and its last three characters: "miko101" becomes
    /// Neko[1]101, as asserted below, with the index taken from Scenes.GameData.NekoKeys. A cat
    /// missing from that array gives index -1.
    /// </summary>
    static string Key(string equip) { return "Neko[" + Array.IndexOf(Scenes.GameData.NekoKeys, equip.Substring(0, equip.Length - 3)) + "]" + equip.Substring(equip.Length - 3); }
    static int Count(string equip) { return SaveManager.Instance.GetInt(Key(equip), 0); }

    // 着せ替えを最大レベルまで持っている保存
    static void Max(SaveManager s, params string[] equips)
    {
        // The character three from the end picks the cap, so "tama201" is set to
        // MaxPossessionNum[2].
        foreach (var e in equips) s.SetInt(Key(e), Scenes.GameData.MaxPossessionNum[e[e.Length - 3] - '0']);
    }

    // Main のフッターの大きいボタンからカプセルトイへ. イベントは今を挟む期間か, 去年の期間にする
    static Play ToCapsuleToy(Action<SaveManager> save, bool eventNow = false)
    {
        // The EventManager is looked up only after CapsuleToy has loaded, and its dates are
        // overwritten before the 0.5 s wait that ends this helper.
        var play = Play.ToMain(save).Run("click FooterCanvas/RightBottomBigButton").UntilScene("CapsuleToy");
        var ev = Play.Find<EventManager>();
        // During the event the period runs from yesterday to tomorrow; otherwise it starts a year
        // ago and ends two days later, long over.
        var start = eventNow ? DateTime.Now.AddDays(-1) : DateTime.Now.AddYears(-1);
        // InvariantCulture keeps the slashes and colons of the pattern whatever the machine's
        // culture is.
        Scenes.Build.Set(ev, "startDate", start.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
        Scenes.Build.Set(ev, "endDate", start.AddDays(2).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
        return play.Run("wait 0.5");
    }

    static Play Buy(Play play, string machine)
    {
        var panel = machine == Normal ? "NormalCheckPanel" : "RareCheckPanel";
        return play.Run("click " + machine + "TurnButton", "click NoticeCanvas/" + panel + "(Clone)/YesButton");
    }

    [Fact]
    public void NormalCapsulePaysFishSavesTheOutfitAndRedrawsMaxedOnes()
    {
        // ノーマルの着せ替えは 1 つ (ミコガミのゆかた) を残して最大
        using (var play = ToCapsuleToy(s => { s.SetInt("fish", 1200); Max(s, NormalPool.Take(4).ToArray()); }))
        {
            Assert.Equal("500", Obj(Normal + "PriceText").GetComponent<Text>().text);
            Buy(play, Normal).UntilScene("CapsuleOpen");
            // 1200 fish less the 500 price shown above leaves 700.
            Assert.Equal(700, FishManager.Instance.fishCount);
            Assert.Equal("miko101", Play.Find<CapsuleManager>().equipment.name);
            Assert.Equal(1, SaveManager.Instance.GetInt("Neko[1]101", 0));
            // 個人テーブル: 引いた表 (レアリティ 2, 重み 20) の残りが 1 減る
            Assert.Equal(19, SaveManager.Instance.GetInt("NormalCapsuleTable[1]", 0));
            // 初めての着せ替えは NEW
            play.Run("wait 0.5", "click Canvas/CapsuleToyOpenButton", "wait 4");
            Assert.NotNull(Obj("Canvas/NewEffect"));
            Assert.Null(Obj("Canvas/LevelUpEffect"));
            Assert.DoesNotContain("exception", play.Output);
        }

        // 残量があるのは全部最大の表 (レアリティ 1) だけ: 個人テーブルを戻してレアリティ 2 から引く
        using (var play = ToCapsuleToy(s => { s.SetInt("fish", 500); Max(s, NormalPool.Take(3).ToArray()); s.SetInt("NormalCapsuleTable[0]", 50); s.SetInt("NormalCapsuleTable[1]", 0); }))
        {
            Buy(play, Normal).UntilScene("CapsuleOpen");
            // Skip(3) leaves the two outfits not set to max, tama101 and miko101.
            Assert.Contains(Play.Find<CapsuleManager>().equipment.name, NormalPool.Skip(3));
        }
    }

    [Fact]
    public void TooLittleToPayIsRefusedAndACapsuleWithEverythingMaxedIsShut()
    {
        // 400 fish is short of the 500 price, and all four rare outfits are maxed.
        using (var play = ToCapsuleToy(s => { s.SetInt("fish", 400); Max(s, RarePool); }))
        {
            Buy(play, Normal);
            Assert.NotNull(Obj("NoticeCanvas/FishEmptyPanel(Clone)"));
            Assert.Null(Obj("NoticeCanvas/NormalCheckPanel(Clone)"));
            Assert.Equal(400, FishManager.Instance.fishCount);
            play.Run("click NoticeCanvas/FishEmptyPanel(Clone)/CloseButton", "wait 1");
            Assert.Equal("CapsuleToy", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

            // レアは全部集めたので回せず, ラインナップの代わりに「いっぱい」のパネル
            Assert.False(Obj(Rare + "TurnButton").GetComponent<Button>().interactable);
            Assert.True(Obj(Normal + "TurnButton").GetComponent<Button>().interactable);
            play.Run("click " + Rare + "LineUpButton");
            Assert.NotNull(Obj("NoticeCanvas/FullGatyaPanel(Clone)"));
            // パネルを閉じてから左上のボタンで Main へ戻る
            play.Run("click Canvas/LeftTopButton");
            Assert.Null(Obj("NoticeCanvas/FullGatyaPanel(Clone)"));
            play.Run("click Canvas/LeftTopButton").UntilScene("Main");
            Assert.Null(Play.Find<CapsuleManager>());
        }
    }

    [Fact]
    public void LineUpPanelsListTheOutfitsThatCanComeOut()
    {
        using (var play = ToCapsuleToy(null))
        {
            // Joins the text of every Text whose parent name starts with List, in the order
            // FindObjectsOfType returns them, so the expected strings depend on that order.
            Func<string> texts = () => string.Join(",", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.transform.parent.name.StartsWith("List")).Select(t => t.text));
            play.Run("click " + Normal + "LineUpButton", "wait 0.2");
            Assert.Equal("玉之丞,はっぴ,ゆかた,ミコガミ,はっぴ,ゆかた,ルー&シー,はっぴ", texts());
            // The normal line-up panel is closed before the rare one opens, so only the rare list
            // is read next.
            play.Run("click NoticeCanvas/NormalGatyaPanel(Clone)/CloseButton", "click " + Rare + "LineUpButton", "wait 0.2");
            // 名前が奇数のネコの後にも次のネコが続く
            Assert.Equal("玉之丞,きもの,よろい,トラ,ゆかた,モナカ,ゆかた", texts());
        }
    }

    [Fact]
    public void DuringTheEventItsBannerShowsAndItsTablesAreDrawn()
    {
        // Runs the same checks once with the period current and once with it a year old.
        foreach (var during in new[] { true, false })
            using (var play = ToCapsuleToy(s => s.SetInt("fish", 500), during))
            {
                Assert.Equal(during, Obj("Canvas/CapsuleBanner") != null);
                if (during) Assert.Equal("はっぴ", Obj("Canvas/CapsuleBanner/EventEquipInfo/Name").GetComponent<Text>().text);
                // 期間中の表もラインナップに並ぶものだけ
                Func<string, string[]> pool = n => Obj("EventManager/" + n).GetComponentsInChildren<CapsuleDataTable>()
                    .SelectMany(t => Enumerable.Range(0, t.size).Select(t.GetEquipmentDataKey)).OrderBy(k => k).ToArray();
                Assert.Equal(NormalPool.OrderBy(k => k), pool("EventNormalCapsule"));
                Assert.Equal(RarePool.OrderBy(k => k), pool("EventRareCapsule"));
                Buy(play, Normal).UntilScene("CapsuleOpen");
                // -1 is the default for a key never written, so a sum of -2 over the two entries
                // means that table set was never touched. During the event only the event tables
                // are written; after it, only the normal ones.
                var tables = Enumerable.Range(0, 2).Select(i => SaveManager.Instance.GetInt("EventNormalCapsuleTable[" + i + "]", -1)).ToArray();
                Assert.Equal(during, tables.Sum() != -2);
                Assert.Equal(!during, SaveManager.Instance.GetInt("NormalCapsuleTable[0]", -1) + SaveManager.Instance.GetInt("NormalCapsuleTable[1]", -1) != -2);
                var drawn = Play.Find<CapsuleManager>().equipment.name;
                Assert.Contains(drawn, NormalPool);
            }
    }

    [Fact]
    public void OpeningPlaysTheSequenceThenOkWithLevelUpAndBackToMain()
    {
        // レアはきもの (レベル 1) だけが残る: 引くとレベル 2 / 3
        using (var play = ToCapsuleToy(s => { s.SetInt("PurchasableCurrencyKey", 10); Max(s, "tora101", "mona101", "tama301"); s.SetInt("Neko[0]201", 1); }))
        {
            // The rare purchase spends all 10 of the currency and raises tama201 from 1 to 2.
            Buy(play, Rare).UntilScene("CapsuleOpen").Run("wait 0.5");
            Assert.Equal(0, PurchasableCurrencyManager.instance.currencyCount);
            Assert.Equal(2, Count("tama201"));
            Assert.True(Obj("CapsuleRare").activeSelf);
            Assert.Null(Obj("CapsuleNormal"));
            play.Run("click Canvas/CapsuleToyOpenButton", "wait 2.6");
            Assert.Null(Obj("Canvas/CapsuleToyOpenButton"));
            Assert.Null(Obj("CapsuleRare"));
            // Whole lines are counted, so exactly two knock sounds must have played within the 2.6
            // s after opening.
            Assert.Equal(2, play.Output.Split('\n').Count(l => l == "sound: 14_knock"));
            Assert.Contains("sound: 15_open", play.Output);
            Assert.True(Obj("BackGroundCapsureRare").GetComponent<Animator>().GetBool("isAlphaBlend"));
            Assert.Equal("gallery_bt_off", Obj("EquipmentIcon").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("capsule_name_tama", Obj("NekoNameSprite").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("玉之丞专用", Obj("NekoNameSprite/NekoNameText").GetComponent<Text>().text);

            // 名札の後に紙の札とキラキラ (星は 0.1 秒, 0.2 秒と間をあけて出る), その後に OK と LEVEL UP
            play.Run("wait 1.2");
            Assert.Equal("きもの", Obj("Canvas/PaperPlate/EquipmentNameText").GetComponent<Text>().text);
            Assert.Contains("能力： ", Obj("Canvas/PaperPlate/SkillText").GetComponent<Text>().text);
            Assert.NotNull(Obj("Glitter0/Star2"));
            Assert.True(Obj("Canvas/OkButton").GetComponent<Button>().interactable);
            Assert.Null(Obj("Canvas/NewEffect"));
            // Level 2 of a cap of 3 shows as "2" and "/3".
            Assert.Equal("2", Obj("Canvas/LevelUpEffect/NowLevelText").GetComponent<Text>().text);
            Assert.Equal("/3", Obj("Canvas/LevelUpEffect/MaxLevelText").GetComponent<Text>().text);
            Assert.Null(Play.Find<CapsuleManager>());

            play.Run("click Canvas/OkButton").UntilScene("Main");
            Assert.DoesNotContain("exception", play.Output);
        }
    }
}
