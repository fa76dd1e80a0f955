// FreeRun シーンの代役 (フリーラン): 猫 "TamanojouVer4" とサブの猫, カメラ "FreeRunMainCamera", 走りのマネージャー,
// 最初のセクションとセクションの出入り口, キャンバス "RunGameUI" (距離, 魚, 点数, アイテム, カウント, ボーナス,
// ゲームオーバー, ボーナスのホワイトアウト, 一時停止) と "SpeedUpEffectCanvas". 効果のプレハブと, "effect" バンドルの警告,
// "stageobject" バンドルの StageSeed (背景とセクションの一覧) も組み立てる.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    public static class FreeRun
    {
        // 当たり判定のレイヤー: 地面 (屋根) と水
        public const int GroundLayer = 8, WaterLayer = 4;

        public static void Register()
        {
            Player.RegisterScene("FreeRun", Scene);
            Sections.Register();
            AssetBundle.RegisterAsset("stageobject", "StageSeed01", StageSeed);
            AssetBundle.RegisterAsset("effect", "CoutionEffect", () => Caution("CoutionEffect", "kawaraban_caution"));
            AssetBundle.RegisterAsset("effect", "LuckEffect", () => Caution("LuckEffect", "luck_caution"));
        }

        public static void Scene()
        {
            Add<EventSystem>(Obj("EventSystem"));
            var neko = Cat("TamanojouVer4", Neko.CATEGORY.MAIN, -3f);
            Cat("TamanojouVer4Sub", Neko.CATEGORY.SUB, -3.5f);
            Add<SwipeDetector>(Obj("SwipeDetector"), "acceptClickDistance", 30f);
            Effects(Obj("NekoEffect"), neko);

            var camera = Obj("FreeRunMainCamera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            Add<Camera>(camera, "orthographicSize", 2.5f);
            Add<TimeToMove>(camera, "time", 1f, "endPosition", new Vector3(0f, 0f, -10f)).enabled = false;
            Add<RunGameCamera>(camera, "defaultYPosition", 0f, "moveStartYPosition", 1f, "limitY", 1f, "defaultCamerasize", 4f,
                "zoomCameraOffsetY", 0.5f, "startCameraMoveTime", 1f);

            var ui = Canvas("RunGameUI");
            Canvas("SpeedUpEffectCanvas");
            var items = UI("ItemIcons", ui);
            for (int i = 0; i < GameData.ItemKeys.Length; i++)
            {
                var key = GameData.ItemKeys[i];
                Add<UseItemUI>(Add<Image>(UI(key, items)).gameObject, "kind", (ItemData.ITEM_KIND)i,
                    "StandbySprite", new[] { Sprite.Placeholder("item_off_" + key), Sprite.Placeholder("item_on_" + key) });
            }
            CountLogos(UI("StartCount", ui));

            // 群れを全部取ったときのロゴとボーナスの数字
            var groupBonus = Anim(Add<Image>(UI("GroupBonus", ui), "sprite", Sprite.Placeholder("group_bonus")).gameObject, "GroupBonus",
                Ev(0f, "PlaySE"), Ev(1.5f, "ActiveOff"));
            Add<GroupBonusEffect>(groupBonus, "seName", "12_cut_in");
            groupBonus.SetActive(false);
            var perfect = Anim(UI("PerfectBonus", ui), "PerfectBonus", Ev(1.5f, "ActiveOff"));
            Add<PerfectBonus>(perfect, "seName", "12_cut_in");
            var bonusNumber = Add<PerFectBonusMaker>(UI("Number", perfect), "perfectBonusNumber", Player.BuildAsset(() =>
                Add<NumberImage>(Add<Image>(UI("Digit")).gameObject, "numberSprite", Digits(null)).gameObject), "parentObject", perfect);
            perfect.SetActive(false);

            var gameover = Anim(Add<Image>(UI("GameoverLogo", ui), "sprite", Sprite.Placeholder("gameover_logo")).gameObject, "GameOver",
                Ev(1.5f, "EndAnimationComplete"), Ev(1.5f, "FinishAnima"));
            Add<GameoverLogo>(gameover, "originalBlackTexture", Player.BuildAsset(() => Add<BlackTexture>(Add<SpriteRenderer>(Obj("BlackTexture")).gameObject).gameObject));
            Add<FreeRunEndLogoAnimation>(gameover);
            gameover.SetActive(false);
            var whiteOut = Add<Image>(UI("WhiteOut", ui), "sprite", Sprite.Placeholder("white")).gameObject;
            WhiteOut(Add<Animator>(whiteOut));
            whiteOut.SetActive(false);
            Pause(ui);

            Add<RunGameManager>(Obj("RunGameManager"), "gameoverLogo", gameover, "whiteOut", whiteOut, "countLogoStartSecond", 1f);
            Add<ScoreManager>(Obj("ScoreManager"), "distanceText", Text("Distance", ui, "0m"), "fishText", Text("Fish", ui, "0"),
                "scoreText", Text("Score", ui, "0"), "jumpScoreEffect", JumpScore(), "arriveDistanceEffect", ArriveDistance(),
                "groupBonusEffect", groupBonus, "perFectBonusMaker", bonusNumber);
            Add<StageManager>(Obj("StageManager"), "defaultSpeed", 1f, "stageLevelAddSpeed", 0.2f, "StageSpeedUpSectionNum", 3,
                "StageModeChangeSectionNum", 6, "speedUpUI", SpeedUp(), "speedUpUIPosition", new Vector3(0f, 200f), "speedUpEffect", SpeedUpLines());
            Add<SectionFactory>(Obj("SectionFactory"), "sectionNameList", Sections.Normal(), "hardSectionNameList", Sections.Hard.ToArray(),
                "rainbowFishsectionList", Sections.Rainbow, "bonusSectionNameList", Sections.Bonus,
                "bambooNormalSectionList", new string[0], "bambooHardSectionList", new string[0]);
            Add<BackGroundFactory>(Obj("BackGroundFactory"), "_strStageSeedKeys", new[] { "StageSeed01" },
                "bonusStageStartSection", Sections.StartFloor("BonusStartFloor"), "normalStageStartSection", Sections.StartFloor("NormalStartFloor"));
            Add<KawarabanMaker>(Obj("KawarabanMaker"), "checkTime", 3f, "makePercent", 30f, "addMakePercent", 10f, "luckParcent", 10f,
                "delayCount", 1.5f, "beepcount", 1.2f, "luckObj", MagnetFishPrefab(),
                "kawaraban", new[] { KawarabanPrefab("KawarabanFlow", Kawaraban.KAWARABAN_STATE.FLOWING, 0f), KawarabanPrefab("KawarabanArc", Kawaraban.KAWARABAN_STATE.PARABOLA, 0.5f) });
            var cloud = Obj("Cloud");
            cloud.transform.position = new Vector3(10f, 3f);
            Add<LoopScroll>(cloud, "kind", Enum.ToObject(typeof(LoopScroll).GetNestedType("KIND", BindingFlags.NonPublic), 1),
                "startPositiomn", 10f, "endPosition", -10f, "addSpeed", 0.5f);

            // セクションは出口を出たら次を読み込み, 終わりを出たら消える
            Gate<SectionStart>("SectionStart", 10f, 20f);
            Gate<SectionEnd>("SectionEnd", -20f, 200f);
            Sections.StartSection();
        }

        internal static void Gate<T>(string name, float x, float height) where T : Component
        {
            var go = Obj(name);
            go.transform.position = new Vector3(x, 0f);
            Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(1f, height));
            Add<T>(go);
        }

        // 猫: 体と, 下からすり抜ける用の当たり判定, 魚を引き寄せる当たり判定, 接地を調べる線の先
        internal static GameObject Cat(string name, Neko.CATEGORY category, float x)
        {
            var go = Obj(name);
            go.tag = "Player";
            go.transform.position = new Vector3(x, Sections.RoofTop + 1.08f);
            Add<Rigidbody2D>(go, "gravityScale", 2f);
            Add<BoxCollider2D>(go, "size", new Vector2(1.4f, 1f), "offset", new Vector2(-0.1f, -0.58f));
            Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(1.6f, 1.3f), "offset", new Vector2(-0.1f, -0.3f));
            var sprite = Obj("Main", Obj("TamanojouSprite", go));
            Add<SpriteRenderer>(sprite);
            Add<Animator>(sprite);
            Obj("LineEnd1", go).transform.localPosition = new Vector3(-0.8f, -1.15f);
            Obj("LineEnd2", go).transform.localPosition = new Vector3(0.6f, -1.15f);
            var search = Obj("SearchCollider", go);
            search.tag = "SearchCollider";
            Add<NekoAnimaState>(go, "nekoSprite", sprite);
            Add<NekoBody>(go, "fishSearchCollider", Add<BoxCollider2D>(search, "isTrigger", true, "size", new Vector2(2.5f, 2.5f)),
                "fishSurchColliderItemWidth", 2f, "fishSurchColliderItemHeight", 4f);
            Add<Neko>(go, "_category", category, "hitEffect", Hidden("HitEffect", go), "basePosition", x, "_delayCount", category == Neko.CATEGORY.SUB ? 0.1f : 0f,
                "defaultGravity", 2f, "glideGravity", 0.3f, "groundLayer", (LayerMask)(1 << GroundLayer), "waterLayer", (LayerMask)(1 << WaterLayer));
            return go;
        }

        // 猫の効果: 土煙, ガード, ピンチ, 急降下は猫の子
        internal static void Effects(GameObject go, GameObject neko)
        {
            Add<NekoEffect>(go, "runDustEffect", Obj("RunDust", neko), "guardEffect", Hidden("Guard", neko),
                "pinchEffect", Hidden("Pinch", neko), "underDashEffect", Hidden("UnderDash", neko), "getFishEffectOffsetX", 0.5f,
                "landJumpEffect", Particle<ParticleAutoDestroy>("LandJumpEffect"), "airJumpEffect", Particle<ParticleAutoDestroy>("AirJumpEffect"),
                "getFishEffect", Particle<GetFishEffect>("GetFishEffect"));
        }

        static GameObject Hidden(string name, GameObject parent)
        {
            var go = Obj(name, parent);
            go.SetActive(false);
            return go;
        }

        static GameObject Particle<T>(string name) where T : ParticleAutoDestroy
        {
            return Player.BuildAsset(() =>
            {
                var go = Obj(name);
                Add<ParticleSystem>(go, "length", 0.5f);
                Add<T>(go);
                return go;
            });
        }

        // ボーナスステージの出入りのホワイトアウト: 白いうちにスクロールを止め, ステージを替え, また流す
        static void WhiteOut(Animator white)
        {
            white.gameObject.AddComponent<FreerunBonusStartAnimation>();
            white.AddState("BonusStart", "WhiteOutBonusStart", Ev(0f, "CallScrollStop"), Ev(0.5f, "SetBonusStage"), Ev(1f, "CallScrollStart"), Ev(1.5f, "EndWhiteOutAnimation"));
            white.AddState("BonusEnd", "WhiteOutBonusEnd", Ev(0f, "CallScrollStop"), Ev(0.5f, "SetNormalStage"), Ev(1f, "CallScrollStart"), Ev(1.5f, "EndWhiteOutAnimation"));
        }

        // 一時停止のボタンとパネル (続ける, リタイア)
        static void Pause(GameObject ui)
        {
            var buttons = Add<RunGameButton>(UI("RunGameButton", ui));
            var panel = UI("PausePanel", ui);
            Button("PauseButton", ui, buttons.StopRunGame).onClick.AddListener(() => panel.SetActive(true));
            Button("ReturnButton", panel, buttons.ReturnRunGame).onClick.AddListener(() => panel.SetActive(false));
            Button("RetireButton", panel, buttons.RetireButton).onClick.AddListener(() => panel.SetActive(false));
            panel.SetActive(false);
        }

        // 3, 2, 1 とスタートのロゴ. 1 とスタートは 2 のロゴが再生させる
        internal static void CountLogos(GameObject parent)
        {
            Add<StartCountController>(parent);
            var logos = new[] { "Count3", "Count2", "Count1AndStart" }.Select(n => Add<Image>(UI(n, parent), "sprite", Sprite.Placeholder(n)).gameObject).ToArray();
            var state = typeof(CountLogo).GetNestedType("LOGO_STATE", BindingFlags.NonPublic);
            for (int i = 0; i < 3; i++)
            {
                Add<CountLogo>(logos[i], "state", Enum.ToObject(state, i), "nextLogo", i < 2 ? logos[i + 1] : null);
                logos[i].SetActive(false);
            }
            Anim(logos[0], "UICount3", Ev(0f, "PlayCountSE"), Ev(1f, "CountDown"), Ev(1f, "FinshAnima"));
            Anim(logos[1], "UICount2", Ev(0f, "PlayCountSE"), Ev(1f, "CountDown"), Ev(1f, "FinshAnima"));
            Add<Animator>(logos[2]).AddState("Start", "UICount1_Start", Ev(0f, "PlayCountSE"), Ev(1f, "PlayStartSE"), Ev(1f, "GameStart"), Ev(1f, "PauseEndCheck"));
        }

        // 既定の状態のクリップ (有効になると再生する) を持つアニメーター
        internal static GameObject Anim(GameObject go, string state, params AnimationEvent[] events)
        {
            Add<Animator>(go).AddState(null, state, events);
            return go;
        }


        static GameObject JumpScore()
        {
            return Player.BuildAsset(() =>
            {
                var go = Obj("JumpScore");
                Add<JumpScoreEffect>(Anim(Obj("Number", go), "JumpScore", Ev(0f, "FadeIn"), Ev(0f, "PlaySE"), Ev(0.8f, "FadeOut")),
                    "numberSprite", Digits("+"), "displayBetweenX", 0.3f);
                return go;
            });
        }

        static GameObject ArriveDistance()
        {
            return Player.BuildAsset(() =>
            {
                var canvas = Canvas("ArriveDistanceCanvas");
                var effect = Anim(UI("ArriveDistance", canvas), "ArriveDistance", Ev(0f, "FadeIn"), Ev(0f, "PlaySE"), Ev(1.5f, "FadeOut"));
                var nekoImage = Add<Image>(UI("NekoImage", effect));
                nekoImage.transform.localPosition = new Vector3(-300f, 0f);
                Add<ArriveDistanceEffect>(effect, "NumImage", UI("NumImage", effect), "NekoImage", nekoImage, "seName", "12_cut_in",
                    "numberSprite", Digits("m"), "displayBetweenX", 24f);
                return canvas;
            });
        }

        static GameObject SpeedUp()
        {
            return Player.BuildAsset(() => Add<SpeedUpEffect>(Anim(Add<Image>(UI("SpeedUp"), "sprite", Sprite.Placeholder("speed_up")).gameObject, "SpeedUp",
                Ev(0f, "PlaySE"), Ev(1.5f, "isDestroy")), "seName", "12_cut_in").gameObject);
        }

        static GameObject SpeedUpLines()
        {
            return Player.BuildAsset(() =>
            {
                var go = UI("SpeedUpEffect");
                Add<SpeedUpEffect>(Anim(UI("Lines", go), "SpeedUpLines", Ev(1f, "ParentDestroy")));
                return go;
            });
        }

        // 瓦版とその警告. 瓦版は右から飛んで来る (放物線のものは跳ね上がる)
        static GameObject KawarabanPrefab(string name, Kawaraban.KAWARABAN_STATE move, float gravity)
        {
            return Player.BuildAsset(() => Sections.Kawaraban(null, name, move, gravity, 9f));
        }

        static UnityEngine.Object Caution(string name, string sprite)
        {
            var canvas = Canvas(name);
            var go = Anim(Add<Image>(UI("Caution", canvas), "sprite", Sprite.Placeholder(sprite)).gameObject, "Caution",
                Ev(0f, "PlaySE"), Ev(0f, "Destroy", 1));
            Add<CoutionEffect>(go);
            return canvas;
        }

        // 幸運のアイテム: 取ると少しの間, 魚を引き寄せる範囲が広がる
        static GameObject MagnetFishPrefab()
        {
            return Player.BuildAsset(() =>
            {
                var go = Obj("MagnetFish");
                go.tag = "StageObject";
                Add<SpriteRenderer>(go, "sprite", Sprite.Placeholder("magnet_fish"));
                Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(0.6f, 0.6f));
                Add<StageObject>(go, "addSpeed", 8f);
                Add<MagnetFish>(go, "extendArea", new Vector2(12f, 12f));
                return go;
            });
        }

        static UnityEngine.Object StageSeed()
        {
            var seed = ScriptableObject.CreateInstance<StageSeed>();
            seed._backGroundList = BackGround();
            seed._normalSectionList = Sections.Normal();
            seed._hardSectionList = Sections.Hard;
            seed._rainbowFishsectionList = Sections.Rainbow;
            return seed;
        }

        // 背景: 遠景, 近景, 前景に 2 枚ずつ. 舞台 (街と草原) が変わると, 流れ切った絵からもう一方の舞台の絵に替わる
        static GameObject BackGround()
        {
            var go = Obj("BackGround");
            Add<RunGameBuckGround>(go, "farLaneElement", 2f, "nearLaneElement", 2f, "flontLaneElement", 2f);
            Lane<ScrollFar>(go, RunGameBuckGround.LANE.FAR, 2f);
            Lane<ScrollNear>(go, RunGameBuckGround.LANE.NEAR, 3f);
            Lane<ScrollFront>(go, RunGameBuckGround.LANE.FRONT, 4f);
            return go;
        }

        static void Lane<T>(GameObject parent, RunGameBuckGround.LANE lane, float speed) where T : ScrollBackGround
        {
            for (int n = 0; n < 2; n++)
            {
                var city = Element<T>(lane + "_City" + (n + 1), StageManager.STAGE_AREA.FIRST, lane, speed, n);
                var grass = Element<T>(lane + "_Grass" + (n + 1), StageManager.STAGE_AREA.SECOND, lane, speed, n);
                Set(city.GetComponent<T>(), "changePrefab", grass);
                Set(grass.GetComponent<T>(), "changePrefab", city);
                var e = UnityEngine.Object.Instantiate(city, parent.transform);
                e.name = city.name;
                e.transform.localPosition = new Vector3(10f * n, 0f);
            }
        }

        static GameObject Element<T>(string name, StageManager.STAGE_AREA area, RunGameBuckGround.LANE lane, float speed, int n) where T : ScrollBackGround
        {
            var go = Add<Image>(UI(name), "sprite", Sprite.Placeholder(name.ToLowerInvariant())).gameObject;
            ((RectTransform)go.transform).sizeDelta = new Vector2(10f, 10f);
            Add<T>(go, "stageArea", area, "myLane", lane, "endPosition", -10f, "speedCoefficient", speed,
                "elementNum", n == 0 ? ScrollBackGround.ELEMENT_NUM.ONE : ScrollBackGround.ELEMENT_NUM.TWO);
            return go;
        }
    }
}
