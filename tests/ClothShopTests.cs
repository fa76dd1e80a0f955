/*
 * Walks from Main through the footer's small and big buttons into ClothShop. It checks the rarity
 * lists and trying an outfit on. It also checks that a purchase costing more than the purchasable
 * currency held is refused, that an affordable one is bought, and that the outfit can be worn back
 * in Main.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ClothShopTests
{
    const string Outfit = "Canvas/EquipmentPanel/ClothShopEquipScroll/ContentClothShopEquip/ClothShopEquipButtonMaker/ClothShopEquipButton(Clone)";

    static string TextOf(string path) { return Obj(path).GetComponent<Text>().text; }

    [Fact]
    public void RarityListsItsOutfitsAPressTriesOneOnAndBuyingPaysDonyatsubouForAWearableOutfit()
    {
        using (var play = Play.ToMain(s => { Play.SaveOneUtineko(s); s.SetInt("PurchasableCurrencyKey", 250); }))
        {
            play.Run("click FooterCanvas/SmallButton", "wait 0.3", "click FooterCanvas/RightBottomBigButton").UntilScene("ClothShop").Run("wait 0.5");
            // Before any rarity is chosen the buy button is absent.
            Assert.Null(Obj("Canvas/RightBottomBigButton"));

            // レアリティ 2 はゆかただけ: 押すと試着し, 値段と名前
            play.Run("click Canvas/RarityPanel/Rarity2Button");
            Assert.Single(Object.FindObjectsOfType<Button>(), b => b.name == "ClothShopEquipButton(Clone)");
            Assert.False(Obj("Canvas/RightBottomBigButton").GetComponent<Button>().interactable);
            play.Run("click " + Outfit);
            Assert.Equal("uti101_sit", Obj("Canvas/NowUtineko/Layer4").GetComponent<Image>().sprite.name);
            Assert.Equal("300", TextOf("Canvas/EquipmentPanel/PriceText"));
            Assert.Equal("ゆかた", TextOf("Canvas/EquipmentPanel/ClothText/Name"));

            // 250 では 300 の服は買えない
            play.Run("click Canvas/RightBottomBigButton");
            Assert.Equal("300", TextOf("NoticeCanvas/CheckBuyEquipPanel(Clone)/Price"));
            // 250 held against a price of 300: confirming opens the empty-currency panel and
            // leaves nothing owned.
            play.Run("click NoticeCanvas/CheckBuyEquipPanel(Clone)/OKButton");
            Assert.NotNull(Obj("NoticeCanvas/DonyatubouEmptyPanel(Clone)"));
            Assert.Equal(0, EquipmentDataManager.Instance.GetEquipmentData("uti101").Count);
            play.Run("click NoticeCanvas/DonyatubouEmptyPanel(Clone)/CloseButton");

            // はっぴ (200) は買える. 持っている服はもう買えない
            play.Run("click Canvas/RarityPanel/Rarity1Button", "click " + Outfit, "click Canvas/RightBottomBigButton");
            Assert.Equal("はっぴ", TextOf("NoticeCanvas/CheckBuyEquipPanel(Clone)/Name"));
            // 200 taken from 250 leaves 50. The outfit is saved as Neko[6]001, and the buy button
            // turns off now that it is owned.
            play.Run("click NoticeCanvas/CheckBuyEquipPanel(Clone)/OKButton", "wait 0.1");
            Assert.Equal(50, PurchasableCurrencyManager.instance.currencyCount);
            Assert.Equal(1, SaveManager.Instance.GetInt("Neko[6]001", 0));
            Assert.False(Obj("Canvas/RightBottomBigButton").GetComponent<Button>().interactable);

            // 小さいボタンでレアリティへ, 左上で Main のウチネコの家へ. 買った服は着られる
            play.Run("click Canvas/RightBottomSmallButton");
            Assert.IsType<SelectRarityState>(Play.Find<ClothShopSceneManager>()._nowState);
            Assert.Null(Obj("Canvas/EquipmentPanel"));
            play.Run("click Canvas/LeftTopButton").UntilScene("Main").Run("wait 1");
            play.Run("click Canvas/UtinekoPanel/UtinekoScroll/ContentUtineko/UtinekoButtonMaker/UtinekoButton(Clone)");
            // Index 1 of the equip buttons found must be pressable once the outfit is owned.
            Assert.True(Object.FindObjectsOfType<UtinekoEquipButton>()[1].GetComponent<Button>().interactable);
            Assert.DoesNotContain("exception", play.Output);
        }
    }
}
