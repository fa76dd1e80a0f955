// Unity エディタが持っていたゲームのデータ (ネコ, 着せ替え, アイテム, ウチネコのパーツと声, ミッション, 交換,
// プレゼント) を, ソースの列挙・キー・名前に合わせた一番簡単な形で並べる. Init シーンのマネージャーが持つ.
// アセットバンドルの中の絵やアニメーションは名前だけ: ネコとその着せ替えはネコのキーの名前のバンドル ("tama"),
// ウチネコのパーツと声のボタンは "utineko", 着せ替えのボタンの既定の絵は "kyotsu", アイテムのボタンは "item".
using NEquipment;
using UnityEngine;

namespace Scenes
{
    public static class GameData
    {
        // ---- ネコ (NekoData.NekoId の順) ----
        // strNekoId: 着せ替えのキーの頭 (PlayerDataManager の既定 "tama000" など)
        public static readonly string[] NekoKeys = { "tama", "miko", "lucy", "tora", "mona", "kanpa", "uti", "una", "titi", "bube", "hoi" };
        public static readonly string[] NekoNames = { "玉之丞", "ミコガミ", "ルー&シー", "トラ", "モナカ", "カンパチ", "ウチネコ", "ウナギ", "チチウエ", "ブルルベルル", "ホイップ" };
        static readonly string[] NekoColors = { "#F4B183", "#9DC3E6", "#FFE699", "#F8CBAD", "#C5E0B4", "#B4C7E7", "#FFFFFF", "#D9D9D9", "#C9C9C9", "#E2F0D9", "#FBE5D6" };
        // 鳴き声は AudioManager の SE ("music" バンドル)
        static readonly string[] Mews = { "mew01", "mew02", "mew03" };

        // 遊べるネコ: ウチネコ (ID_UTINEKO) はネコの一覧に出ず, ウチネコ作りで作る
        public static NekoData.NekoId[] ReleaseNeko()
        {
            var list = new System.Collections.Generic.List<NekoData.NekoId>();
            for (var id = NekoData.NekoId.ID_TAMANOJOU; id < NekoData.NekoId.ID_ALL; id++)
                if (id != NekoData.NekoId.ID_UTINEKO) list.Add(id);
            return list.ToArray();
        }

        // NekoDataManager.NekoDataObj: ネコごとのプレハブ
        public static GameObject[] NekoPrefabs()
        {
            var prefabs = new GameObject[NekoKeys.Length];
            for (int i = 0; i < NekoKeys.Length; i++)
            {
                string key = NekoKeys[i];
                prefabs[i] = Player.BuildAsset(() =>
                {
                    var go = Build.Obj("NekoData_" + key);
                    Build.Add<NekoData>(go, "_name", NekoNames[i], "_strNekoId", key, "id", (NekoData.NekoId)i,
                        "mewSoundFile", Mews[i % Mews.Length], "assetBundleName", key, "imageColorString", NekoColors[i],
                        "hukidashiPosition", new Vector2(0f, 120f), "nekoGalleryProfileSprite", Sprite.Placeholder("gallery_profile_" + key),
                        "standardSprite", key + "_standard");
                    return go;
                });
            }
            return prefabs;
        }

        // ---- 着せ替え ----
        // レアリティごとの最大所持数 (= 最大レベル)
        public static readonly int[] MaxPossessionNum = { 10, 5, 3, 1 };

        // ネコごとの着せ替え: ローカルキー ("000" ははだか), 名前, レアリティ. 玉之丞だけ多め.
        public static readonly string[] EquipKeys = { "000", "001", "101" };
        public static readonly string[] TamaEquipKeys = { "000", "001", "101", "201", "301" };
        static readonly string[] EquipNames = { "いつもの毛並み", "はっぴ", "ゆかた", "きもの", "よろい", "ランキングの服" };
        // ランキングで 1 位を重ねたときにもらえる NPC の服 ("499", WelletecRanking). レアリティは 4
        public const string NpcEquipKey = "499";
        static readonly string[] NpcNeko = { "tama", "miko", "lucy", "tora" };

        // EquipmentDataManager の子: ネコのキーの名前の子の下に, "tama000" の名前で着せ替えを置く
        public static void Equipments(GameObject manager)
        {
            for (int i = 0; i < NekoKeys.Length; i++)
            {
                var neko = Build.Obj(NekoKeys[i], manager);
                var keys = i == (int)NekoData.NekoId.ID_TAMANOJOU ? TamaEquipKeys : EquipKeys;
                foreach (var localKey in keys)
                    Equipment(neko, (NekoData.NekoId)i, localKey);
                if (System.Array.IndexOf(NpcNeko, NekoKeys[i]) >= 0) Equipment(neko, (NekoData.NekoId)i, NpcEquipKey);
            }
        }

        static void Equipment(GameObject parent, NekoData.NekoId id, string localKey)
        {
            string neko = NekoKeys[(int)id];
            string key = neko + localKey;
            bool npc = localKey == NpcEquipKey;
            var rarity = npc ? RARITY.RARITY_FOUR : (RARITY)(localKey[0] - '0');
            int n = npc ? EquipNames.Length - 1 : System.Array.IndexOf(TamaEquipKeys, localKey);
            var go = Build.Obj(key, parent);
            var fields = new object[]
            {
                "equipName", EquipNames[n], "id", id, "localKey", localKey, "rarity", rarity,
                "_basePrice", 100 * (n + 1), "_price", 100 * (n + 1),
                "_strSitAnimationSprite", new[] { key + "_sit01", key + "_sit02" },
                "_strSleepAnimationSprite", new[] { key + "_sleep01", key + "_sleep02" },
                "strAnimatorRun", key + "_anim", "strAnimatorRunSub", "", "strAnimatorRunTwin", "",
                "strMainSceneAnimator", key + "_main", "strRunSprite", key + "_run", "strSitSprite", key + "_sit",
                "loadAssetBundleName", neko,
            };
            if (id == NekoData.NekoId.ID_UTINEKO) Build.Add<UtinekoEquipmentData>(go, fields);
            // 玉之丞の "201" は保存のキーを入れ替えられる服 (入れ替え先はまだ無い)
            else if (key == "tama201") Build.Add<OverrideEquipmentData>(go, fields);
            else Build.Add<EquipmentData>(go, fields);

            // 能力とスキル: はだかには無い
            switch (localKey)
            {
                case "001":
                    Build.Add<ScoreUp>(go, "scoreUpDefaultClear", 102f, "scoreUpClear", 1f);
                    break;
                case "101":
                    Build.Add<FishUp>(go, "rateUpDefaultGetSnack", 105f, "rateUpGetSnack", 1f);
                    Build.Add<JumpPowerUp>(go);
                    break;
                case "201":
                    Build.Add<Luck>(go, "extendDefaultWidth", 110f, "extendDefaultHeight", 110f, "extendWidth", 2f, "extendHeight", 2f);
                    Build.Add<TripleJump>(go);
                    break;
                case "301":
                    Build.Add<GroupBonus>(go, "scoreUpDefaultSnackPerfect", 120f, "scoreUpSnackPerfect", 5f);
                    // 回数は 100 で 1 回 (PerfectGuard が 100 で割る)
                    Build.Add<PerfectGuard>(go, "GutsDefaultCount", 100f, "AddGutsCount", 0f);
                    Build.Add<Glide>(go);
                    break;
            }
            // ほかの能力とスキルは持てる服 (カプセルの服) のどれかに. 割合は ％ (ジャンプは 1 回の点の上限)
            switch (key)
            {
                case "tama001":
                    Build.Add<DistanceScoreUp>(go, "scoreUpDefaultClear", 10f, "scoreUpClear", 1f);
                    break;
                case "lucy001":
                    Build.Add<ScoreUpByJump>(go, "defaultLimitBonus", 50f, "limitBonus", 5f);
                    break;
                case "miko101":
                    Build.Add<KawaraProbabilityShot>(go, "rateUpDefaultShot", 5f, "rateUpShot", 1f);
                    Build.Add<KawaraMoveDown>(go);
                    break;
                case "tora101":
                    Build.Add<NekoSpeedUp>(go);
                    Build.Add<UnderDash>(go);
                    break;
                case "mona101":
                    Build.Add<SuperGlide>(go);
                    break;
                case "tama201":
                    Build.Add<Mizukiri>(go);
                    break;
                case "tama301":
                    Build.Add<ProbabilityGuard>(go, "GutsDefaultProbability", 30f, "AddGutsProbability", 0f);
                    break;
            }
        }

        // ---- アイテム (ItemData.ITEM_KIND の順. ITEM_NONE_OVERLAP は ITEM_FISH_UP と同じ 5 なので置かない) ----
        static readonly ItemData.ITEM_KIND[] ItemKinds =
        {
            ItemData.ITEM_KIND.ITEM_JUMP_UP, ItemData.ITEM_KIND.ITEM_TRIPLE_JUMP, ItemData.ITEM_KIND.ITEM_GLIDE, ItemData.ITEM_KIND.ITEM_UNDER_DASH,
            ItemData.ITEM_KIND.ITEM_DRAW_COLLIDER_UP, ItemData.ITEM_KIND.ITEM_FISH_UP, ItemData.ITEM_KIND.ITEM_GUARD,
        };
        // 保存のキーは "Item:" + Key
        public static readonly string[] ItemKeys = { "JumpUp", "TripleJump", "Glide", "UnderDash", "DrawColliderUp", "FishUp", "Guard" };
        static readonly int[] ItemPrices = { 300, 500, 500, 300, 300, 500, 1000 };

        public static GameObject[] ItemPrefabs()
        {
            var prefabs = new GameObject[ItemKinds.Length];
            for (int i = 0; i < ItemKinds.Length; i++)
            {
                prefabs[i] = Player.BuildAsset(() =>
                {
                    var go = Build.Obj("ItemData_" + ItemKeys[i]);
                    Build.Add<ItemData>(go, "kind", ItemKinds[i], "key", ItemKeys[i], "price", ItemPrices[i],
                        "explanationSprite", Sprite.Placeholder("item_explanation_" + ItemKeys[i]),
                        "strNormalButtonSprite", "item_button_off", "strSelectButtonSprite", "item_button_on");
                    return go;
                });
            }
            return prefabs;
        }

        // イメージチケット: 保存のキーは "OtherItem:" + Key
        public const string ImageTicketKey = "ImageTicket";

        public static GameObject[] OtherItemPrefabs()
        {
            return new[]
            {
                Player.BuildAsset(() =>
                {
                    var go = Build.Obj("OtherItemData_" + ImageTicketKey);
                    Build.Add<OtherItemData>(go, "kind", OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET, "key", ImageTicketKey);
                    return go;
                }),
            };
        }

        // ---- ウチネコ ----
        // 層の子の名前 (NUtinekoImage.IMAGE_LAYER の順)
        public static readonly string[] UtinekoLayers = { "Color", "Pattern", "Mouth", "Eye" };
        // 色と模様はシルエットごと: 名前は SearchKey + "_s01" (UtinekoDataManager.ColorAndPatternGeneration)
        static readonly string[][] UtinekoSearchKeys =
        {
            new[] { "color01", "color02" },
            new[] { "pattern01", "pattern02" },
            new[] { "mouth01", "mouth02" },
            new[] { "eye01", "eye02" },
        };
        static readonly string[] Silhouettes = { "_s01", "_s02", "_s03" };
        // 声: ボタン名, 声 (AudioManager の SE), ボタンの絵, アイコンの絵, バンドル ("text" バンドルのこの名前の CSV)
        public const string MewSoundFileName = "mewSoundList";

        // UtinekoDataManager の子: 層ごとにパーツを置く
        public static void UtinekoParts(GameObject manager)
        {
            for (int layer = 0; layer < UtinekoLayers.Length; layer++)
            {
                var parent = Build.Obj(UtinekoLayers[layer], manager);
                bool bySilhouette = layer <= (int)NUtinekoImage.IMAGE_LAYER.PATTERN;
                foreach (var searchKey in UtinekoSearchKeys[layer])
                {
                    if (!bySilhouette) { UtinekoPart(parent, (NUtinekoImage.IMAGE_LAYER)layer, searchKey, searchKey); continue; }
                    foreach (var s in Silhouettes) UtinekoPart(parent, (NUtinekoImage.IMAGE_LAYER)layer, searchKey + s, searchKey);
                }
            }
        }

        static void UtinekoPart(GameObject parent, NUtinekoImage.IMAGE_LAYER layer, string name, string searchKey)
        {
            Build.Add<UtinekoPartsData>(Build.Obj(name, parent), "id", layer,
                "sit01Sprite", name + "_sit01", "sit02Sprite", name + "_sit02", "sleep01Sprite", name + "_sleep01", "sleep02Sprite", name + "_sleep02",
                "iconSprite", name + "_icon", "_strSitAnimationSprite", new[] { name + "_sit01", name + "_sit02" },
                "_strSleepAnimationSprite", new[] { name + "_sleep01", name + "_sleep02" }, "loadAssetBundleName", "utineko", "searchKey", searchKey);
        }

        // ---- デイリーミッション (3 つ: 走った距離, 魚, スコア. 難しさごとの必要数と, 報酬の魚) ----
        public static DailyMissionData[] Missions()
        {
            return new[]
            {
                Mission(DailyMission.REQUIRE_CATEGORY.MISSION_RUN_DISTANCE, 500, 1000, 2000, 100, "distance"),
                Mission(DailyMission.REQUIRE_CATEGORY.MISSION_GET_FISH, 50, 100, 200, 100, "fish"),
                Mission(DailyMission.REQUIRE_CATEGORY.MISSION_GET_SCORE, 5000, 10000, 20000, 100, "score"),
            };
        }

        static DailyMissionData Mission(DailyMission.REQUIRE_CATEGORY category, int easy, int normal, int difficult, int reward, string icon)
        {
            var m = new DailyMissionData();
            Build.Set(m, "_requireCategory", category);
            Build.Set(m, "_requireEasy", easy);
            Build.Set(m, "_requireNormal", normal);
            Build.Set(m, "_requireDifficult", difficult);
            Build.Set(m, "_rewardCategory", DailyMission.REWARD_CATEGORY.REWARD_FISH);
            Build.Set(m, "_rewardNum", reward);
            // 難しさ (DIFFICULTY) の順の絵
            m.requireSprite = new[] { Sprite.Placeholder("mission_" + icon + "_easy"), Sprite.Placeholder("mission_" + icon + "_normal"), Sprite.Placeholder("mission_" + icon + "_difficult") };
            return m;
        }

        // ---- 交換 (ItemTrader の子の TradeData: 名前で探される) ----
        public static void Trades(GameObject trader)
        {
            Trade(trader, "Heart1", TradeData.ItemCategory.Item_Heart, 1, TradeData.RequireCategory.Require_Donyatsubou, 1);
            Trade(trader, "Heart5", TradeData.ItemCategory.Item_Heart, 5, TradeData.RequireCategory.Require_Donyatsubou, 4);
            Trade(trader, "Fish1000", TradeData.ItemCategory.Item_Fish, 1000, TradeData.RequireCategory.Require_Donyatsubou, 3);
            Trade(trader, "Donyatsubou1", TradeData.ItemCategory.Item_Donyatsubou, 1, TradeData.RequireCategory.Require_Fish, 3000);
            // Main のお店 (MainPresents.cs): アイテムとネコも買える
            Trade(trader, "Guard3", TradeData.ItemCategory.Item_Item, 3, TradeData.RequireCategory.Require_Donyatsubou, 2).itemKind = ItemData.ITEM_KIND.ITEM_GUARD;
            Trade(trader, "JumpUp1Fish", TradeData.ItemCategory.Item_Item, 1, TradeData.RequireCategory.Require_Fish, 500).itemKind = ItemData.ITEM_KIND.ITEM_JUMP_UP;
            Trade(trader, "NekoHoi", TradeData.ItemCategory.Item_Neko, 1, TradeData.RequireCategory.Require_Donyatsubou, 5).nekoId = NekoData.NekoId.ID_HOIPPU;
        }

        static TradeData Trade(GameObject trader, string name, TradeData.ItemCategory item, int giveNum, TradeData.RequireCategory require, int requireNum)
        {
            return Build.Add<TradeData>(Build.Obj(name, trader), "_itemName", name, "item", item, "_giveItemNum", giveNum, "require", require, "_requireNum", requireNum);
        }

        // ---- プレゼント (PresentDataTable の子: ItemPresenter がチュートリアルの後に一度ずつ送る) ----
        public static void Presents(GameObject table)
        {
            Build.Add<PresentData>(Build.Obj("FirstPlayPresent", table), "_condition", PresentData.PRESENTCONDITION.NO_LIMIT,
                "_platform", PresentData.TARGETPLATFORM.PLATFORM_ALL, "_presentName", "FirstPlayPresent", "_presentUserIDList", new uint[0],
                "_category", PresentData.CATEGORY.PRESENT_DONYATSU, "_reason", PresentData.REASON.REASON_FIRST_PLAY, "_presentNum", 10);
            Build.Add<PresentData>(Build.Obj("ReleasePresent", table), "_condition", PresentData.PRESENTCONDITION.FIRST_APPLICATION_START_UP_TIME,
                "_limitYear", 2030, "_limitMonth", 12, "_limitDay", 31,
                "_platform", PresentData.TARGETPLATFORM.PLATFORM_ALL, "_presentName", "ReleasePresent", "_presentUserIDList", new uint[0],
                "_category", PresentData.CATEGORY.PRESENT_EQUIPMENT, "_equipDictionaryKey", "tama101", "_reason", PresentData.REASON.REASON_ELSE,
                "_elseReasonText", "配信記念", "_presentNum", 1);

            // Main のシーンのプレゼント (MainPresents.cs): 期限切れ, iPhone だけ, ユーザー ID を名指し (機種変更の表も同じ ID)
            Build.Add<PresentData>(Build.Obj("OldPresent", table), "_condition", PresentData.PRESENTCONDITION.LATEST_APPLICATION_START_UP_TIME,
                "_limitYear", 2020, "_limitMonth", 1, "_limitDay", 31, "_platform", PresentData.TARGETPLATFORM.PLATFORM_ALL, "_presentName", "OldPresent",
                "_presentUserIDList", new uint[0], "_category", PresentData.CATEGORY.PRESENT_FISH, "_reason", PresentData.REASON.REASON_APOLOGY, "_presentNum", 1000);
            Build.Add<PresentData>(Build.Obj("IPhonePresent", table), "_platform", PresentData.TARGETPLATFORM.PLATFORM_IPHONE, "_presentName", "IPhonePresent",
                "_presentUserIDList", new uint[0], "_category", PresentData.CATEGORY.PRESENT_HEART, "_reason", PresentData.REASON.REASON_APOLOGY, "_presentNum", 5);
            Build.Add<PresentData>(Build.Obj("UserPresent", table), "_platform", PresentData.TARGETPLATFORM.PLATFORM_ANDROID, "_presentName", "UserPresent",
                "_presentUserIDList", new[] { PresentUserID }, "_category", PresentData.CATEGORY.PRESENT_ITEM_GUARD, "_reason", PresentData.REASON.REASON_APOLOGY, "_presentNum", 2);
        }
        // 名指しのプレゼントを受け取るユーザー ID
        public const uint PresentUserID = 20240401;
    }
}
