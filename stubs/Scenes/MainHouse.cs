// Main シーンの代役のウチネコの家の側: ウチネコの一覧 (部品の絵を重ねたボタン, 空きの枠は押せない), 選んだウチネコ
// (部品と服の絵, 名前. 着せ替えの間は服の名前) と名前を変えるボタン (かなのキーボード), ウチネコの着せ替え
// (服の一覧. 持っていない服は鍵. 押すと試着).
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static partial class Main
    {
        static partial void HousePanels(GameObject canvas, Animator[] panels)
        {
            var panel = panels[7].gameObject;

            // ウチネコの一覧: 3 匹分の枠
            var content = UI("ContentUtineko", UI("UtinekoScroll", panel));
            var button = Player.BuildAsset(() =>
            {
                var b = Button("UtinekoButton", null, null);
                b.onClick.AddListener(Add<UtinekoButton>(b.gameObject, "_nametextObjPoint", "Canvas/UtinekoPanel/NowUtineko/RenameButton").PushButton);
                var parts = UI("PartsParent", b.gameObject);
                foreach (var layer in GameData.UtinekoLayers) Add<Image>(UI(layer, parts));
                return b.gameObject;
            });
            Add<UtinekoButtonMaker>(UI("UtinekoButtonMaker", content), "iconMaker", Add<ListIconMaker>(UI("ListIconUtineko", panel)),
                "_baseUtinekoObject", button, "_blankObject", Player.BuildAsset(() => Button("UtinekoBlankButton", null, null).gameObject),
                "_rowCount", 3, "_columnCount", 1, "_blankButtonOff", Sprite.Placeholder("utineko_bt_off"), "_blankButtonOn", Sprite.Placeholder("utineko_bt_on"), "betweenX", 120f);

            // 選んだウチネコ: 部品の 4 枚と服の絵 (座った絵), 名前と名前を変えるボタン
            var now = UI("NowUtineko", panel);
            var layers = new Image[5];
            for (int i = 0; i < layers.Length; i++) layers[i] = Add<Image>(UI("Layer" + i, now));
            var info = Add<NowUtinekoInfoChanger>(now, "kind", 1, "imageLayerObj", layers, "UtinekoNameText", Text("NameText", now, ""));
            var rename = Button("RenameButton", now, null);
            rename.onClick.AddListener(Add<OpenPanelButton>(rename.gameObject, "nextMakePanelPrefab", UtinekoMake.KeyBoardPanel()).CallMakePanel);

            // ウチネコの着せ替え (4): 服の一覧 (4 着で 1 ページ)
            var outfit = UI("UtinekoEquipmentPanel", panel);
            var icons = Add<UtinekoListIconMaker>(UI("ListIconUtinekoEquip", outfit), "_rowCount", 4, "_drawNumGroup", 4,
                "_arrowButtonParent", UI("UtinekoEquipArrows", outfit).transform);
            var maker = Add<UtinekoEquipButtonMaker>(UI("UtinekoEquipButtonMaker", UI("ContentUtinekoEquip", UI("UtinekoEquipScroll", outfit))),
                "_rowCount", 4, "_columnCount", 1, "_baseObject", Prefab<UtinekoEquipButton>("UtinekoEquipButton", b => b.PushButton), "iconMaker", icons,
                "UnknownObject", Player.BuildAsset(() => Add<Image>(UI("Unknown"), "sprite", Sprite.Placeholder("equip_unknown")).gameObject), "betweenX", 100f);
            Add<UtinekoEquipmentPanel>(outfit, "_equipButtonMaker", maker, "_nekoInfo", info);
            outfit.SetActive(false);
            panels[4] = Add<Animator>(outfit);
        }
    }
}
