// ClothShop シーンの代役 (ウチネコの服屋): レアリティのボタン, そのレアリティのウチネコの服の一覧 (押すと選んでいる
// ウチネコが試着し, 値段と名前が出る), 左上 (Main へ), 右下の大きいボタン (買う確認. 値段はドニャツボウ), 小さいボタン
// (レアリティへ戻る). 服は Init の EquipmentDataManager の "uti" の服.
using NEquipment;
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static class ClothShop
    {
        public static void Scene()
        {
            var canvas = Canvas("Canvas");
            Text("Text", Add<DonyatsubouGauge>(UI("DonyatsubouGauge", canvas)).gameObject, "");

            // 選んでいるウチネコ: 部品の 4 枚と服の絵 (試着), 名前
            var now = UI("NowUtineko", canvas);
            var layers = new Image[5];
            for (int i = 0; i < layers.Length; i++) layers[i] = Add<Image>(UI("Layer" + i, now));
            var info = Add<NowUtinekoInfoChanger>(now, "kind", 1, "imageLayerObj", layers, "UtinekoNameText", Text("NameText", now, ""));

            // レアリティ (NClothShop.PanelType の順のパネル)
            var rarity = UI("RarityPanel", canvas);
            var equipment = UI("EquipmentPanel", canvas);
            var maker = Add<ClothShopEquipButtonMaker>(UI("ClothShopEquipButtonMaker", UI("ContentClothShopEquip", UI("ClothShopEquipScroll", equipment))),
                "_baseObject", Player.BuildAsset(() => Button("ClothShopEquipButton", null, null).gameObject), "_rowCount", 4, "betweenX", 100f, "betweenY", 100f);
            var cloth = Add<Image>(UI("ClothText", equipment), "sprite", Sprite.Placeholder("cloth_name_plate")).gameObject;
            Text("Name", cloth, "");
            cloth.SetActive(false);
            Add<ClothShopEquipmentPanel>(equipment, "_equipButtonMaker", maker, "_nekoInfo", info, "_priceText", Text("PriceText", equipment, "0"), "_clothTextObj", cloth);
            equipment.SetActive(false);

            var leftTop = Button("LeftTopButton", canvas, null);
            var big = Button("RightBottomBigButton", canvas, null);
            Add<ChangeButton>(big.gameObject);
            var small = Button("RightBottomSmallButton", canvas, null);
            Add<PanelManager>(Obj("PanelManager"), "state", PanelManager.SCENE_STATE.CLOTH_SHOP, "parentObject", Canvas("PanelCanvas"),
                "noticePanelParent", Canvas("NoticeCanvas"), "leftTopButton", leftTop.gameObject);

            var manager = Add<ClothShopSceneManager>(Obj("ClothShopSceneManager"), "leftTopButton", leftTop, "rightBottomBigButton", big,
                "rightBottomSmallButton", small, "_panelAnimator", new[] { Add<Animator>(rarity), Add<Animator>(equipment) },
                "_checkBuyEquipPanelPrefab", UtinekoMake.Panel("CheckBuyEquipPanel", CheckBuyEquip));
            foreach (var r in new[] { RARITY.RARITY_ONE, RARITY.RARITY_TWO })
                Button("Rarity" + ((int)r + 1) + "Button", rarity, () => manager.SelectRarity((int)r));
        }

        // 買う確認: 服の絵, 名前, 値段. OK で払う
        static void CheckBuyEquip(GameObject go)
        {
            var panel = Add<CheckBuyEquipPanel>(go, "_equipImage", Add<Image>(UI("Equip", go)), "_nameText", Text("Name", go, ""), "_priceText", Text("Price", go, ""),
                "_donyatsubouEmptyPanel", UtinekoMake.Panel("DonyatubouEmptyPanel", p => Text("Message", p, "ドニャツボウが足りません")));
            Text("Message", go, "この服を買いますか？");
            Button("OKButton", go, panel.Buy);
        }
    }
}
