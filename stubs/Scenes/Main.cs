// Main シーンの代役 (ホーム画面): 家のネコと友達ネコ, ゲージ, フッターのボタンとモード切替の演出,
// お店とウチネコの家のパネル, メニュー (設定, プレイデータ, ネコごとのプレイ回数), 終了の確認.
// パネルは PanelManager がプレハブから作る. ネコの一覧などのパネルの中身は Main のほかのファイルで作る.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static partial class Main
    {
        public static void Scene()
        {
            var canvas = Canvas("Canvas");
            var mainNeko = HomeNeko<MainNekoObject>("MainNeko", canvas);
            var utineko = HomeNeko<MainUtinekoObject>("MainUtineko", canvas);
            var layers = new Image[5];
            for (int i = 0; i < layers.Length; i++) layers[i] = Add<Image>(UI("Layer" + i, utineko.gameObject));
            Set(utineko, "_imageLayerObj", layers);
            Set(utineko, "_hukidashiPos", new Vector2(0f, 120f));
            Set(utineko, "hukidashiColor", Color.white);
            Set(utineko, "_kageObject", UI("MainUtinekoKage", canvas));
            // 友達ネコ: 押すと持ってきたものを見せ, 閉じると帰る
            var friend = Button("FriendNeko", canvas, null).gameObject;
            Add<Image>(UI("NekoImage", friend));
            var friendPanel = Prefab("FriendNekoPresentPanel", FriendNekoPresent);
            friendPanel.transform.Find("CloseButton").GetComponent<Button>().onClick.AddListener(friendPanel.GetComponent<FriendNekoPresentPanel>().CleanUpFriendNeko);
            friend.GetComponent<Button>().onClick.AddListener(Add<OpenPanelButton>(friend, "nextMakePanelPrefab", friendPanel).CallMakeNoticePanel);
            Add<MainMenu>(canvas, "checkQuit", Prefab("CheckQuit", CheckQuit, false), "noticePanel", Prefab("NoticePanel", p => Text("Message", p, "お知らせ")),
                "_mainNekoObject", mainNeko.gameObject, "_mainUtinekoObject", utineko.gameObject, "FriendNekoObject", friend,
                "_hasUtinekoPosition", new[] { new Vector2(-200f, -300f), new Vector2(200f, -300f), new Vector2(0f, -100f) },
                "_noneUtinekoPosition", new[] { new Vector2(0f, -300f), new Vector2(200f, -100f) });

            // ゲージ
            Text("Text", Add<FishGauge>(UI("FishGauge", canvas)).gameObject, "");
            Text("Text", Add<DonyatsubouGauge>(UI("DonyatsubouGauge", canvas)).gameObject, "");
            var stamina = UI("StaminaGauge", canvas);
            for (int i = 0; i < 5; i++) Add<Image>(UI("Heart" + i, stamina), "sprite", Sprite.Placeholder("main_heart"));
            Text("Time", stamina, "");
            Add<StaminaGauge>(stamina);
            var best = Button("BestScoreButton", canvas, null);
            Add<Animator>(best.gameObject);
            best.onClick.AddListener(Add<BestScoreButton>(best.gameObject).LookNewRecord);
            best.onClick.AddListener(Add<OpenPanelButton>(best.gameObject, "nextMakePanelPrefab", Prefab("PlayDataPanel", PlayDataPanel)).CallMakePanel);
            var present = Button("PresentButton", canvas, null);
            Add<Animator>(present.gameObject);
            Add<PresentButton>(present.gameObject);
            present.onClick.AddListener(Add<OpenPanelButton>(present.gameObject, "nextMakePanelPrefab", Prefab("PresentPanel", p => { Text("Title", p, "プレゼント"); PresentPanel(p); })).CallMakePanel);
            MissionImage(canvas);

            // ウチネコの家への入口 (ウチネコがいなければお知らせ) と, ほかのシーンへのボタン
            var house = Button("UtinekoHouseButton", canvas, null);
            SceneButton("GalleryButton", canvas, "Gallery");

            // お店とウチネコの家のパネル (番号はフッターの画像の番号, 7 はウチネコのパネル, 8 はネコの着せ替えのパネル)
            var panels = new Animator[9];
            panels[0] = ModePanel("NekoPanel", canvas, "ネコ");
            panels[1] = ModePanel("ItemPanel", canvas, "道具");
            panels[7] = ModePanel("UtinekoPanel", canvas, "ウチネコ");
            panels[8] = EquipmentPanel(canvas);
            HousePanels(canvas, panels);
            NekoPanel(panels[0].gameObject);
            var explanation = ItemPanel(panels[1].gameObject);
            // 家から走る: 着ている服の能力を持たせてから FreeRun へ
            var run = SceneButton("RunButton", canvas, "FreeRun");
            run.onClick.AddListener(Add<MainButton>(run.gameObject).SetNekoParamFlag);

            // フッター: 切替の演出のイベントが MainSceneManager のパネルを動かす
            var footer = Canvas("FooterCanvas");
            var change = Add<Animator>(footer);
            Add<MainModeChangeAnimation>(footer);
            change.AddState("Neko", "Neko", Ev(0f, "ItemPanelOutAnimation"), Ev(0f, "UtinekoPanelOutAnimation"), Ev(0.2f, "ButtonChange"), Ev(0.2f, "NekoPanelInAnimation"));
            change.AddState("Item", "Item", Ev(0f, "NekoPanelOutAnimation"), Ev(0f, "UtinekoPanelOutAnimation"), Ev(0.2f, "ButtonChange"), Ev(0.2f, "ItemPanelInAnimation"));
            change.AddState("Utineko", "Utineko", Ev(0f, "NekoPanelOutAnimation"), Ev(0f, "ItemPanelOutAnimation"), Ev(0.2f, "ButtonChange"), Ev(0.2f, "UtinekoPanelInAnimation"));
            var leftTop = FooterButton("LeftTopButton", footer, MainModeChangeButton.MAIN_BUTTON_KIND.LEFT_TOP);
            var big = FooterButton("RightBottomBigButton", footer, MainModeChangeButton.MAIN_BUTTON_KIND.RIGHT_BOTTOM_BIG);
            Add<ChangeButton>(big.gameObject);
            var small = FooterButton("SmallButton", footer, MainModeChangeButton.MAIN_BUTTON_KIND.RIGHT_BOTTOM_SMALL);
            Add<MoveSceneButton>(small.gameObject, "fadeTime", 0.3f, "moveSceenName", "UtinekoMake");
            Add<OpenPanelButton>(small.gameObject, "nextMakePanelPrefab", Prefab("UtinekoFullNotice", p => Text("Message", p, "ウチネコの家がいっぱいです")));
            Add<MainUtinekoTicket>(small.gameObject, "_moveUtinekoMakeSceneButton", small);
            var ticket = UI("ImageTicketNum", small.gameObject);
            Add<ImageTicketNum>(ticket, "text", Text("Text", ticket, ""));
            FooterButton("ShareButton", footer, MainModeChangeButton.MAIN_BUTTON_KIND.SHARE);

            var move = Add<MoveUtinekoPanel>(Obj("MoveUtinekoPanel"), "_moveSelectUtinekoButton", house, "_moveUtinekoMakeSceneButton", small);
            house.onClick.AddListener(move.MoveUtinekoState);
            // ウチネコがいないお知らせ: 作るボタンは部屋の空きを確かめて, フッターのボタンから作るシーンへ
            Add<OpenPanelButton>(house.gameObject, "nextMakePanelPrefab", Prefab("NoUtinekoNotice", p =>
            {
                Text("Message", p, "ウチネコがいません");
                Button("MakeButton", p, move.MoveUtinekoMakeScene);
            }));
            Add<MainSceneManager>(Obj("MainSceneManager"), "leftTopButton", leftTop, "_rightBottomBigButton", big, "rightBottomSmallButton", small,
                "_modeChangeAnimator", change, "_panelAnimator", panels);
            Add<RunReadyManager>(Obj("RunReadyManager"), "defaultItemExplanation", Sprite.Placeholder("item_explanation_default"), "_explanationImage", explanation);

            // パネルの置き場所と, メニュー
            var panelCanvas = Canvas("PanelCanvas");
            var noticeCanvas = Canvas("NoticeCanvas");
            var menuCanvas = Canvas("MenuCanvas");
            var menuButton = Button("MenuButton", canvas, null);
            var panelManager = Add<PanelManager>(Obj("PanelManager"), "state", PanelManager.SCENE_STATE.MAIN, "parentObject", panelCanvas, "noticePanelParent", noticeCanvas,
                "leftTopButton", leftTop.gameObject, "rightTopButton", menuButton.gameObject, "leftTopButtonChangeSprite", Sprite.Placeholder("main_bt_back"),
                "fishEmptyPanelPrefab", Prefab("FishEmptyPanel", p => Text("Message", p, "魚が足りません")), "heartEmptyPrefab", Prefab("HeartEmptyPanel", p => Text("Message", p, "ハートが足りません")));
            PanelPrefabs(panelManager);
            var menu = UI("EtcMenu", menuCanvas);
            Add<EtcMenu>(menu);
            MenuButton("SettingButton", menu, Prefab("EtcPanel", EtcPanel));
            MenuButton("PlayDataButton", menu, Prefab("PlayDataPanel", PlayDataPanel));
            MenuButton("PlayCountButton", menu, Prefab("PlayCountPanel", PlayCountPanel));
            EtcMenuEntries(menu);
            Add<UserIDText>(Text("UserIDText", menu, "").gameObject);
            Button("CloseButton", menu, () => menu.SetActive(false));
            menu.SetActive(false);
            menuButton.onClick.AddListener(() => menu.SetActive(true));
            Tutorial();
        }

        // ほかのファイルの部分 (MainHouse.cs: ウチネコ, MainPresents.cs: プレゼントとお店のパネル, MainTutorial.cs: チュートリアル)
        static partial void HousePanels(GameObject canvas, Animator[] panels);
        static partial void Tutorial();
        static partial void PresentPanel(GameObject panel);
        static partial void PanelPrefabs(PanelManager panelManager);

        static Button SceneButton(string name, GameObject parent, string scene)
        {
            var b = Button(name, parent, null);
            b.onClick.AddListener(Add<MoveSceneButton>(b.gameObject, "fadeTime", 0.3f, "moveSceenName", scene).MoveScene);
            return b;
        }


        // 家のネコ: 座るか寝るか. 押すと鳴いて反応し, 反応の途中で吹き出しが出て消える
        static T HomeNeko<T>(string name, GameObject parent) where T : MainNekoObjectBase
        {
            var go = UI(name, parent);
            var anim = Add<Animator>(go);
            // ウチネコは絵を重ねて動かす (SetSprite でコマを選ぶ)
            var frame = typeof(T) == typeof(MainUtinekoObject) ? new[] { Ev(0f, "SetSprite") } : new AnimationEvent[0];
            anim.AddState("StateSit", "Sit", frame);
            anim.AddState("StateSleep", "Sleep", frame);
            anim.AddState("React", "React", Ev(0.1f, "CreateHukidashiObject"), Ev(1.5f, "CleanUpHukidashiObject"));
            var hukidashi = Add<Image>(UI("Hukidashi", go)).gameObject;
            hukidashi.SetActive(false);
            var button = Add<Button>(go);
            var neko = Add<T>(go, "hukidashi", hukidashi, "hukidashiImage", new[] { Sprite.Placeholder("hukidashi01"), Sprite.Placeholder("hukidashi02") }, "button", button);
            button.onClick.AddListener(neko.PushNeko);
            return neko;
        }

        static Animator ModePanel(string name, GameObject parent, string title)
        {
            var go = UI(name, parent);
            Text("Title", go, title);
            go.SetActive(false);
            return Add<Animator>(go);
        }

        // フッターのボタン: 画像はフッターの画像の番号 (0〜6) ごと
        static Button FooterButton(string name, GameObject footer, MainModeChangeButton.MAIN_BUTTON_KIND kind)
        {
            var b = Button(name, footer, null);
            var sprites = new Sprite[7];
            for (int i = 0; i < sprites.Length; i++)
                sprites[i] = Sprite.Placeholder(kind == MainModeChangeButton.MAIN_BUTTON_KIND.SHARE ? "main_bt_recommend" : "main_bt_" + name + i);
            b.GetComponent<Image>().sprite = sprites[0];
            b.onClick.AddListener(Add<MainModeChangeButton>(b.gameObject, "kind", kind, "buttonSprite", sprites).PushButton);
            return b;
        }

        static void MenuButton(string name, GameObject menu, GameObject panel)
        {
            var b = Button(name, menu, null);
            b.onClick.AddListener(Add<OpenPanelButton>(b.gameObject, "nextMakePanelPrefab", panel).CallMakePanel);
        }

        static void MissionImage(GameObject canvas)
        {
            var go = UI("DailyMissionImage", canvas);
            var mission = UI("Mission", go);
            var allClear = Add<Image>(UI("AllClear", go), "sprite", Sprite.Placeholder("mission_all_clear"));
            allClear.gameObject.SetActive(false);
            Add<DailyMissionImage>(go, "iconImage", Add<Image>(UI("Icon", mission)), "requireImage", Add<Image>(UI("Require", mission)),
                "allClaerImage", allClear, "gaugeImage", Add<Image>(UI("Gauge", go)), "progressText", Text("Progress", go, ""),
                "iconSprite", new[] { Sprite.Placeholder("mission_icon_1"), Sprite.Placeholder("mission_icon_2"), Sprite.Placeholder("mission_icon_3") });
        }

        // PanelManager が開くパネル: MenuPanel と閉じるボタン
        static GameObject Prefab(string name, System.Action<GameObject> content, bool close = true)
        {
            return Player.BuildAsset(() =>
            {
                var go = UI(name);
                Add<MenuPanel>(go);
                content(go);
                if (close) Button("CloseButton", go, Add<OpenPanelButton>(go).CallDestroyPanel);
                return go;
            });
        }

        static void FriendNekoPresent(GameObject go)
        {
            var fields = new List<object>();
            foreach (var n in new[] { "MovieObj", "FishBlueObj", "FishRedObj", "FishGoldObj", "ItemObj" })
            {
                var obj = UI(n, go);
                obj.SetActive(false);
                fields.Add(n);
                fields.Add(obj);
            }
            var item = go.transform.Find("ItemObj").gameObject;
            Add<Image>(UI("ItemImage", UI("Image", item)));
            Text("CountText", UI("Text", item), "");
            Add<FriendNekoPresentPanel>(go, fields.ToArray());
        }

        static void CheckQuit(GameObject go)
        {
            var check = Add<CheckQuit>(go);
            Text("Message", go, "ゲームを終了しますか？");
            Button("CancelButton", go, check.DestroyObj);
            Button("QuitButton", go, check.QuitGame);
        }

        static void EtcPanel(GameObject go)
        {
            var sound = Button("SoundButton", go, null);
            var panel = Add<EtcPanel>(go, "volumuSwitchSprite", new[] { Sprite.Placeholder("sound_on"), Sprite.Placeholder("sound_off") },
                "IDText", Text("IDText", go, ""), "volumuButton", sound);
            sound.onClick.AddListener(panel.AudioControl);
            Button("HomePageButton", go, panel.OpenHomePage);
            Button("QuestionButton", go, panel.OpenQuestionPage);
            Button("SnsButton", go, panel.OpenTwetterPage);
            Button("CacheClearButton", go, panel.ClearCache);
        }


        static void PlayDataPanel(GameObject go)
        {
            var fields = new List<object> { "UseNekoImage", Add<Image>(UI("UseNekoImage", go)) };
            foreach (var n in new[] { "bestScoreNumber", "bestFishNumber", "bestDistanceNumber", "playCountNumber" })
            {
                var number = UI(n, go);
                Add<ScoreAmountRender>(number, "NumImage", number, "numberSprite", Digits(), "displayBetweenX", 40f, "fontSize", new Vector2(40f, 60f));
                fields.Add(n);
                fields.Add(number);
            }
            Add<PlayDataPanel>(go, fields.ToArray());
        }

        // ネコごとのプレイ回数: 1 ページ 5 匹, 2 ページ. 矢印とスワイプで 480 ずつ動く
        static void PlayCountPanel(GameObject go)
        {
            var mask = UI("PlayCountMask", UI("PaparMiddle", go));
            Add<RectMask2D>(mask);
            mask.GetComponent<RectTransform>().sizeDelta = new Vector2(480f, 200f);
            var content = UI("ContentPlayCount", mask);
            for (int i = 0; i < 10; i++)
            {
                var icon = UI("Neko" + i, content);
                icon.transform.localPosition = new Vector3(480f * (i / 5) + 96f * (i % 5 - 2), 0f);
                Add<Image>(icon);
                Text("Count", icon, "");
            }
            var scroll = Add<PlayCountButtonScroll>(content, "easetype", Easing.TYPE.OUT_QUAD, "_duration", 0.3);
            var arrow = Add<PlayCountArrowButton>(go, "iconMaker", Add<PlayCountMaker>(go), "buttonScroll", scroll);
            var swipe = Add<SwipeScrollPlayCount>(go, "rejectDistance", 50f);
            var trigger = Add<EventTrigger>(go);
            trigger.pointerDown.AddListener(swipe.StartTouch);
            trigger.pointerUp.AddListener(swipe.EndTouch);
            Button("NextButton", go, arrow.PushNext);
            Button("BackButton", go, arrow.PushBack);
            Add<PlayCountPanel>(go, "_unknownSprite", Sprite.Placeholder("neko_unknown"));
        }
    }
}
