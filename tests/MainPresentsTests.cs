/*
 * xUnit tests for the Main scene's present box, present grants, scene presents, currency trades,
 * store packs, price labels, movie rewards and the recommend interstitial. Small helpers read
 * counts straight from the manager singletons and the present button's Animator. Most tests seed
 * NoScenePresents so that only the presents they add themselves are in the box. The native store
 * and ad side is simulated: AndroidJavaObject.SendToUnity injects replies, AndroidJavaObject.hasAd
 * toggles ad availability, and calls out appear in Output as "native:" lines. Tests that restart
 * reassign play and dispose it in finally, so the latest instance is always the one closed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MainPresentsTests
{
    /// <summary>
    /// Present panel clone. Rows is its button maker, whose children are named button0, button1 and
    /// so on from the top.
    /// </summary>
    const string Box = "PanelCanvas/PresentPanel(Clone)";
    const string Rows = Box + "/Scroll/Content/PresentButtonMaker";
    const string Shop = "PanelCanvas/TradeItemPanel(Clone)/Scroll/Content/";
    const string FishShop = "PanelCanvas/BuyCurrencyPanel(Clone)/";
    /// <summary>
    /// The store pack panel opened from several shops; pack buttons are named by product.
    /// </summary>
    const string Packs = "NoticeCanvas/PurchasePanel(Clone)/";

    /// <summary>
    /// The badge state is the IsStock bool on the present button's Animator, not a visible object.
    /// </summary>
    static bool Badge() { return GameObject.Find("Canvas/PresentButton").GetComponent<Animator>().GetBool("IsStock"); }
    static int Donyatsubou() { return PurchasableCurrencyManager.instance.currencyCount; }
    static int Fish() { return FishManager.Instance.fishCount; }
    static int Items(ItemData.ITEM_KIND kind) { return ItemDataManager.Instance.GetItemData(kind).Count; }
    /// <summary>
    /// Only presents with the movie-play reason are counted, so the scene presents never affect the
    /// total.
    /// </summary>
    static int Rewards() { return PresentStock.instance.GetPresentList().Count(p => p.reason == PresentData.REASON.REASON_MOVIE_PLAY); }

    // シーンのプレゼントは受け取り済みの保存
    static void NoScenePresents(SaveManager s) { s.SetInt("FirstPlayPresent", 1); s.SetInt("ReleasePresent", 1); }

    /// <summary>
    /// Every test gift uses the login-bonus reason and today's date; only its category and amount
    /// vary.
    /// </summary>
    static PresentData Gift(PresentData.CATEGORY category, int num)
    {
        return new PresentData { category = category, presentNum = num, reason = PresentData.REASON.REASON_LOGIN_BONUS, presentDate = DateTime.Today };
    }

    // 再起動して Main まで
    static Play Relaunch(Play play)
    {
        // The returned Play replaces the caller's, so callers must assign it back for later
        // disposal.
        return play.Restart().UntilScene("Start").Run("wait 1", "click Canvas/StartButton").UntilScene("Main").Run("wait 1");
    }

    [Fact]
    public void PresentBoxListsNewestFirstUpTo99ReceivesAllAndKeepsTheBadge()
    {
        // A plain try/finally is used instead of using because play is replaced by Relaunch twice.
        var play = Play.ToMain(NoScenePresents);
        try
        {
            Assert.False(Badge());
            // One hundred fish gifts, numbered 1 to 100, added oldest first.
            for (int i = 1; i <= 100; i++) PresentStock.instance.AddPresent(Gift(PresentData.CATEGORY.PRESENT_FISH, i));
            // The badge updates only after a frame passes.
            play.Run("wait 0.1");
            Assert.True(Badge());
            play = Relaunch(play);
            // The badge state survives a restart, so the stock was saved.
            Assert.True(Badge());
            play.Run("click Canvas/PresentButton");
            // The list caps at 99 rows, newest first: button0 holds the gift of 100 and button98
            // the gift of 2, so the gift of 1 is not listed.
            Assert.Equal(99, GameObject.Find(Rows).transform.childCount);
            Assert.Equal("鱼×100", Text(Rows + "/button0/Main"));
            Assert.Equal("鱼×2", Text(Rows + "/button98/Main"));

            int fish = Fish();
            play.Run("click " + Box + "/AllGetButton", "wait 0.1");
            // 5049 is 2 + 3 + … + 100, the amounts of the 99 listed rows.
            Assert.Equal(fish + 5049, Fish());
            Assert.Equal(0, GameObject.Find(Rows).transform.childCount);
            Assert.False(Badge());
            play = Relaunch(play);
            Assert.False(Badge());
            // After a restart the stock is still empty, so receiving all was saved.
            Assert.Empty(PresentStock.instance.GetPresentList());
        }
        finally { play.Dispose(); }
    }

    [Fact]
    public void EachPresentGrantsItsKindFromTheOnePresentPanel()
    {
        // Currency and fish start at zero so each grant can be compared with an exact value.
        using (var play = Play.ToMain(s => { NoScenePresents(s); s.SetInt("PurchasableCurrencyKey", 0); s.SetInt("fish", 0); }))
        {
            // The list shows newest first, so button0 is always the last gift still in stock. The
            // donyatsu gift comes first, then each receive() takes fish, guard, heart, equipment,
            // cat and ticket in turn.
            var gifts = new[]
            {
                Gift(PresentData.CATEGORY.PRESENT_IMAGE_TICKET, 2), Gift(PresentData.CATEGORY.PRESENT_NEKO, 1), Gift(PresentData.CATEGORY.PRESENT_EQUIPMENT, 1),
                Gift(PresentData.CATEGORY.PRESENT_HEART, 3), Gift(PresentData.CATEGORY.PRESENT_ITEM_GUARD, 2), Gift(PresentData.CATEGORY.PRESENT_FISH, 100),
                Gift(PresentData.CATEGORY.PRESENT_DONYATSU, 5),
            };
            // Cat and equipment gifts carry their target in extra fields; the category alone does
            // not say which.
            gifts[1].nekoid = NekoData.NekoId.ID_HOIPPU;
            gifts[2].equipDictionaryKey = "tama101";
            foreach (var g in gifts) PresentStock.instance.AddPresent(g);
            int hearts = StaminaManager.instance.staminaCount;

            play.Run("click Canvas/PresentButton");
            Assert.Equal("甜喵圈×5", Text(Rows + "/button0/Main"));
            // Receiving one present takes two clicks: the row's GetButton, then the confirm
            // panel's GetButton.
            Action receive = () => play.Run("click " + Rows + "/button0/GetButton", "click NoticeCanvas/OneGetExplainPanel(Clone)/GetButton");
            play.Run("click " + Rows + "/button0/GetButton");
            Assert.Equal("x 5", Text("NoticeCanvas/OneGetExplainPanel(Clone)/Amount"));
            play.Run("click NoticeCanvas/OneGetExplainPanel(Clone)/GetButton");
            // Confirming closes the explain panel before the next row is taken.
            Assert.Null(GameObject.Find("NoticeCanvas/OneGetExplainPanel(Clone)"));
            Assert.Equal(5, Donyatsubou());
            Assert.Equal(6, GameObject.Find(Rows).transform.childCount);
            receive();
            Assert.Equal(100, Fish());
            receive();
            Assert.Equal(2, Items(ItemData.ITEM_KIND.ITEM_GUARD));
            receive();
            Assert.Equal(hearts + 3, StaminaManager.instance.staminaCount);
            receive();
            Assert.Equal(1, EquipmentDataManager.Instance.GetEquipmentData("tama101").Count);
            receive();
            Assert.Equal(1, SaveManager.Instance.GetInt("Neko[10]", 0));
            receive();
            Assert.Equal(2, OtherItemDataManager.Instance.GetItemData(OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET).Count);
            // Seven receives empty the list.
            Assert.Equal(0, GameObject.Find(Rows).transform.childCount);
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void ScenePresentsGoOnceToTheirPlatformUserAndDateWindow()
    {
        // The user id is set to the one the scene's targeted present names. Fish start at zero,
        // and NoScenePresents is not used, so the scene presents run.
        var play = Play.ToMain(s => { s.SetString("UserIDKey", Scenes.GameData.PresentUserID.ToString()); s.SetInt("fish", 0); });
        try
        {
            // 全員向け 2 つと名指しの 1 つが箱に. 期限切れと iPhone 向けは来ない. 機種変更の表はそのまま受け取る
            var names = PresentStock.instance.GetPresentList().Select(p => p.GetPresentCategoryText()).ToArray();
            // Exactly these three land in the box, in this order.
            Assert.Equal(new[] { "防御×2", "ゆかた×1", "甜喵圈×10" }, names);
            // The 3000 fish and the two tickets arrive without going through the box.
            Assert.Equal(3000, Fish());
            Assert.Equal(2, OtherItemDataManager.Instance.GetItemData(OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET).Count);
            // These flags are never written: -1 is the default returned for a missing key.
            Assert.Equal(-1, SaveManager.Instance.GetInt("OldPresent", -1));
            Assert.Equal(-1, SaveManager.Instance.GetInt("IPhonePresent", -1));
            // After a restart the box still holds three and the fish did not grow, so nothing was
            // granted twice.
            play = Relaunch(play);
            Assert.Equal(3, PresentStock.instance.GetPresentList().Count);
            Assert.Equal(3000, Fish());
        }
        finally { play.Dispose(); }
        // ほかのユーザーには名指しのものは来ない
        using (play = Play.ToMain())
            Assert.Equal(2, PresentStock.instance.GetPresentList().Count);
    }

    [Fact]
    public void TradesGrantWhatTheTradeDataSaysPayAndRefuseWhenShort()
    {
        // Ten donyatsubou and 3500 fish fund the three trades below.
        using (var play = Play.ToMain(s => { NoScenePresents(s); s.SetInt("PurchasableCurrencyKey", 10); s.SetInt("fish", 3500); }))
        {
            // Each trade clicks a row, then OK on the confirm panel.
            Action<string> trade = row => play.Run("click " + row, "click NoticeCanvas/CheckTradePanel(Clone)/OKButton");
            play.Run("click Canvas/DonyatsuShopButton", "wait 0.1");
            Assert.Equal("× 3", Text(Shop + "Guard3/Text/TradeCountText"));
            trade(Shop + "Guard3");
            Assert.Equal(3, Items(ItemData.ITEM_KIND.ITEM_GUARD));
            trade(Shop + "NekoHoi");
            Assert.True(NekoDataManager.Instance.GetNekoData(NekoData.NekoId.ID_HOIPPU).CanUse);
            trade(Shop + "Fish1000");
            Assert.Equal(4500, Fish());
            // The three trades together spend all ten donyatsubou; fish go 3500 + 1000 = 4500.
            Assert.Equal(0, Donyatsubou());
            // 足りなければ確認を出さず, 購入の画面
            play.Run("click " + Shop + "Heart5");
            // With zero currency the click only logs a shortage message.
            Assert.Contains("甜喵棒不够!!", play.Output);
            Assert.Null(GameObject.Find("NoticeCanvas/CheckTradePanel(Clone)"));
            Assert.NotNull(GameObject.Find(Packs + "donyatsubou_010"));
            play.Run("click " + Packs + "CloseButton", "click PanelCanvas/TradeItemPanel(Clone)/CloseButton");

            // 魚で買う
            play.Run("click Canvas/FishShopButton", "wait 0.1");
            // 4500 − 3000 = 1500 fish for one donyatsubou.
            trade(FishShop + "Donyatsubou1/TradeButton");
            Assert.Equal(1500, Fish());
            Assert.Equal(1, Donyatsubou());
            trade(FishShop + "JumpUp1Fish/TradeButton");
            Assert.Equal(1, Items(ItemData.ITEM_KIND.ITEM_JUMP_UP));
            play.Run("click Canvas/FishShopButton", "wait 0.1", "click " + FishShop + "Donyatsubou1/TradeButton");
            // With 1000 fish left the button is not interactable, and the refused click leaves the
            // fish unchanged.
            Assert.Contains("Donyatsubou1/TradeButton is not interactable", play.Output);
            Assert.Equal(1000, Fish());
            play.Run("click " + FishShop + "CloseButton");

            // ハート屋さん: ドンヤツ棒が 1 つあれば交換, 無ければ購入の画面
            int hearts = StaminaManager.instance.staminaCount;
            play.Run("click Canvas/HeartShopButton", "wait 0.1");
            // Spends the single donyatsubou bought above for one heart.
            trade("PanelCanvas/HeartTradePanel/Scroll/Content/Heart1");
            Assert.Equal(hearts + 1, StaminaManager.instance.staminaCount);
            // With no donyatsubou left, the heart shop opens the purchase panel instead of the
            // trade panel.
            play.Run("click PanelCanvas/HeartTradePanel/CloseButton", "click Canvas/HeartShopButton");
            Assert.Null(GameObject.Find("PanelCanvas/HeartTradePanel"));
            Assert.NotNull(GameObject.Find("PanelCanvas/HeartPurchasePanel"));
            // 保存もされている
            Assert.Equal(3, SaveManager.Instance.GetInt("Item:Guard", 0));
            Assert.Equal(1, SaveManager.Instance.GetInt("Neko[10]", 0));
        }
    }

    [Fact]
    public void PacksGoToTheStoreUnpaidAddNothingAndPaidAddTheCount()
    {
        using (var play = Play.ToMain(s => { NoScenePresents(s); s.SetInt("PurchasableCurrencyKey", 0); }))
        {
            // Packs are reached from the fish shop's buy button; the confirm panel shows the
            // pack's count.
            play.Run("click Canvas/FishShopButton", "click " + FishShop + "BuyDonyatsuButton", "click " + Packs + "donyatsubou_033");
            Assert.Equal("33", Text("NoticeCanvas/CheckBuyDonyatsuPanel(Clone)/Count"));
            play.Run("click NoticeCanvas/CheckBuyDonyatsuPanel(Clone)/BuyButton", "wait 0.1");
            // Buying calls out to native with the pack's product id.
            Assert.Contains("native: doPurchase({\"purchaseID\":\"tamarun.donyatsubou_033\"", play.Output);
            // When the store reports failure, nothing is added.
            Assert.Contains("error: donyatsubou_033购买失败", play.Output);
            Assert.Equal(0, Donyatsubou());

            // ストアが支払われたと答える
            play.Run("click " + Packs + "donyatsubou_033", "click NoticeCanvas/CheckBuyDonyatsuPanel(Clone)/BuyButton");
            // Simulates the store's success reply for the same product id; the currency is added
            // and saved at once.
            AndroidJavaObject.SendToUnity("welletec8androidtounitypay", "SendToAndroidBuyMessage",
                "{\"success\":\"true\",\"message\":\"\",\"produceid\":\"tamarun.donyatsubou_033\"}");
            Assert.Equal(33, Donyatsubou());
            Assert.Equal(33, SaveManager.Instance.GetInt("PurchasableCurrencyKey", 0));
        }
    }

    [Fact]
    public void PriceLabelsShowThePriceTableOrFallBackToYen()
    {
        // priceTable is static and outlives a single Play, so it is cleared before and after to
        // keep other tests from seeing it.
        CheckBuyDonyatsuPanel.priceTable = null;
        try
        {
            using (var play = Play.ToMain(NoScenePresents))
            {
                Action open = () => play.Run("click Canvas/FishShopButton", "click " + FishShop + "BuyDonyatsuButton", "wait 0.1");
                open();
                // With no table the labels fall back to fixed yen prices.
                Assert.Equal("￥120", Text(Packs + "donyatsubou_010/Price"));
                play.Run("click " + Packs + "donyatsubou_033");
                Assert.Equal("￥360", Text("NoticeCanvas/CheckBuyDonyatsuPanel(Clone)/Yen"));
                play.Run("click NoticeCanvas/CheckBuyDonyatsuPanel(Clone)/CloseButton", "click " + Packs + "CloseButton", "click " + FishShop + "CloseButton");

                // ストアの価格表 (010 だけ)
                AndroidJavaObject.SendToUnity("welletec8androidtounitypay", "SendToAndroidPriceMessage",
                    "{\"success\":true,\"pujiatype\":\"\",\"errors\":\"\",\"value\":\"[{\\\"key\\\":\\\"donyatsubou_010\\\",\\\"value\\\":\\\"150\\\"}]\"}");
                // The price message's value field is itself a JSON string listing only 010. So 010
                // shows the store price and 033 keeps its fallback.
                open();
                Assert.Equal("￥150", Text(Packs + "donyatsubou_010/Price"));
                Assert.Equal("￥360", Text(Packs + "donyatsubou_033/Price"));
                play.Run("click " + Packs + "donyatsubou_010");
                Assert.Equal("￥150", Text("NoticeCanvas/CheckBuyDonyatsuPanel(Clone)/Yen"));
                // The confirm panel reads the same table: the store price for 010, the fallback
                // for 033.
                play.Run("click NoticeCanvas/CheckBuyDonyatsuPanel(Clone)/CloseButton", "click " + Packs + "donyatsubou_033");
                Assert.Equal("￥360", Text("NoticeCanvas/CheckBuyDonyatsuPanel(Clone)/Yen"));
            }
        }
        finally { CheckBuyDonyatsuPanel.priceTable = null; }
    }

    [Fact]
    public void MoviesPlayTheBlankAdRewardOnePresentEachSixADayUntilTheReset()
    {
        using (var play = Play.ToMain(NoScenePresents))
        {
            // Six plays. Before play i the panel shows 6 − i left, counting down 6, 5, … 1.
            for (int i = 0; i < 6; i++)
            {
                play.Run("click Canvas/MovieButton");
                Assert.Equal((6 - i).ToString(), Text("PanelCanvas/MoviePanel(Clone)/Count"));
                play.Run("click PanelCanvas/MoviePanel(Clone)/PlayButton", "wait 0.1");
                // Each play adds exactly one movie-reason present.
                Assert.Equal(i + 1, Rewards());
                Assert.NotNull(GameObject.Find("NoticeCanvas/GetDonyatsuPanel(Clone)"));
                play.Run("click NoticeCanvas/GetDonyatsuPanel(Clone)/CloseButton");
            }
            // One native ad call per play, counted line by line in Output.
            Assert.Equal(6, play.Output.Split('\n').Count(l => l.StartsWith("native: readyVideoAdShow")));
            // A seventh attempt shows zero left and the play button refuses the click.
            play.Run("click Canvas/MovieButton", "click PanelCanvas/MoviePanel(Clone)/PlayButton");
            Assert.Equal("0", Text("PanelCanvas/MoviePanel(Clone)/Count"));
            Assert.Contains("PlayButton is not interactable", play.Output);
            play.Run("click PanelCanvas/MoviePanel(Clone)/CloseButton", "click Canvas/FishShopButton", "click " + FishShop + "MovieButton", "wait 0.1");
            // The fish shop's counter shares the same daily count.
            Assert.Equal("0 / 6", Text(FishShop + "MovieCount"));
            Assert.Equal(6, Rewards());
            play.Run("click " + FishShop + "CloseButton");

            // 日替わりで 6 回に戻る. 広告が無ければ何も起きない
            Play.Find<MainMenu>().ResetMoviecount();
            play.Run("click Canvas/FishShopButton");
            Assert.Equal("6 / 6", Text(FishShop + "MovieCount"));
            // With no ad available the button gives no reward and uses no count.
            AndroidJavaObject.hasAd = false;
            play.Run("click " + FishShop + "MovieButton", "wait 0.1");
            Assert.Equal(6, Rewards());
            AndroidJavaObject.hasAd = true;
            play.Run("click " + FishShop + "MovieButton", "wait 0.1");
            Assert.Equal(7, Rewards());
            // One successful play leaves 5 of 6.
            Assert.Equal("5 / 6", Text(FishShop + "MovieCount"));
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void RecommendShowsTheInterstitialThenTakesInputAndNoBanner()
    {
        using (var play = Play.ToMain(NoScenePresents))
        {
            // Opening recommend shows the interstitial and logs its dismiss callback.
            play.Run("click Canvas/RecommendButton", "wait 0.1");
            Assert.Contains("native: intersAdShow(True)", play.Output);
            Assert.Contains("InterstitialAdCallBack AggregationInterstitialDismissScreen", play.Output);
            // Input is enabled again after the dismiss, so the next click still opens the present
            // box.
            Assert.True(EventSystem.current.enabled);
            play.Run("click Canvas/PresentButton");
            Assert.NotNull(GameObject.Find(Box));
            Assert.DoesNotContain("native: bannerShow", play.Output);
            Assert.DoesNotContain("exception", play.Output);
        }
    }
}
