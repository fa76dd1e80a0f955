// Init シーンの代役: ゲームのデータを用意するシーン. InitMain と, 破棄されないデータのマネージャー達
// (それぞれのデータの子やプレハブを持つ). InitMain がデータを読み込み, 次のシーン
// (初回は Opening, その日の最初はログインボーナス, それ以外は Main) へ移る.
using UnityEngine;
using static Scenes.Build;

namespace Scenes
{
    public static class Init
    {
        public static void Scene()
        {
            Add<InitMain>(Obj("InitMain"), "initialNekoId", NekoData.NekoId.ID_TAMANOJOU, "initialEquipId", "tama000");

            Add<NekoDataManager>(Obj("NekoDataManager"), "releaseNeko", GameData.ReleaseNeko(), "NekoDataObj", GameData.NekoPrefabs());
            var equipment = Obj("EquipmentDataManager");
            Add<EquipmentDataManager>(equipment, "strNekoID", GameData.NekoKeys, "maxPossessionNum", GameData.MaxPossessionNum);
            GameData.Equipments(equipment);
            Add<ItemDataManager>(Obj("ItemDataManager"), "ItemDataObj", GameData.ItemPrefabs());
            Add<OtherItemDataManager>(Obj("OtherItemDataManager"), "OtherItemDataObj", GameData.OtherItemPrefabs());
            var parts = Obj("UtinekoDataManager");
            Add<UtinekoDataManager>(parts, "strUtinekoLayerID", GameData.UtinekoLayers, "_strMewSoundFileName", GameData.MewSoundFileName);
            GameData.UtinekoParts(parts);
            Add<UtinekoManager>(Obj("UtinekoManager"), "_utinekoHasMax", 3, "_makeRequireDonyatubou", 500);
            Add<PlayerDataManager>(Obj("PlayerDataManager"));
            Add<EquipmentManager>(Obj("EquipmentManager"));
            Add<FriendNekoManager>(Obj("FriendNekoManager"), "_comingPercent", 30);

            var mission = Obj("DailyMissionManager");
            Add<DailyMissionFactory>(mission, "missionData", GameData.Missions());
            Add<DailyMissionManager>(mission, "missionCount", 3);

            Add<FishManager>(Obj("FishManager"));
            Add<PurchasableCurrencyManager>(Obj("PurchasableCurrencyManager"));
            Add<StaminaManager>(Obj("StaminaManager"), "_recoverSeconds", 600f);
            var trader = Obj("ItemTrader");
            // Unity's AudioClip has no Placeholder member; there a clip comes from an imported
            // asset or from AudioClip.Create.
            Add<ItemTrader>(trader, "tradeSe", AudioClip.Placeholder("01_decide_1"));
            GameData.Trades(trader);
            Add<PresentStock>(Obj("PresentStock"));
            var table = Obj("PresentDataTable");
            Add<PresentDataTable>(table);
            GameData.Presents(table);

            // 広告: AdfurikunUtility は広告 SDK のオブジェクト (あると AdfurikunManager が広告を用意する)
            Obj("AdfurikunUtility");
            Add<AdfurikunManager>(Obj("AdfurikunManager"));
            var movie = Obj("AdvertisementMovieManager");
            var reward = Add<PresentData>(Obj("RewardData", movie), "_platform", PresentData.TARGETPLATFORM.PLATFORM_ALL, "_presentUserIDList", new uint[0],
                "_category", PresentData.CATEGORY.PRESENT_DONYATSU, "_reason", PresentData.REASON.REASON_MOVIE_PLAY, "_presentNum", 1);
            Add<AdvertisementMovieManager>(movie, "rewardData", reward, "_maxCanPlayMovie", 6);

            // ---- ギャラリーのネコ (EquipmentManager の子, Gallery.cs) ----
            Gallery.AnimGallery(GameObject.Find("EquipmentManager"));
        }
    }
}
