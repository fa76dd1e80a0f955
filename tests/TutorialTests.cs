/*
 * Plays the tutorial end to end with the Play harness: the tutorial run with its lessons, restart
 * after a fall and clear, the Main-scene tutorial panels ending at the login bonus, and the full
 * scene sequence for a new player. ToRun starts a fresh save and advances until the run reaches
 * PLAY. Until advances single frames at 60 per second until a condition holds. AutoRun is a small
 * bot that taps to jump over holes and obstacles. MainSteps is a shared click script: one test
 * runs it whole and another step by step, so its order must follow the panel order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using MODE = TutorialSectionFactory.TUTORIAL_SECTION_MODE;

public class TutorialTests
{
    const string Notice = "NoticeCanvas/";

    // 新しい保存で起動し, オープニングから練習の走りへ. カウントが終わるまで進める
    static Play ToRun()
    {
        // Start, then the start button, the opening's first picture, an 8 second wait and its
        // start button, which lead into TutorialRun.
        var play = new Play().UntilScene("Start").Run("wait 1", "click Canvas/StartButton").UntilScene("Opening")
            .Run("wait 1", "click Canvas/Picture0/NextButton", "wait 8", "click Canvas/StartButton").UntilScene("TutorialRun");
        // The countdown before PLAY is given up to 6 seconds.
        return Until(play, () => Run.runState == TutorialRunGameManager.STATE.PLAY, 6f);
    }

    static Play Until(Play play, Func<bool> done, float seconds)
    {
        // The limit is seconds × 60 frames, so 6f allows 360 frames, and the loop ends early once
        // done is true. The assert checks done again and shows the collected output on failure.
        for (int i = 0; i < seconds * 60 && !done(); i++) play.host.Frames(1);
        Assert.True(done(), play.Output);
        return play;
    }

    static TutorialRunGameManager Run { get { return TutorialRunGameManager.instance; } }
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    // 地面を走っていて, 少し先に屋根が無いか障害物が来れば跳ぶ (skip が真を返す障害物は跳ばない)
    static void AutoRun(Play play, Func<bool> until, Func<Obstacle, bool> skip = null)
    {
        // At most 7200 iterations, 120 seconds of frames. Each pass either taps, which runs
        // through the harness, or advances one frame.
        for (int i = 0; i < 120 * 60 && !until(); i++)
        {
            var cat = Run.neko;
            var p = cat.transform.position;
            // The linecast runs down from 0.9 to 1.5 below a point 1.6 ahead of the cat, masked to
            // the FreeRun ground layer. No hit there means a hole.
            bool hole = !Physics2D.Linecast(p + new Vector3(1.6f, -0.9f), p + new Vector3(1.6f, -1.5f), 1 << Scenes.FreeRun.GroundLayer);
            // Counts an obstacle whose x lies more than 1.6 and at most 3.5 ahead of the cat,
            // unless skip excludes it.
            bool obstacle = UnityEngine.Object.FindObjectsOfType<Obstacle>().Any(o => o.transform.position.x - p.x > 1.6f && o.transform.position.x - p.x <= 3.5f && (skip == null || !skip(o)));
            // Taps only while playing, grounded and in the run state, so the bot never jumps twice
            // in the air.
            if (Run.runState == TutorialRunGameManager.STATE.PLAY && cat.isGrounded && cat.state == Neko.NEKO_STATE.STATE_RUN && (hole || obstacle)) play.Run("tap");
            else play.host.Frames(1);
        }
        Assert.True(until(), play.Output);
    }

    // Main のチュートリアルのパネルを順に進め, ログインボーナスへ
    static readonly string[] MainSteps =
    {
        "click " + Notice + "TutorialPresentPanel(Clone)/SendButton", "click " + Notice + "TutorialPresentBoxPanel(Clone)/LeftTopButton",
        "click " + Notice + "TutorialPanel7(Clone)/EquipmentButton", "click TutorialCanvas/RightBottomButton", "click TutorialCanvas/RightBottomButton",
        "click " + Notice + "TutorialEquipmentPanel6_7(Clone)/NagayaButton", "click " + Notice + "TutorialPanel9(Clone)/EndButton",
    };

    [Fact]
    public void TheTutorialRunTeachesEachLessonRestartsAfterAFallAndEndsInMain()
    {
        using (var play = ToRun())
        {
            Assert.True(Run.tutorialText[0].activeSelf);
            Assert.True(Run.tutorialTextBackImage.activeSelf);
            // 跳ばずに穴に落ちる: 暗転のうちに猫とセクションを作り直し, 明けると同じ練習から
            var fallen = Run.neko;
            // Restart must begin within 8 seconds and show the black image. PLAY must return
            // within 2 seconds.
            Until(play, () => Run.runState == TutorialRunGameManager.STATE.RESTART, 8f);
            Assert.NotNull(GameObject.Find("RunGameUI/BlackImage"));
            Until(play, () => Run.runState == TutorialRunGameManager.STATE.PLAY, 2f);
            // Uses Unity's overloaded ==, which treats a destroyed object as null; Assert.Null
            // would not see that.
            Assert.True(fallen == null);
            Assert.True(Run.neko.isAlive);
            // After the restart the only StageSection is the restart section, and the factory is
            // back in FIRST mode.
            Assert.Equal(new[] { "RestartSection(Clone)" }, UnityEngine.Object.FindObjectsOfType<StageSection>().Select(s => s.name));
            Assert.Null(GameObject.Find("RunGameUI/BlackImage"));
            Assert.Equal(MODE.FIRST, Run.tutorialSectionFactory.factoryState);

            // 2 段ジャンプのチェックポイント (switch に無かった) もヒントを出す
            AutoRun(play, () => play.Output.Contains("log: 记录点：　10 通过"));
            Assert.True(Run.tutorialText[1].activeSelf);

            // 最後まで走る. ヒントは順に出て, 練習を 1 つ終えるごとにスタンプ (SE 付き). 桶に 1 度当たると桶の練習をもう一度
            var shown = new List<int>();
            int stamps = 0;
            bool stamp = false;
            // Records hint indices in the order they first appear, and counts a stamp only when it
            // turns from hidden to shown. Oke obstacles are skipped while life is still 3.
            AutoRun(play, () =>
            {
                shown.AddRange(Enumerable.Range(0, 9).Where(i => Run.tutorialText[i].activeSelf && !shown.Contains(i)));
                if (Run.stamp.activeSelf && !stamp) stamps++;
                stamp = Run.stamp.activeSelf;
                return Run.runState == TutorialRunGameManager.STATE.CLEAR;
            }, o => o is Oke && Neko.life == 3);
            // The expected list has no 0, so the first hint is already hidden during this stretch.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, shown);
            Assert.Equal(4, stamps);
            // Four landing sounds match the four stamps. The TutorialSection3 load line appears
            // twice because the Oke lesson is repeated.
            Assert.Equal(4, play.Output.Split('\n').Count(l => l == "sound: 07_landing"));
            Assert.Equal(2, play.Output.Split('\n').Count(l => l == "log: 关卡TutorialSection3将读取"));
            Assert.Equal(3, ScoreManager.instance.BlueFishGetNum);

            // クリアのロゴ, それから Main (チュートリアルはプレゼントの段)
            Until(play, () => GameObject.Find("RunGameUI/ClearLogo").GetComponent<Animator>().GetBool("IsClear"), 3f);
            play.UntilScene("Main");
            Assert.Equal(GameManager.TUTORIAL_STATE.MAIN_PRESENT, GameManager.instance.tutorialState);
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void TheMainTutorialShowsThePresentOutfitAndHouseStepsThenGoesToTheLoginBonus()
    {
        // Gets only as far as the opening. Then it sets MAIN_PRESENT and loads Main directly,
        // skipping the run.
        using (var play = new Play().UntilScene("Start").Run("wait 1", "click Canvas/StartButton").UntilScene("Opening").Run("wait 1"))
        {
            GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.MAIN_PRESENT);
            GameManager.instance.LoadScene("Main", 0.3f);
            play.UntilScene("Main").Run("wait 1");

            // 送ったプレゼントは箱に入る
            play.Run(MainSteps[0]);
            // After MainSteps[0] the first present in stock is 1000 fish.
            var present = PresentStock.instance.GetPresentList().First();
            Assert.Equal(PresentData.CATEGORY.PRESENT_FISH, present.category);
            Assert.Equal(1000, present.presentNum);
            // "show" writes the UI texts to the output, where the first present button's category
            // and reason texts are checked.
            play.Run("click Canvas/PresentButton", "wait 0.5", "show");
            Assert.Contains("PresentButtonMaker/button0/Main: " + present.GetPresentCategoryText(), play.Output);
            Assert.Contains("PresentButtonMaker/button0/Explain: " + present.GetPresentReasonText(), play.Output);
            play.Run("click PanelCanvas/PresentPanel(Clone)/CloseButton");

            // 左上で着せ替えの案内, 着せ替えの段 (3, 右下で 5, 6_7), 家のボタンで最後のパネル
            string[] panels = { "TutorialPresentBoxPanel", "TutorialPanel7", "TutorialEquipmentPanel3", "TutorialEquipmentPanel5", "TutorialEquipmentPanel6_7", "TutorialPanel9" };
            // Before each step exactly one MenuPanel sits under NoticeCanvas, and it is checked by
            // name. The click is MainSteps[i + 1] because step 0 ran above: for i = 0 the box
            // panel is expected, then its LeftTopButton is clicked. The state is EQUIPMENT when
            // the third panel shows.
            for (int i = 0; i < panels.Length; i++)
            {
                Assert.Equal(new[] { panels[i] + "(Clone)" }, GameObject.Find("NoticeCanvas").GetComponentsInChildren<MenuPanel>().Select(p => p.name));
                if (i == 2) Assert.Equal(GameManager.TUTORIAL_STATE.EQUIPMENT, GameManager.instance.tutorialState);
                play.Run(MainSteps[i + 1], "wait 0.2");
            }

            // おしまい: 終わりの状態を保存し, ドンヤツ棒を贈ってログインボーナスへ. 2 つのプレゼントは保存される
            Assert.Equal(GameManager.TUTORIAL_STATE.TUTORIAL_END, GameManager.instance.tutorialState);
            // The end of the tutorial stores 1 under TutorialState.
            Assert.Equal(1, SaveManager.Instance.GetInt("TutorialState", 0));
            Assert.Contains(PresentStock.instance.GetPresentList(), p => p.category == PresentData.CATEGORY.PRESENT_DONYATSU
                && p.presentNum == TutorialButton.DONYATUBOU_PRESENT_NUM && p.reason == PresentData.REASON.REASON_FIRST_PLAY);
            play.UntilScene("LoginBonus").Run("wait 3", "click Canvas/StartButton").UntilScene("Main");
            Assert.DoesNotContain("exception", play.Output);

            // 起動し直してもオープニングもチュートリアルも出ない
            using (var again = play.Restart().UntilScene("Start").Run("wait 1", "click Canvas/StartButton").UntilScene("Main").Run("wait 1"))
            {
                Assert.DoesNotContain("scene: Opening", again.Output);
                Assert.Null(GameObject.Find("TutorialCanvas"));
                var saved = PresentStock.instance.GetPresentList();
                Assert.Contains(saved, p => p.category == PresentData.CATEGORY.PRESENT_FISH && p.presentNum == 1000);
                Assert.Contains(saved, p => p.category == PresentData.CATEGORY.PRESENT_DONYATSU && p.presentNum == TutorialButton.DONYATUBOU_PRESENT_NUM);
            }
        }
    }

    [Fact]
    public void ANewPlayerGoesFromTheFirstLaunchThroughTheTutorialAndTheLoginBonusToMain()
    {
        using (var play = ToRun())
        {
            // This time no skip is given, so Oke obstacles are jumped like any other, and the run
            // continues until Main loads.
            AutoRun(play, () => Scene == "Main");
            play.Run("wait 1").Run(MainSteps).UntilScene("LoginBonus").Run("wait 3", "click Canvas/StartButton").UntilScene("Main").Run("wait 1");
            // Keeps only non-additive scene log lines and strips the 7-character "scene: " prefix,
            // leaving the order of scene loads.
            var scenes = play.Output.Split('\n').Where(l => l.StartsWith("scene: ") && !l.EndsWith("(additive)")).Select(l => l.Substring(7)).ToArray();
            Assert.Equal(new[] { "Caution", "Start", "Init", "Opening", "TutorialRun", "Main", "LoginBonus", "Main" }, scenes);
            Assert.Null(GameObject.Find("TutorialCanvas"));
            Assert.Equal(1, PlayerDataManager.Instance.countContinueLogin);
            // 練習の走りの管理はそのシーンと一緒に消える
            Assert.Null(Play.Find<TutorialRunGameManager>());

            // 最初のフリーランは自分のステージ管理で走る (練習のものは残らない)
            play.Run("click Canvas/RunButton").UntilScene("FreeRun").Run("wait 5");
            // FreeRun's manager must use that scene's own StageManager object.
            Assert.Equal(GameObject.Find("StageManager").GetComponent<StageManager>(), RunGameManager.instance.stageManager);
            Assert.DoesNotContain("exception", play.Output);
        }
    }
}
