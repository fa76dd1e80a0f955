// Main シーンの代役のお店の側: ネコの一覧とプロフィール, ネコの着せ替え (一覧, 詳しい説明), 走る前のアイテム,
// 走り出すボタン. 一覧はページごとに矢印とスワイプで動く.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static partial class Main
    {
        // ネコのパネル (お店 - ネコ)
        static void NekoPanel(GameObject panel)
        {
            var profile = UI("NekoProfile", panel);
            Add<NekoProfilePanel>(profile, "nameText", Text("Name", profile, ""), "nekoProfileImage", Add<Image>(UI("Image", profile)));
            Add<NowEquipmentNekoSpriteChanger>(Add<Image>(UI("NowEquipNeko", panel)).gameObject);
            var data = UI("NowEquipData", panel);
            Add<NekoEquipmentDataPanel>(data, "equipNameText", Text("Name", data, ""), "nowLevelText", Text("Level", data, ""),
                "maxLevelText", Text("MaxLevel", data, ""), "skillText", Text("Skill", data, ""));

            // ボタンは 100 ずつ並び, 5 匹で 1 ページ
            var names = GameData.NekoKeys.Where(k => k != "uti").Concat(new[] { "comingsoon" }).ToArray();
            var maker = List<NekoButtonMaker>(panel, "Neko", ArrowButton.TYPE.TYPE_NEKO, 5, 100f, new Vector2(0.3f, 0.5f),
                Prefab<NekoButton>("NekoButton", b => b.PushButton));
            // Unity's Sprite class has no Placeholder method. A real sprite comes from an imported
            // asset or from Sprite.Create with a texture.
            Set(maker, "lockSprite", Sprite.Placeholder("neko_lock"));
            Set(maker, "nekoSprite", names.Select(n => Sprite.Placeholder("neko_button_" + n)).ToArray());
            Set(maker, "nekoChoiceSprite", names.Select(n => Sprite.Placeholder("neko_button_" + n + "_on")).ToArray());
            Set(maker, "rowCount", 5);
            Set(maker, "drawOneBlock", 5);
        }

        // 着せ替えのパネル: 服の一覧 (4 着で 1 ページ) と, 選んだ服の詳しい説明
        static Animator EquipmentPanel(GameObject canvas)
        {
            var panel = UI("EquipmentPanel", canvas);
            var maker = List<EquipButtonMaker>(panel, "Equip", ArrowButton.TYPE.TYPE_EQUIP, 4, 100f, new Vector2(0.4125f, 0.5f),
                Prefab<EquipButton>("EquipButton", b => b.PushButton));
            Set(maker, "_rowCount", 4);
            Set(maker, "UnknownObject", Player.BuildAsset(() => Add<Image>(UI("Unknown"), "sprite", Sprite.Placeholder("equip_unknown")).gameObject));
            Set(maker, "comingSoonSprite", Sprite.Placeholder("equip_comingsoon"));
            Add<EquipmentPanel>(panel, "equipButtonMaker", maker.gameObject);
            var detail = UI("DetailPanel", panel);
            Add<DetailPanel>(detail, "maxLevelText", Text("MaxLevel", detail, ""), "equipNameText", Text("Name", detail, ""),
                "nowLevelText", Text("Level", detail, ""), "nekoSprite", Add<Image>(UI("Neko", detail)), "SkillText", new[] { Text("Skill", detail, "") });
            panel.SetActive(false);
            return Add<Animator>(panel);
        }

        // 道具のパネル: アイテムのボタンと持っている数 (無ければ値段), 説明, 走り出すボタン
        static Image ItemPanel(GameObject panel)
        {
            var kinds = new[] { ItemData.ITEM_KIND.ITEM_JUMP_UP, ItemData.ITEM_KIND.ITEM_TRIPLE_JUMP, ItemData.ITEM_KIND.ITEM_GLIDE, ItemData.ITEM_KIND.ITEM_UNDER_DASH,
                ItemData.ITEM_KIND.ITEM_DRAW_COLLIDER_UP, ItemData.ITEM_KIND.ITEM_FISH_UP, ItemData.ITEM_KIND.ITEM_GUARD };
            var text = Add<ItemTextMaker>(UI("ItemTextMaker", panel), "needFishPrefab", Player.BuildAsset(() => CountPrefab("NeedFish")),
                "hasItemPrefab", Player.BuildAsset(() => CountPrefab("HasItem")), "ItemKind", kinds, "betweenX", 120f);
            Add<ItemButtonMaker>(UI("ItemButtonMaker", panel), "baseObject", Prefab<ItemButton>("ItemButton", b => b.PushButton), "yetSprite", Sprite.Placeholder("item_yet"),
                "buttonList", kinds, "itemTextMaker", text, "betweenX", 120f);
            var start = Button("StartButton", panel, null);
            start.onClick.AddListener(Add<MainButton>(start.gameObject).GoRunGame);
            return Add<Image>(UI("Explanation", panel));
        }

        static GameObject CountPrefab(string name)
        {
            var go = UI(name);
            Text("Text", go, "");
            return go;
        }

        // 押すと自分のスクリプトの処理を呼ぶ一覧のボタン
        static GameObject Prefab<T>(string name, System.Func<T, UnityEngine.Events.UnityAction> onClick) where T : Component
        {
            return Player.BuildAsset(() =>
            {
                var b = Button(name, null, null);
                b.onClick.AddListener(onClick(Add<T>(b.gameObject)));
                return b.gameObject;
            });
        }

        // ページのある一覧: 矢印, ページの印, スワイプする窓 (RectMask2D) とその中で動く中身とボタンを作るもの
        static T List<T>(GameObject panel, string name, ArrowButton.TYPE type, int perPage, float betweenX, Vector2 pivot, GameObject button) where T : ButtonMaker
        {
            var arrows = UI(name + "Arrows", panel);
            var icons = Add<ListIconMaker>(UI("ListIcon" + name, panel), "_rowCount", perPage, "_drawNumGroup", perPage, "type", (ListIconMaker.TYPE)type,
                "iconSpriteWhite", Sprite.Placeholder("list_icon_white"), "iconSpriteBlack", Sprite.Placeholder("list_icon_black"), "betweenX", 30f,
                "_arrowButtonParent", arrows.transform);
            var window = UI(name + "Scroll", panel);
            Add<RectMask2D>(window);
            var rect = window.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(perPage * betweenX, 200f);
            rect.pivot = pivot;
            var content = UI("Content" + name, window);
            var maker = Add<T>(UI(name + "ButtonMaker", content), "baseObject", button, "betweenX", betweenX);
            var scroll = Add<ButtonScroll>(content, "easetype", Easing.TYPE.OUT_QUAD, "_duration", 0.3, "buttonMaker", maker);
            foreach (var arrow in new[] { "NextButton", "BackButton", null })
            {
                var go = arrow != null ? Button(arrow, arrows, null).gameObject : window;
                var a = Add<ArrowButton>(go, "type", type, "iconMaker", icons, "buttonScroll", scroll, "buttonMaker", maker);
                if (arrow != null) go.GetComponent<Button>().onClick.AddListener(arrow == "NextButton" ? (UnityEngine.Events.UnityAction)a.PushNext : a.PushBack);
            }
            var swipe = Add<SwipeScroll>(window, "rejectDistance", 50f);
            var trigger = Add<EventTrigger>(window);
            // Unity's EventTrigger has no pointerDown or pointerUp events. It routes pointer
            // events through its triggers list of entries, each keyed by an EventTriggerType such
            // as PointerDown.
            trigger.pointerDown.AddListener(swipe.StartTouch);
            trigger.pointerUp.AddListener(swipe.EndTouch);
            return maker;
        }
    }
}
