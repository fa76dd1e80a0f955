// TutorialRun シーンの代役 (初めての走りの練習): フリーランの猫 (効果は猫の子なので作り直すと替わる), 操作, カメラ,
// ステージ管理, 瓦版を作るもの (自分では作らない), 最初のセクションと出入り口, キャンバス "RunGameUI" (カウント, 魚の数,
// ヒントの文とその後ろの絵, スタンプ, 暗転, クリアのロゴ). 練習のセクションのシーン (TutorialSectionFactory.sectionNameList,
// 番号は TUTORIAL_SECTION_MODE の順) と, やり直しのセクション, 練習の瓦版のプレハブも組み立てる.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;
using static Scenes.Sections;
using P = TutorialCheckPoint.CHECK_POINT_STATE;

namespace Scenes
{
    public static class TutorialRun
    {
        // 練習のセクション (幅 44). 次のセクションは右端が出口を出たときの練習で決まるので, 練習を変えるチェックポイントは
        // 左端から 31 までに置く. 文の切り替えは前の文が出終わってから (スタンプの後 2〜4 秒) 来るように置く
        static readonly Action<GameObject>[] Practices =
        {
            // 0: ジャンプ (穴 2 つ. 2 つ目の前で 2 段ジャンプのヒント)
            s => { Roof(s, 0f, 5f); Roof(s, 7.5f, 23f); Roof(s, 26f, 44f); Point(s, 1f, P.NO1_JUMP_TEXT_ACTIVE); Point(s, 20f, P.NO0_1_SECOND_AIR_JUMP); Point(s, 28f, P.NO2_FISH_TUTORIAL_START); },
            // 1: 魚を 3 匹
            s => { Roof(s, 0f, 44f); Point(s, 1f, P.NO3_GET_FISH_TEXT); FishRow(s, s, 6f, -1.2f, 3); },
            s => { Roof(s, 0f, 44f); Point(s, 12f, P.NO3_TEXT_CHANGE_OKE_POINT); },
            // 3: 桶を跳び越える (上を通るとクリア)
            s => { Roof(s, 0f, 44f); Oke(s, 8f); Point(s, 8f, P.CLIER_ENEMY, true); },
            s => { Roof(s, 0f, 44f); Point(s, 12f, P.NO4_TEXT_CHANGE_KAWARABAN_POINT); },
            // 5: 飛んでくる瓦版
            s => { Roof(s, 0f, 44f); Point(s, 2f, P.MAKE_KAWARABAN); },
            s => { Roof(s, 0f, 44f); Point(s, 12f, P.NO5_TEXT_CHANGE_WATER_JUMP); },
            // 7: 水の穴を跳び越える (越えた先でクリア)
            s => { Roof(s, 0f, 8f); Water(s, 8f, 10.5f); Roof(s, 10.5f, 44f); Point(s, 2f, P.NO6_START_WATER_JUMP); Point(s, 13f, P.WATER_CLIER); },
            s => { Roof(s, 0f, 44f); Point(s, 12f, P.NO10_TUTRIAL_END); },
        };

        // ヒントの文 (TutorialRunGameManager.tutorialText の番号). 練習の数えるものは文の中に出る
        static readonly string[] Hints =
        {
            "画面をタップするとジャンプ！",
            "ジャンプ中にもう一度タップで2段ジャンプ！ 服の力があれば上にスワイプでグライド, 下にスワイプで急降下",
            "魚を3匹取ろう",
            "魚は服やアイテムと交換できるよ",
            "桶をジャンプで跳び越えよう",
            "飛んでくる瓦版をジャンプでよけよう",
            "水の穴に落ちるとやり直しだよ",
            "水の穴をジャンプで跳び越えよう",
            "チュートリアルクリア！",
        };

        public static void Register()
        {
            Player.RegisterScene("TutorialRun", Scene);
            for (int i = 0; i < Practices.Length; i++)
            {
                int n = i;
                Player.RegisterScene("TutorialSection" + n, () => Practices[n](Section("TutorialSection" + n, 44f)));
            }
        }

        public static void Scene()
        {
            Cat();
            Add<SwipeDetector>(Obj("SwipeDetector"), "acceptClickDistance", 30f);
            var camera = Obj("FreeRunMainCamera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            Add<Camera>(camera, "orthographicSize", 4f);

            var ui = Canvas("RunGameUI");
            FreeRun.CountLogos(UI("StartCount", ui));
            Add<ScoreManager>(Obj("ScoreManager"), "fishText", Text("Fish", ui, "0"));
            var back = Add<Image>(UI("TextBack", ui), "sprite", Sprite.Placeholder("tutorial_text_back")).gameObject;
            back.SetActive(false);
            var texts = Hints.Select((h, i) => Text("TutorialText" + i, ui, h).gameObject).ToArray();
            foreach (var t in texts) t.SetActive(false);
            var stamp = FreeRun.Anim(Add<Image>(UI("Stamp", ui), "sprite", Sprite.Placeholder("tutorial_stamp")).gameObject, "Stamp", Ev(0.2f, "PlaySE"));
            Add<Stamp>(stamp);
            Text("Text", stamp, "よくできました");
            stamp.SetActive(false);
            // 暗転: 暗いうちに作り直し, 明けると再開
            var black = FreeRun.Anim(Add<Image>(UI("BlackImage", ui), "sprite", Sprite.Placeholder("black")).gameObject, "TutorialBlack",
                Ev(0.5f, "MakeNowSection"), Ev(1f, "EndBlackAnimation"), Ev(1f, "NonActive"));
            Add<TutorialBlackAnimation>(black);
            black.SetActive(false);
            var clear = Add<Image>(UI("ClearLogo", ui), "sprite", Sprite.Placeholder("clear_logo")).gameObject;
            Add<Animator>(clear).AddState("IsClear", "ClearLogo");
            Add<ClearLogo>(clear);

            Add<StageManager>(Obj("StageManager"), "defaultSpeed", 1f);
            Add<TutorialSectionFactory>(Obj("TutorialSectionFactory"), "sectionNameList", Enumerable.Range(0, Practices.Length).Select(i => "TutorialSection" + i).ToArray());
            // 瓦版は練習のチェックポイントのときだけ作る
            Add<KawarabanMaker>(Obj("KawarabanMaker"), "checkTime", 3f, "makePercent", 0f, "luckParcent", 0f, "kawaraban", new[] { Player.BuildAsset(Kawaraban) });
            FreeRun.Gate<SectionStart>("SectionStart", 10f, 20f);
            FreeRun.Gate<SectionEnd>("SectionEnd", -20f, 200f);
            var first = Section("TutorialStartSection", 30f);
            first.transform.position = new Vector3(3f, 0f);
            Roof(first, 0f, 30f);

            // やり直しのセクション (TutorialRunGameManager は 4 つ目を原点に置く)
            var restart = Player.BuildAsset(() =>
            {
                var s = Section("RestartSection", 30f);
                Roof(s, 0f, 30f);
                return s;
            });
            Add<TutorialRunGameManager>(Obj("TutorialRunGameManager"), "tutorialText", texts, "tutorialTextBackImage", back,
                "getFishText", Count(texts[2]), "checkPointClierPointText", Count(texts[4]), "kawarabanClierText", Count(texts[5]),
                "waterClierText", Count(texts[7]), "stamp", stamp, "blackImage", black, "restartSection", new[] { restart, restart, restart, restart },
                "nekoObject", Player.BuildAsset(Cat), "moveSceenName", "Main", "countLogoStartSecomd", 1f);
        }

        static GameObject Cat()
        {
            var cat = FreeRun.Cat("TamanojouVer4", Neko.CATEGORY.MAIN, -3f);
            FreeRun.Effects(Obj("NekoEffect", cat), cat);
            return cat;
        }

        static Text Count(GameObject hint) { return Text("Count", hint, "0"); }

        // チェックポイント: 猫が通ると一度だけ知らせる. high は障害物の上の高い空だけ (跳び越えると通り, 当たって跳ね返されても届かない)
        static void Point(GameObject s, float x, P state, bool high = false)
        {
            Point(s, At(s, x, high ? 2.8f : 0f), state, high ? 4f : 20f);
        }

        static void Point(GameObject parent, Vector3 position, P state, float height)
        {
            var go = Obj(state.ToString(), parent);
            go.transform.localPosition = position;
            Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(0.5f, height));
            Add<TutorialCheckPoint>(go, "state", state);
        }

        // 練習の瓦版: 瓦版と上の空のチェックポイントを一緒に流す. 当たると瓦版は親ごと消える
        static GameObject Kawaraban()
        {
            var go = Obj("TutorialKawaraban");
            Add<StageObject>(go, "addSpeed", 9f);
            Sections.Kawaraban(go, "Kawaraban", global::Kawaraban.KAWARABAN_STATE.FLOWING, 0f, 0f);
            Point(go, new Vector3(0f, 5f), P.CLIER_ENEMY, 4f);
            return go;
        }
    }
}
