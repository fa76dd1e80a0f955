// CapsuleToy シーンの代役 (カプセルトイ): ノーマル (魚) とレア (ドニャツボウ) の台. 台のボタンは確認のパネルを開き,
// 買うと CapsuleManager が引いて CapsuleOpen へ移る. ラインナップのボタンは出てくる着せ替えの一覧 (全部集めたら
// 「いっぱい」のパネル). CapsuleManager の子の CapsuleData / CapsuleDataTable が抽選表, EventManager が 1 つのイベント
// (期間中はバナーを出し, 抽選表を入れ替える). 着せ替えは Init の EquipmentDataManager にある名前 ("tama001") で指す.
using NEquipment;
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static class CapsuleToy
    {
        public static void Scene()
        {
            var canvas = Canvas("Canvas");
            Text("Text", Add<FishGauge>(UI("FishGauge", canvas)).gameObject, "");
            Text("Text", Add<DonyatsubouGauge>(UI("DonyatsubouGauge", canvas)).gameObject, "");
            var banner = Add<Image>(UI("CapsuleBanner", canvas), "sprite", Sprite.Placeholder("capsule_event_banner")).gameObject;
            Text("Text", banner, "年末年始イベント開催中！");
            // イベントの着せ替えの紹介: 名前, 絵, 能力 (着せ替えのデータを持つ子から)
            var info = UI("EventEquipInfo", banner);
            var equip = Obj("lucy001", info);
            Add<EquipmentData>(equip, "equipName", "はっぴ", "id", NekoData.NekoId.ID_LU_AND_CY, "localKey", "001", "strRunSprite", "lucy001_run", "loadAssetBundleName", "lucy");
            Add<ScoreUp>(equip, "scoreUpDefaultClear", 102f, "scoreUpClear", 1f);
            Add<ScoreUpByJump>(equip, "defaultLimitBonus", 50f, "limitBonus", 5f);
            Add<EventEquipInfoObj>(info, "EquipDataObj", equip, "EquipNameText", Text("Name", info, ""), "EquipImage", Add<Image>(UI("Image", info)),
                "EquipParamText", Text("Param", info, ""));

            var leftTop = Button("LeftTopButton", canvas, null);
            leftTop.onClick.AddListener(Add<CapsuleToyButton>(leftTop.gameObject).LeftTopButtonPush);
            var menu = Button("MenuButton", canvas, null);
            Add<PanelManager>(Obj("PanelManager"), "state", PanelManager.SCENE_STATE.CAPSULE, "parentObject", Canvas("PanelCanvas"),
                "noticePanelParent", Canvas("NoticeCanvas"), "leftTopButton", leftTop.gameObject, "rightTopButton", menu.gameObject);

            // 台: 値段, 回すボタン (確認のパネル), ラインナップのボタン
            var normal = Machine("NormalCapsuleToy", canvas, CheckPanel("NormalCheckPanel", "ノーマルカプセルをまわしますか？", Capsule.CAPSULE_RARITY.NOMAL));
            var rare = Machine("RareCapsuleToy", canvas, CheckPanel("RareCheckPanel", "レアカプセルをまわしますか？", Capsule.CAPSULE_RARITY.RARE));

            var managerObj = Obj("CapsuleManager");
            var capsules = new[]
            {
                Lottery(managerObj, "NormalCapsule", "NormalCapsuleTable", new float[] { 80, 20 }, new int[0],
                    Table(RARITY.RARITY_ONE, new[] { "tama001", "miko001", "lucy001" }),
                    Table(RARITY.RARITY_TWO, new[] { "tama101", "miko101" })),
                Lottery(managerObj, "RareCapsule", "RareCapsuleTable", new float[] { 70, 25, 5 }, new[] { 2 },
                    Table(RARITY.RARITY_TWO, new[] { "tora101", "mona101" }),
                    Table(RARITY.RARITY_THREE, new[] { "tama201" }),
                    Table(RARITY.RARITY_FOUR, new[] { "tama301" })),
            };
            var manager = Add<CapsuleManager>(managerObj, "capsuleData", capsules, "CapsuleToyPrice", new[] { 500, 10, 0 },
                "normalCapsuleToyText", new[] { normal.price }, "rareCapsuleToyText", new[] { rare.price },
                "fishEmptyPlatePrefab", Panel("FishEmptyPanel", p => Text("Message", p, "おさかなが足りません")),
                "donyatubouEmptyPanelPrefab", Panel("DonyatubouEmptyPanel", p => Text("Message", p, "ドニャツボウが足りません")),
                "NormalButton", normal.turn.gameObject, "RareButton", rare.turn.gameObject, "capsuleBanner", banner,
                "normalGatyaPanel", LineUpPanel("NormalGatyaPanel", "ノーマルカプセルのラインナップ",
                    new[] { "玉之丞", "ミコガミ", "ルー&シー" }, new[] { new[] { "はっぴ", "ゆかた" }, new[] { "はっぴ", "ゆかた" }, new[] { "はっぴ" } }),
                "rareGatyaPanel", LineUpPanel("RareGatyaPanel", "レアカプセルのラインナップ",
                    new[] { "玉之丞", "トラ", "モナカ" }, new[] { new[] { "きもの", "よろい" }, new[] { "ゆかた" }, new[] { "ゆかた" } }),
                "fullGatyaPanel", Panel("FullGatyaPanel", p => Text("Message", p, "このカプセルの着せ替えはすべて集めました")));
            normal.lineUp.onClick.AddListener(manager.OpenNormalGatyaPanel);
            rare.lineUp.onClick.AddListener(manager.OpenRareGatyaPanel);

            // イベント: 期間とカプセルの中身. ラインナップは台に 1 つなので, 中身はそこに並ぶ着せ替え
            // (通常の着せ替えとイベントの着せ替えが半々. イベントの着せ替えはバナーで紹介する)
            var eventObj = Obj("EventManager");
            Add<EventManager>(eventObj, "contentType", NEvent.EventContentType.CONTENT_CAPSULE, "startDate", "2026/12/01 00:00:00", "endDate", "2027/01/16 00:00:00",
                "eventCapsuleData", new[]
                {
                    Lottery(eventObj, "EventNormalCapsule", "EventNormalCapsuleTable", new float[] { 80, 20 }, new int[0],
                        Table(RARITY.RARITY_ONE, new[] { "tama001", "miko001" }, new[] { "lucy001" }),
                        Table(RARITY.RARITY_TWO, new[] { "tama101" }, new[] { "miko101" })),
                    Lottery(eventObj, "EventRareCapsule", "EventRareCapsuleTable", new float[] { 70, 25, 5 }, new[] { 2 },
                        Table(RARITY.RARITY_TWO, new[] { "tora101" }, new[] { "mona101" }),
                        Table(RARITY.RARITY_THREE, new[] { "tama201" }),
                        Table(RARITY.RARITY_FOUR, new[] { "tama301" })),
                });
        }

        class MachineParts { public Text price; public Button turn, lineUp; }

        static MachineParts Machine(string name, GameObject canvas, GameObject checkPanel)
        {
            var go = UI(name, canvas);
            var m = new MachineParts { price = Text("PriceText", go, "") };
            // 回すボタンは引けるものが残っていれば CapsuleManager が押せるようにする
            m.turn = Button("TurnButton", go, null);
            m.turn.interactable = false;
            m.turn.onClick.AddListener(Add<OpenPanelButton>(m.turn.gameObject, "nextMakePanelPrefab", checkPanel).CallMakeNoticePanel);
            m.lineUp = Button("LineUpButton", go, null);
            return m;
        }

        // 抽選表: 確率の重み, 引き直しの目印になる表の番号, 個人テーブルの保存キー, 子の CapsuleDataTable
        static CapsuleData Lottery(GameObject parent, string name, string tableKey, float[] weights, int[] resetFlagIndex, params System.Action<GameObject>[] tables)
        {
            var go = Obj(name, parent);
            for (int i = 0; i < tables.Length; i++) tables[i](Obj("Table" + i, go));
            return Add<CapsuleData>(go, "rareProbability", weights, "_resetFlagIndex", resetFlagIndex, "personalTableKey", tableKey);
        }

        // レアリティごとの表: NormalTable (と EventTable) の子が着せ替え (ネコとローカルキーだけ)
        static System.Action<GameObject> Table(RARITY rarity, string[] normal, string[] eventKeys = null)
        {
            return go =>
            {
                Equipments(Obj("NormalTable", go), normal);
                if (eventKeys != null) Equipments(Obj("EventTable", go), eventKeys);
                Add<CapsuleDataTable>(go, "rarity", rarity);
            };
        }

        static void Equipments(GameObject table, string[] keys)
        {
            foreach (var key in keys)
            {
                string neko = key.Substring(0, key.Length - 3);
                Add<EquipmentData>(Obj(key, table), "id", (NekoData.NekoId)System.Array.IndexOf(GameData.NekoKeys, neko), "localKey", key.Substring(neko.Length));
            }
        }

        // PanelManager が開くパネル: MenuPanel と閉じるボタン (CapsuleToyButton.DestroyPanel)
        internal static GameObject Panel(string name, System.Action<GameObject> content)
        {
            return Player.BuildAsset(() =>
            {
                var go = UI(name);
                Add<MenuPanel>(go);
                content(go);
                Button("CloseButton", go, Add<CapsuleToyButton>(go).DestroyPanel);
                return go;
            });
        }

        static GameObject CheckPanel(string name, string message, Capsule.CAPSULE_RARITY rarity)
        {
            return Panel(name, p =>
            {
                Text("Message", p, message);
                var yes = Button("YesButton", p, null);
                yes.onClick.AddListener(Add<CapsuleToyButton>(yes.gameObject, "_rarity", rarity).CapusleBuyButton);
            });
        }

        // ラインナップ: Content の下にネコごとの CapsuleListTextMaker. 次のネコの一覧は前のネコのものが作る
        static GameObject LineUpPanel(string name, string title, string[] nekoNames, string[][] equipNames)
        {
            var text = Player.BuildAsset(() => Add<Text>(UI("ListText")).gameObject);
            GameObject next = null;
            for (int i = nekoNames.Length - 1; i > 0; i--)
            {
                int n = i;
                var after = next;
                next = Player.BuildAsset(() => ListMaker(UI("List" + n), text, nekoNames[n], equipNames[n], after));
            }
            return Panel(name, p =>
            {
                Text("Title", p, title);
                ListMaker(UI("List0", UI("Content", p)), text, nekoNames[0], equipNames[0], next);
            });
        }

        static GameObject ListMaker(GameObject go, GameObject text, string nekoName, string[] equipNames, GameObject next)
        {
            Add<CapsuleListTextMaker>(go, "TextObject", text, "nekoName", nekoName, "nekoNameOffsetY", 30f, "EquipmentNameList", equipNames,
                "EquipmentTextOffsetY", 0f, "nextMaker", next);
            return go;
        }
    }
}
