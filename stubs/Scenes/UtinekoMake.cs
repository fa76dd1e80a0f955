// UtinekoMake シーンの代役 (ウチネコ作り): シルエットを選ぶパネル, 層ごとの部品 (色と模様はシルエットで絞られる) と
// 声を選ぶパネル, 名前のかなのキーボード (Main の名前の変更と同じプレハブ), 作る (ドニャツボウ) と見た目を変える
// (イメージチケット) の確認, 白いフェードの後の完成のパネル. 部品とその絵は Init の UtinekoDataManager と "utineko" バンドル.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static class UtinekoMake
    {
        public static void Scene()
        {
            var canvas = Canvas("Canvas");
            var managerObj = Obj("UtinekoMakeSceneManager");

            // シルエットを選ぶと, そのシルエットの既定の部品で作り始める
            var silhouette = UI("UtinekoSilhouetteChoicePanel", canvas);
            foreach (var key in new[] { "silhouette01", "silhouette02", "silhouette03" })
            {
                var b = Button(key, silhouette, null);
                b.onClick.AddListener(Add<UtinekoStatusButton>(b.gameObject, "key", key).PushSilhuetteButton);
                b.onClick.AddListener(Add<UtinekoMakeSceneButton>(b.gameObject).ChoiceSilhouette);
            }

            // 作るパネル: ウチネコの絵 (層の順の子), 層のボタン (絵は選んだ部品のアイコン), 声, 名前, 決定
            var make = UI("UtinekoMakePanel", canvas);
            var image = UI("UtinekoImage", make);
            foreach (var layer in GameData.UtinekoLayers) Add<Image>(UI(layer, image));
            Add<UtinekoImage>(image, "silhouette1default", new[] { "color01_s01", "pattern01_s01", "mouth01", "eye01" },
                "silhouette2default", new[] { "color02_s02", "pattern02_s02", "mouth02", "eye02" },
                "silhouette3default", new[] { "color01_s03", "pattern02_s03", "mouth01", "eye02" });
            for (int i = 0; i < GameData.UtinekoLayers.Length; i++)
            {
                var b = Button(GameData.UtinekoLayers[i] + "Button", make, null);
                b.onClick.AddListener(Add<UtinekoStatusButton>(b.gameObject, "imageLayer", (NUtinekoImage.IMAGE_LAYER)i).PushOpenElementChoiceButton);
            }
            var voice = Button("VoiceButton", make, null);
            voice.GetComponent<Image>().sprite = Sprite.Placeholder("voice_icon_mew01");
            var name = Button("NameButton", make, null);
            var nameText = Text("NameText", name.gameObject, "ウチネコ");
            name.onClick.AddListener(Add<OpenPanelButton>(name.gameObject, "nextMakePanelPrefab", KeyBoardPanel()).CallMakePanel);
            DecideButton("DecideButton", make, "500ドニャツボウでウチネコを作りますか？", b => b.CanBuyCheck, b => b.DecideUtinekoMake);
            // 見た目の変更のときだけ出る (作る決定のボタンの上に重なる)
            var imageDecide = DecideButton("ImageDecideButton", make, "イメージチケットを1枚使って見た目を変えますか？", b => b.CanImageChangeCheck, b => b.ImageDecideUtinekoMake);
            Add<UtinekoButtonChange>(managerObj, "Button", imageDecide);
            make.SetActive(false);

            var choice = ChoiceElementPanel(canvas);
            var end = EndPanel("MakeEndPanel", canvas, "ウチネコができました！");
            var ticketEnd = EndPanel("TicketEndPanel", canvas, "見た目が変わりました！");

            // ヘッダー: 戻る (パネルを閉じる, 部品から選び直す, Main へ), 右上のボタン (パネルの間は押せない), ドニャツボウ
            var header = Canvas("HeaderCanvas");
            var back = Button("BackButton", header, null);
            Add<MoveSceneButton>(back.gameObject, "fadeTime", 0.3f, "moveSceenName", "Main");
            back.onClick.AddListener(Add<UtinekoMakeSceneButton>(back.gameObject).ReturnFadeIn);
            var menu = Button("MenuButton", header, null);
            Text("Text", Add<DonyatsubouGauge>(UI("DonyatsubouGauge", header)).gameObject, "");
            Add<PanelManager>(Obj("PanelManager"), "state", PanelManager.SCENE_STATE.UTINEKO_MAKE, "parentObject", Canvas("PanelCanvas"),
                "noticePanelParent", Canvas("NoticeCanvas"), "leftTopButton", back.gameObject, "rightTopButton", menu.gameObject);

            var manager = Add<UtinekoMakeSceneManager>(managerObj, "UtinekoSilhouetteChoicePanel", silhouette, "UtinekoMakePanel", make,
                "MakeEndPanel", end, "TicketEndPanel", ticketEnd, "HeaderCanvas", header, "nameText", nameText, "fadeTime", 1f,
                "donyatubouEmptyPanel", Panel("DonyatubouEmptyPanel", p => Text("Message", p, "ドニャツボウが足りません")),
                "_voiceButton", voice.gameObject, "choiceElementPanel", choice);
            voice.onClick.AddListener(manager.OpenVoiceChoicePanel);
        }

        // 決定のボタン: 確かめてから確認のパネル (OK で閉じて作る)
        static GameObject DecideButton(string name, GameObject parent, string message, Func<UtinekoMakeSceneButton, UnityAction> check, Func<UtinekoMakeSceneButton, UnityAction> ok)
        {
            var b = Button(name, parent, null);
            b.onClick.AddListener(check(Add<UtinekoMakeSceneButton>(b.gameObject)));
            Add<OpenPanelButton>(b.gameObject, "nextMakePanelPrefab", Panel(name.Replace("Button", "CheckPanel"), p =>
            {
                Text("Message", p, message);
                var okButton = Button("OKButton", p, p.GetComponent<OpenPanelButton>().CallDestroyPanel);
                okButton.onClick.AddListener(ok(Add<UtinekoMakeSceneButton>(okButton.gameObject)));
            }));
            return b.gameObject;
        }

        // 部品と声を選ぶパネル: 開くと滑り込み, 閉じると滑り出て隠れる. 部品と声の一覧は同じ窓で 6 つずつ
        static GameObject ChoiceElementPanel(GameObject canvas)
        {
            var go = UI("ChoiceElementPanel", canvas);
            var anim = Add<Animator>(go);
            anim.AddState("isOpen", "Open");
            anim.AddHidingState("!isOpen", "Close", 0.3f);
            var arrows = UI("ChoiceArrows", go);
            var icons = Add<UtinekoListIconMaker>(UI("ChoiceListIcon", go), "_rowCount", 3, "_drawNumGroup", 6, "_arrowButtonParent", arrows.transform,
                "iconSpriteWhite", Sprite.Placeholder("list_icon_white"), "iconSpriteBlack", Sprite.Placeholder("list_icon_black"), "betweenX", 30f);
            var window = UI("ChoiceScroll", go);
            Add<RectMask2D>(window);
            window.GetComponent<RectTransform>().sizeDelta = new Vector2(300f, 200f);
            var content = UI("ChoiceContent", window);
            var element = Add<UtinekoKindButtonMaker>(UI("ElementMaker", content), "baseObject", ChoiceButton<UtinekoStatusButton>("PartButton", b => b.Push),
                "_rowCount", 3, "_columnCount", 2, "iconMaker", icons, "betweenX", 100f, "betweenY", 100f);
            var voice = Add<UtinekoSeButtonMaker>(UI("VoiceMaker", content), "baseObject", ChoiceButton<UtinekoVoiceButton>("VoiceButton", b => b.Push),
                "_rowCount", 3, "_columnCount", 2, "iconMaker", icons, "betweenX", 100f, "betweenY", 100f);
            element.gameObject.SetActive(false);
            voice.gameObject.SetActive(false);
            var scroll = Add<ButtonScroll>(content, "easetype", Easing.TYPE.OUT_QUAD, "_duration", 0.3, "buttonMaker", element);
            var arrow = Add<UtinekoArrowButton>(content, "iconMaker", icons, "buttonScroll", scroll, "buttonMaker", element);
            Button("NextButton", arrows, arrow.PushNext);
            Button("BackButton", arrows, arrow.PushBack);
            var frame = Add<Image>(UI("ChoiceButtonFrame", go), "sprite", Sprite.Placeholder("choice_frame")).gameObject;
            var panel = Add<ChoiceElementPanel>(go, "elementMaker", element.gameObject, "voiceButtonMaker", voice.gameObject, "ChoiceButtonFrame", frame,
                "_voiceIconSprite", new[] { Sprite.Placeholder("voice_icon_mew01"), Sprite.Placeholder("voice_icon_mew02"), Sprite.Placeholder("voice_icon_mew03") });
            Button("DecideButton", go, panel.DecideElementChoiceButton);
            Button("CancelButton", go, panel.CloseElementChoiceButton);
            go.SetActive(false);
            return go;
        }

        // 一覧のボタン: 声のボタンは絵を子に持つ
        static GameObject ChoiceButton<T>(string name, Func<T, UnityAction> onClick) where T : Component
        {
            return Player.BuildAsset(() =>
            {
                var b = Button(name, null, null);
                b.onClick.AddListener(onClick(Add<T>(b.gameObject)));
                if (typeof(T) == typeof(UtinekoVoiceButton)) Add<Image>(UI("Image", b.gameObject));
                return b.gameObject;
            });
        }

        // 完成のパネル: できたウチネコの絵 (層の順の 4 枚) と名前, OK で Main へ
        static GameObject EndPanel(string name, GameObject canvas, string message)
        {
            var go = UI(name, canvas);
            Text("Message", go, message);
            var image = UI("EndUtinekoImage", go);
            foreach (var layer in GameData.UtinekoLayers) Add<Image>(UI(layer, image));
            var panel = Add<UtinekoMakeEndPanel>(go, "nameText", Text("NameText", go, ""), "EndUtinekoImage", image);
            var ok = Button("OKButton", go, panel.PushCheckButton);
            Add<MoveSceneButton>(ok.gameObject, "fadeTime", 0.3f);
            go.SetActive(false);
            return go;
        }

        // 名前のかなのキーボード (ひらがな, カタカナ, 英字). キーは押したボタンを渡す. 使えない名前と空の名前はお知らせ
        public static GameObject KeyBoardPanel()
        {
            return Panel("KeyBoardPanel", go =>
            {
                Set(go.GetComponent<OpenPanelButton>(), "nextMakePanelPrefab", Panel("NGNameNotice", p => Text("Message", p, "その名前はつけられません")));
                var kb = Add<KeyBoardManager>(go, "_outPutObjectPathUtinekoMake", "Canvas/UtinekoMakePanel/NameButton/NameText",
                    "_outPutObjectPathMain", "Canvas/UtinekoPanel/NowUtineko/NameText", "_nametextObjPoint", "Canvas/UtinekoPanel/NowUtineko/NameText",
                    "_hiraPanel", Keys(go, "HiraPanel", "あいうえおかきくけこさしすせそたちつてとなにぬねのはひふへほまみむめもやゆよらりるれろわをん"),
                    "_kataPanel", Keys(go, "KataPanel", "アイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワヲン"),
                    "_abcPanel", Keys(go, "AbcPanel", "ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
                foreach (Transform panel in go.transform)
                    foreach (Transform key in panel)
                        key.GetComponent<Button>().onClick.AddListener(kb.InputButton, key.GetComponent<Button>());
                kb.transform.Find("KataPanel").gameObject.SetActive(false);
                kb.transform.Find("AbcPanel").gameObject.SetActive(false);
                Button("SonantButton", go, kb.InputSonantMark);
                Button("PSoundButton", go, kb.InputPSoundMark);
                Button("ShortSoundButton", go, kb.InputShortSound);
                Button("BackButton", go, kb.InputBack);
                Button("EnterButton", go, kb.InputEnter);
                Button("HiraButton", go, kb.InputHira);
                Button("KataButton", go, kb.InputKata);
                Button("AbcButton", go, kb.InputABC);
            }, false);
        }

        static GameObject Keys(GameObject keyboard, string name, string letters)
        {
            var panel = UI(name, keyboard);
            foreach (var c in letters) Text("Text", Button(c.ToString(), panel, null).gameObject, c.ToString());
            return panel;
        }

        // PanelManager が開くパネル: MenuPanel, 閉じる OpenPanelButton と閉じるボタン
        internal static GameObject Panel(string name, Action<GameObject> content, bool close = true)
        {
            return Player.BuildAsset(() =>
            {
                var go = UI(name);
                Add<MenuPanel>(go);
                var open = Add<OpenPanelButton>(go);
                content(go);
                if (close) Button("CloseButton", go, open.CallDestroyPanel);
                return go;
            });
        }
    }
}
