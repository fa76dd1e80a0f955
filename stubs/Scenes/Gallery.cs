// Gallery シーンの代役 (ギャラリー): 11 匹のネコのボタン (ロックは鍵の絵), 名前とプロフィールの絵, 選んだネコの
// 着せ替えのボタン (2 つで 1 ページ, 矢印とボタンの上のスワイプでめくる, 長押しで詳細), ネコの動きを変えるボタンと戻るボタン.
// ギャラリーのネコ (EquipmentManager.galleryAnim の "AnimGallery") は Init の EquipmentManager の子で, ここで作る.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static class Gallery
    {
        public static void Scene()
        {
            var canvas = Canvas("Canvas");
            var buttons = Add<GalleryButton>(canvas);
            Button("BackButton", canvas, buttons.EndGalleryButton);
            Button("RandomAnimationButton", canvas, buttons.NekoRandomAnimationButton);

            // ネコの一覧: 選んだネコに枠
            var nekoContent = UI("ContentNeko", UI("NekoScroll", canvas));
            Add<Image>(UI("CheckFrameN", nekoContent), "sprite", Sprite.Placeholder("gallery_check_frame"));
            var nekoSprites = new Sprite[GameData.NekoKeys.Length];
            for (int i = 0; i < nekoSprites.Length; i++) nekoSprites[i] = Sprite.Placeholder("gallery_neko_" + GameData.NekoKeys[i]);
            Add<GalleryNekoButtonMaker>(UI("NekoButtons", nekoContent), "betweenX", 90f, "lockSprite", Sprite.Placeholder("gallery_lock"),
                "nekoSprite", nekoSprites, "baseObject", Player.BuildAsset(NekoButton));

            // 着せ替えの一覧: 幅 150 の窓に 75 ずつ並べ, ContentEquip ごと 1 ページ (2 つ) ずつ動かす
            var mask = UI("EquipMask", canvas);
            Add<RectMask2D>(mask);
            mask.GetComponent<RectTransform>().sizeDelta = new Vector2(150f, 100f);
            var content = UI("ContentEquip", mask);
            Add<Image>(UI("CheckFrameE", content), "sprite", Sprite.Placeholder("gallery_check_frame"));
            var equipMaker = Add<GalleryEquipButtonMaker>(UI("EquipButtons", content), "betweenX", 75f, "nakedSprite", Sprite.Placeholder("gallery_naked"),
                "lockSprite", Sprite.Placeholder("gallery_unknown"), "baseObject", Player.BuildAsset(EquipButton), "parentXposOffset", -37.5f);
            var scroll = Add<ButtonScroll>(content, "easetype", Easing.TYPE.OUT_QUAD, "_duration", 0.3, "buttonMaker", equipMaker);
            var arrows = UI("EquipArrows", canvas);
            var icons = Add<ListIconMaker>(UI("ListIconEquip", canvas), "_rowCount", 2, "_drawNumGroup", 2, "iconSpriteWhite", Sprite.Placeholder("list_icon_white"),
                "iconSpriteBlack", Sprite.Placeholder("list_icon_black"), "type", ListIconMaker.TYPE.TYPE_GALLERY_EQUIP, "_arrowButtonParent", arrows.transform);
            var arrow = Add<ArrowButton>(content, "type", ArrowButton.TYPE.TYPE_GALLERY_EQUIP, "iconMaker", icons, "buttonScroll", scroll, "buttonMaker", equipMaker);
            Button("NextArrow", arrows, arrow.PushNext);
            Button("BackArrow", arrows, arrow.PushBack);

            // 着せ替えの詳細 (長押しで開く)
            var detail = UI("DetailPanel", canvas);
            Add<DetailPanel>(detail, "equipNameText", Text("EquipNameText", detail, ""), "nowLevelText", Text("NowLevelText", detail, ""),
                "maxLevelText", Text("MaxLevelText", detail, ""), "nekoSprite", Add<Image>(UI("NekoImage", detail)), "SkillText", new[] { Text("SkillText", detail, "") });
            Button("CloseButton", detail, () => detail.SetActive(false));
            detail.SetActive(false);

            Add<GalleryManager>(Obj("GalleryManager"), "nameText", Text("NameText", canvas, ""), "nekoProfileImage", Add<Image>(UI("NekoProfileImage", canvas)),
                "detailPanel", detail);
        }

        static GameObject NekoButton()
        {
            var b = Button("NekoButton", null, null);
            b.GetComponent<RectTransform>().sizeDelta = new Vector2(80f, 80f);
            b.onClick.AddListener(Add<GalleryNekoButton>(b.gameObject).PushButton);
            return b.gameObject;
        }

        // 着せ替えのボタン: 押すと着る. 押している間は長押しを数え, 離したときに横に動いていればページをめくる
        static GameObject EquipButton()
        {
            var b = Button("EquipButton", null, null);
            var equip = Add<GalleryEquipButton>(b.gameObject);
            var swipe = Add<GalleryButtonSwipeScroll>(b.gameObject, "rejectDistance", 50f);
            b.onClick.AddListener(equip.PushButton);
            var trigger = Add<EventTrigger>(b.gameObject);
            // Unity's EventTrigger has no pointerDown or pointerUp members; it keeps a triggers
            // list of entries, each pairing an EventTriggerType such as PointerDown with a
            // callback that takes a BaseEventData argument.
            trigger.pointerDown.AddListener(equip.PushDown);
            trigger.pointerDown.AddListener(swipe.StartTouch);
            trigger.pointerUp.AddListener(equip.PushUp);
            trigger.pointerUp.AddListener(swipe.EndTouch);
            return b.gameObject;
        }

        // Init の EquipmentManager の子: ギャラリーのネコ (ギャラリーにいる間だけ出る). 走る, 滑空, やられの状態
        public static void AnimGallery(GameObject equipmentManager)
        {
            var anim = Obj("AnimGallery", equipmentManager);
            var neko = Obj("GalleryNeko", anim);
            Add<SpriteRenderer>(neko);
            var animator = Add<Animator>(neko);
            // Unity's Animator has no AddState method; there the states, and the parameters that
            // switch between them, come from an AnimatorController assigned to the component.
            animator.AddState(null, "Run");
            animator.AddState("IsGlide", "Tamanojou@Glide");
            animator.AddState("IsDead", "Tamanojou@Dead");
            neko.SetActive(false);
            Set(equipmentManager.GetComponent<EquipmentManager>(), "galleryAnim", anim);
        }
    }
}
