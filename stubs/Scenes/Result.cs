// Result シーンの代役 (リザルト): キャンバス "ResultCanvas" に距離, 魚, 魚のボーナス, 点数のボーナス, 点数の数字の絵
// (NumberImage の桁), 普通とハイスコアの板, ハイスコアの白い画面 (ハイスコアの数字と戻るボタン), 服の猫の絵, シェアの
// ボーナスの印, 次へ (Main) とシェアのボタン, パネルの親. ResultManager, SNSRankng, PanelManager (RESULT) と,
// シェアのパネル (名前の入力, SNS のボタン, 閉じるボタン) のプレハブ.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    // クリップのイベントから別のオブジェクトのスクリプトを呼ぶ (シーンでクリップのイベントに付けた呼び出し)
    public class ClipEventCall : MonoBehaviour
    {
        public UnityEvent call = new UnityEvent();
        public void Call() { call.Invoke(); }
    }

    public static class Result
    {
        public static void Scene()
        {
            Add<EventSystem>(Obj("EventSystem"));
            var canvas = Canvas("ResultCanvas");
            var plate = Add<Image>(UI("DefaultPlate", canvas), "sprite", Sprite.Placeholder("result_plate")).gameObject;
            var hiPlate = Add<Image>(UI("HighScorePlate", canvas), "sprite", Sprite.Placeholder("result_plate_hiscore")).gameObject;
            hiPlate.SetActive(false);
            var neko = Add<Image>(UI("NekoImage", canvas));

            // 1 の位から左へ並ぶ桁. ボーナスには + と − の記号が付く
            var distance = Digits(canvas, "Distance", 6, 24f, 1);
            var fish = Digits(canvas, "Fish", 6, 24f, 1);
            var fishBonus = Digits(canvas, "FishBonus", 8, 11.9f, 0);
            var scoreBonus = Digits(canvas, "ScoreBonus", 8, 17f, 0);
            var score = Add<Animator>(UI("Score", canvas));
            score.AddState(null, "ScoreText@Display", 1f);
            var scoreDigits = Digits(score.gameObject, null, 10, 24f, 1);
            score.gameObject.SetActive(false);
            var snsBonus = Add<Image>(UI("SNSBonus", canvas), "sprite", Sprite.Placeholder("sns_bonus")).gameObject;

            var panels = UI("Panels", canvas);
            Add<PanelManager>(Obj("PanelManager"), "state", PanelManager.SCENE_STATE.RESULT, "parentObject", panels, "noticePanelParent", panels);
            Add<SNSRankng>(Obj("SNSRankng"));

            var next = Button("NextButton", canvas, null);
            next.onClick.AddListener(Add<MoveSceneButton>(next.gameObject, "fadeTime", 0.6f, "moveSceenName", "Main").MoveScene);
            var sharePanel = SharePanel();
            var buttons = new[] { next, ShareButton(canvas, "ShareFacebookButton", sharePanel), ShareButton(canvas, "ShareTwitterButton", sharePanel) };

            // ハイスコアの白い画面: しばらくして板を替え, ランキングのトップかを調べ, 戻るボタンを出す
            var white = Add<Image>(UI("WhiteImage", canvas), "sprite", Sprite.Placeholder("white")).gameObject;
            var hiScore = Digits(white, "HighScore", 10, 24f, 10);
            var back = Button("HiScoreReturnButton", white, () => white.SetActive(false));
            back.gameObject.SetActive(false);
            var result = Add<ResultManager>(Obj("ResultManager"), "allScoreNumber", score.gameObject, "resultButton", buttons,
                "resultButtonsObj", buttons.Select(b => b.gameObject).ToArray(), "defaultPlate", plate, "highScoreUpdatePlate", hiPlate,
                "HiScoreReturnButton", back.gameObject, "SNSBonusImage", snsBonus, "distanceNumber", distance, "distanceBonusNumber", new GameObject[0],
                "allGetFishNumber", fish, "allGetFishBonusNumber", fishBonus, "bousScoreParcentNumber", scoreBonus, "highScorePlateActiveTime", 1f,
                "modeMoveTime", 1f, "scoreNumber", scoreDigits, "highScoreNumber", hiScore, "useNekoImage", neko, "whiteImage", white,
                "getFishBonusPlusImage", Sign(fishBonus, "+"), "getFishBonusMinusImage", Sign(fishBonus, "-"),
                "getScoreBonusPlus", Sign(scoreBonus, "+"), "getScoreBonusMinus", Sign(scoreBonus, "-"));
            back.onClick.AddListener(result.SetOnInteractable);
            back.onClick.AddListener(result.OpenAd);
            var call = Add<ClipEventCall>(white);
            call.call.AddListener(result.WaitActiveHighScorePlateActive);
            call.call.AddListener(result.CheckIsTopScore);
            call.call.AddListener(result.WaitButtonActive);
            Add<Animator>(white).AddState(null, "WhiteOut", Ev(1f, "Call"));
            white.SetActive(false);
        }

        // 桁の絵 (name が null なら parent に並べる). 初めは shown 桁だけ見える
        static GameObject[] Digits(GameObject parent, string name, int count, float width, int shown)
        {
            var group = name == null ? parent : UI(name, parent);
            var sprites = Build.Digits();
            Add<NumberImage>(group, "numberSprite", sprites);
            return Enumerable.Range(0, count).Select(i =>
            {
                var d = Add<Image>(UI("Digit" + i, group), "sprite", sprites[0]).gameObject;
                d.transform.localPosition = new Vector3(-width * i, 0f);
                d.SetActive(i < shown);
                return d;
            }).ToArray();
        }

        // 符号: 1 の位に置き, 桁が点くたびに左へずれる
        static GameObject Sign(GameObject[] digits, string sign)
        {
            var go = Add<Image>(UI(sign == "+" ? "Plus" : "Minus", digits[0].transform.parent.gameObject), "sprite", Sprite.Placeholder(sign)).gameObject;
            go.SetActive(false);
            return go;
        }

        static Button ShareButton(GameObject canvas, string name, GameObject panel)
        {
            var b = Button(name, canvas, null);
            b.onClick.AddListener(Add<OpenPanelButton>(b.gameObject, "nextMakePanelPrefab", panel).CallMakePanel);
            return b;
        }

        // シェアのパネル: 名前を入れてシェアする (SNS は入力欄の兄弟, 位置を動かすのはパネル)
        static GameObject SharePanel()
        {
            return Player.BuildAsset(() =>
            {
                var panel = UI("SharePanel");
                Add<MenuPanel>(panel);
                var window = UI("Window", panel);
                Add<InputField>(UI("NameInput", window));
                var share = Button("ShareButton", window, null);
                share.onClick.AddListener(Add<SNS>(share.gameObject).Share);
                var close = Button("CloseButton", window, null);
                close.onClick.AddListener(Add<OpenPanelButton>(close.gameObject).CallDestroyPanel);
                return panel;
            });
        }
    }
}
