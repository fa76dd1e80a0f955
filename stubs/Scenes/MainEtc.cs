// Main シーンの代役のメニュー (EtcMenu) の残り: 週のランキングのパネル (期間, 点数, 上位 20 行), 機種変更の
// データのパネル (ネコごとの服の数, ウチネコの数, ウチネコの服のまとまりごとの数, 今の日時), デバッグのパネル
// (魚, ドーナツ棒, 服のレベル, ネコの解放, プレゼント, ウチネコの削除). メニューのボタンは押すと決定の SE.
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static partial class Main
    {
        static void EtcMenuEntries(GameObject menu)
        {
            EtcButton("RankingButton", menu, Prefab("RankingPanel", RankingPanel));
            EtcButton("ChangeModelButton", menu, Prefab("ChangeModelPanel", ChangeModelPanel));
            Add<DebugObject>(EtcButton("DebugButton", menu, Prefab("DebugPanel", DebugPanel)).gameObject);
        }

        static Button EtcButton(string name, GameObject menu, GameObject panel)
        {
            var b = Button(name, menu, null);
            var se = b.gameObject.AddComponent<PlaySoundButton>();
            Set(se, "seKind", System.Enum.ToObject(typeof(PlaySoundButton).GetNestedType("SE_KIND", System.Reflection.BindingFlags.NonPublic), 0));
            b.onClick.AddListener(se.PlaySe);
            b.onClick.AddListener(Add<OpenPanelButton>(b.gameObject, "nextMakePanelPrefab", panel).CallMakePanel);
            return b;
        }

        // 順位の行: 順位, 名前, 点数 (上位 10 行は服の走る絵も)
        static void RankingPanel(GameObject go)
        {
            var rows = new System.Collections.Generic.List<GameObject>();
            for (int i = 1; i <= 20; i++)
            {
                var row = UI("Rank" + i, go);
                Text("Rank", row, i.ToString());
                Text("Name", row, "");
                Text("Score", row, "");
                if (i <= 10) Add<Image>(UI("Neko", row));
                rows.Add(row);
            }
            Add<WelletecRanking>(go, "perdate", Text("PeriodStart", go, ""), "enddate", Text("PeriodEnd", go, ""), "score", Text("Score", go, ""));
            Add<WelletecRankingC>(go, "ranking", rows);
        }

        // ChangeModelNum は子の名前がネコのキーの服の一覧を読む. ウチネコの服はレアリティのまとまりの最後
        // ("uti115" など) ごとに数をまとめる
        static void ChangeModelPanel(GameObject go)
        {
            var list = UI("ChangeModelNum", go);
            GameData.Equipments(list);
            var uti = list.transform.Find("uti").gameObject;
            foreach (var key in new[] { "115", "215", "315", "415" })
                Add<EquipmentData>(Obj("uti" + key, uti), "id", NekoData.NekoId.ID_UTINEKO, "localKey", key);
            Add<ChangeModelNum>(list, "strNekoID", GameData.NekoKeys, "nekoText", Text("NekoText", go, ""),
                "utinekoText", Text("UtinekoText", go, ""), "utinekoEquipmentText", Text("UtinekoEquipmentText", go, ""));
            Add<ChangeModelUpdateDate>(go, "text", Text("Date", go, ""));
        }

        // ボタンは数を引数に渡すエディタの呼び出し. プレゼントはネコを送る (DebugPanel.SetPresent がネコを決める)
        static void DebugPanel(GameObject go)
        {
            var present = Player.BuildAsset(() => Add<PresentData>(Obj("DebugPresent"), "_platform", PresentData.TARGETPLATFORM.PLATFORM_ALL,
                "_presentUserIDList", new uint[0], "_category", PresentData.CATEGORY.PRESENT_NEKO, "_elseReasonText", "デバッグ", "_presentNum", 1).gameObject);
            var debug = Add<global::DebugPanel>(go, "presentObj", present);
            Button("AddFishButton", go, null).onClick.AddListener(debug.DebugAddFish, 10000);
            Button("AddDonyatsuButton", go, null).onClick.AddListener(debug.DebugAddDonyatsu, 100);
            Button("SetEquipmentButton", go, null).onClick.AddListener(debug.DebugSetEquipment, 1);
            Button("AddEquipmentButton", go, null).onClick.AddListener(debug.DebugAddEquipment, 1);
            Button("LevelEquipmentButton", go, null).onClick.AddListener(Add<DebugEquipment>(go).SetLevelEquipment, 1);
            for (int rarity = 1; rarity <= 4; rarity++)
                Button("MaxEquipmentButton" + rarity, go, null).onClick.AddListener(debug.DebugSetMaxEquipment, rarity);
            foreach (var id in GameData.ReleaseNeko())
            {
                var neko = UI(GameData.NekoKeys[(int)id], go);
                Button("SwitchButton", neko, null).onClick.AddListener(debug.SwitchGetsNeko, (int)id);
                Button("PresentButton", neko, null).onClick.AddListener(debug.SetPresent, (int)id);
            }
            Button("DeleteUtinekoButton", go, debug.DestoryUtineko);
        }
    }
}
