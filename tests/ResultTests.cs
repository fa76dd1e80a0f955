// FreeRun のボーナスステージと一時停止, Result (点数の数え上げ, ハイスコア, シェア, ランキング, インタースティシャル)
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using NSkillAndParameter;

public class ResultTests
{
    /// <summary>
    /// Fixes Unity's random seed at 1 when the run starts, waits for FreeRun, and applies param to
    /// NekoParam before play begins. It then waits up to 6 s for the PLAY state.
    /// </summary>
    static Play ToRun(Action<NekoParameter> param = null, Play play = null)
    {
        // When a Play is passed in, it must already be heading back to Main. The method waits for
        // Main and one more second before pressing Run.
        play = play == null ? Play.ToMain() : play.UntilScene("Main").Run("wait 1");
        UnityEngine.Random.InitState(1);
        play.Run("click Canvas/RunButton").UntilScene("FreeRun");
        if (param != null) param(EquipmentManager.instance.NekoParam);
        return Until(play, () => RunGameManager.instance.state == RunGameManager.STATE.PLAY, 6f);
    }

    static Play Until(Play play, Func<bool> done, float seconds)
    {
        // Advances up to seconds × 60 frames, for example 6 s gives 360 frames, and stops early
        // once done holds.
        for (int i = 0; i < seconds * 60 && !done(); i++) play.host.Frames(1);
        Assert.True(done(), play.Output);
        return play;
    }

    // 走り終えてリザルトまで (跳ばなければ魚を 8 匹取って穴に落ちる)
    static Play ToResult(Action<NekoParameter> param = null, Play play = null)
    {
        return ToRun(param, play).UntilScene("Result");
    }

    // 点数を数え終わるまで待つ (ハイスコアなら白い画面が出るまで)
    static Play CountedUp(Play play)
    {
        // The Score object appears only after counting; 2.5 s more lets the following screens
        // settle.
        return Until(play, () => GameObject.Find("ResultCanvas/Score") != null, 30f).Run("wait 2.5");
    }

    // show に出る数字の絵
    static string Shown(Play play, string path)
    {
        play.Run("show");
        // Takes the last matching line, so the newest show dump wins over older ones still in the
        // output.
        return play.Output.Split('\n').Last(l => l.StartsWith("  number " + path + ": ")).Substring(("  number " + path + ": ").Length);
    }

    static Neko Cat { get { return RunGameManager.instance.neko; } }
    static int Count(Play play, string line) { return play.Output.Split('\n').Count(l => l == line); }

    // 地面を走っていて, 少し先に屋根が無ければ跳ぶ
    static void AutoRun(Play play, float seconds, Func<bool> until)
    {
        for (int i = 0; i < seconds * 60 && !until(); i++)
        {
            var p = Cat.transform.position;
            if (RunGameManager.instance.state == RunGameManager.STATE.PLAY && Cat.isGrounded && Cat.state == Neko.NEKO_STATE.STATE_RUN
                && !Physics2D.Linecast(p + new Vector3(1.6f, -0.9f), p + new Vector3(1.6f, -1.5f), 1 << Scenes.FreeRun.GroundLayer)) play.Run("tap");
            else play.host.Frames(1);
        }
        Assert.True(until(), play.Output);
    }

    [Fact]
    public void RainbowFishWhitesOutIntoBonusSectionsAndBackToNormalAtTheSameSpeed()
    {
        // Sets PARAM_PERFECT_GUARD to 99 before the run starts.
        using (var play = ToRun(p => p.SetParamValue(PARAMETER_LIST.PARAM_PERFECT_GUARD, 99f)))
        {
            var stage = StageManager.instance;
            var factory = Play.Find<SectionFactory>();
            AutoRun(play, 60f, () => play.Output.Contains("log: 得到虹色"));
            // The speed is stored before the white-out. During the white-out the state is PAUSE
            // with speed 0, and afterwards the run resumes at exactly the stored speed.
            var speed = stage.nowSpeedStock;
            Assert.NotNull(GameObject.Find("RunGameUI/WhiteOut"));
            play.Run("wait 0.1");
            Assert.Equal(RunGameManager.STATE.PAUSE, RunGameManager.instance.state);
            Assert.Equal(0f, stage.nowSpeed);
            play.Run("wait 0.5");
            Assert.True(factory.isBonusStage);
            Assert.NotNull(GameObject.Find("BonusStartFloor(Clone)"));
            play.Run("wait 1");
            Assert.Null(GameObject.Find("RunGameUI/WhiteOut"));
            Assert.Equal(RunGameManager.STATE.PLAY, RunGameManager.instance.state);
            Assert.Equal(speed, stage.nowSpeed);

            // ボーナスのセクションの魚を取る
            AutoRun(play, 20f, () => play.Output.Contains("scene: SectionBonus01 (additive)"));
            // Baseline for the bonus-section check: at least 16 more blue fish must be collected.
            int fish = ScoreManager.instance.BlueFishGetNum;
            AutoRun(play, 20f, () => ScoreManager.instance.BlueFishGetNum >= fish + 16);
            // 3 つ終わるとまたホワイトアウトして普通のセクションに戻る
            AutoRun(play, 30f, () => play.Output.Contains("log: 生成了普通关卡开始时的设置（地板）"));
            Assert.False(factory.isBonusStage);
            speed = stage.nowSpeedStock;
            play.Run("wait 1.6");
            Assert.Equal(speed, stage.nowSpeed);
            // Remembers the output length so the regex only searches lines written after the
            // return to normal sections.
            int at = play.Output.Length;
            AutoRun(play, 30f, () => System.Text.RegularExpressions.Regex.IsMatch(play.Output.Substring(at), "scene: Section(0|Hard)"));
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void PauseStopsTheRunResumeCountsDownAndRetireGoesToResult()
    {
        using (var play = ToRun())
        {
            // 止まっている間にもう一度押しても, 走っていた速さは残る
            play.Run("wait 1", "click RunGameUI/PauseButton", "click RunGameUI/PauseButton");
            Assert.NotNull(GameObject.Find("RunGameUI/PausePanel"));
            // Distance, cat position and section position are recorded here. All three must stay
            // frozen through the next second.
            var distance = ScoreManager.instance.distance;
            var cat = Cat.transform.position;
            var section = Play.Find<StageSection>().transform.position;
            play.Run("wait 1");
            Assert.Equal(RunGameManager.STATE.PAUSE, RunGameManager.instance.state);
            Assert.Equal(distance, ScoreManager.instance.distance);
            Assert.Equal(cat, Cat.transform.position);
            Assert.Equal(section, Play.Find<StageSection>().transform.position);

            // 続けると 3, 2, 1 と数えてから走り出す
            int counts = Count(play, "sound: count_down");
            // 1.5 s after ReturnButton the state is still PAUSE. PLAY follows within 3 s, after
            // three more count_down sounds, at speed 1.
            play.Run("click RunGameUI/PausePanel/ReturnButton", "wait 1.5");
            Assert.Null(GameObject.Find("RunGameUI/PausePanel"));
            Assert.Equal(RunGameManager.STATE.PAUSE, RunGameManager.instance.state);
            Until(play, () => RunGameManager.instance.state == RunGameManager.STATE.PLAY, 3f);
            Assert.Equal(counts + 3, Count(play, "sound: count_down"));
            Assert.Equal(1f, StageManager.instance.nowSpeed);
            play.Run("wait 0.5");
            Assert.True(ScoreManager.instance.distance > distance);

            // リタイアするとゲームオーバーのロゴからリザルトへ
            play.Run("click RunGameUI/PauseButton", "click RunGameUI/PausePanel/RetireButton");
            Assert.Equal(RunGameManager.STATE.RETIRE, RunGameManager.instance.state);
            Assert.NotNull(GameObject.Find("RunGameUI/GameoverLogo"));
            // After retiring, the result screen leads back to Main through NextButton.
            play.UntilScene("Result").Run("wait 10", "click ResultCanvas/NextButton").UntilScene("Main");
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void PauseDuringTheCountStartsTheRunOnResume()
    {
        using (var play = Play.ToMain())
        {
            // The pause comes 1.5 s after FreeRun loads, before the run reaches PLAY. Resuming
            // must still start the run at speed 1.
            play.Run("click Canvas/RunButton").UntilScene("FreeRun").Run("wait 1.5", "click RunGameUI/PauseButton", "wait 1");
            Assert.Equal(RunGameManager.STATE.PAUSE, RunGameManager.instance.state);
            play.Run("click RunGameUI/PausePanel/ReturnButton");
            Until(play, () => RunGameManager.instance.state == RunGameManager.STATE.PLAY, 4f);
            Assert.Equal(1f, StageManager.instance.nowSpeed);
            play.Run("wait 0.5");
            Assert.True(ScoreManager.instance.distance > 0);
            Assert.Contains("sound: 02_run01", play.Output);
        }
    }

    [Fact]
    public void ResultCountsUpTheBonusesAndANewHighScoreIsSavedWithTheCatAndOutfit()
    {
        // はっぴ (点数 102 ％, 距離の 10 ％) を着て走る
        using (var play = ToResult(p => RunReadyManager.Instance.SetItemUse((int)ItemData.ITEM_KIND.ITEM_GUARD, true),
            Play.ToMain(s => Play.WearTamaOutfit(s, "tama001"))))
        {
            var player = PlayerDataManager.Instance;
            // Baselines taken before the count-up: cat use count, daily distance and total fish.
            int plays = player.GetUseCountNeko(player.nekoId), daily = DailyMissionManager.instance.runDistance, fishes = FishManager.Instance.fishCount;
            int distance = (int)ScoreManager.instance.distance;
            // With seed 1 and no jumps, the raw score comes to 216.
            Assert.Equal(216, ScoreManager.instance.score);
            // 距離が 1 ずつ数え上がる
            play.Run("wait 0.3");
            // 0.3 s in, the distance is still counting up, somewhere from 10 to one short of the
            // final value.
            Assert.InRange(int.Parse(Shown(play, "ResultCanvas/Distance")), 10, distance - 1);
            // (点数 + 距離の 10 %) × 102 %. 点数のボーナスはその増えた分
            int bonus = distance / 10;
            // For example, a distance of 500 gives bonus 50, so (216 + 50) × 1.02 = 271.32,
            // truncated to 271, and ScoreBonus shows "+55".
            int final = (int)((216 + bonus) * 1.02f);
            CountedUp(play);
            Assert.Equal(distance.ToString(), Shown(play, "ResultCanvas/Distance"));
            Assert.Equal("8", Shown(play, "ResultCanvas/Fish"));
            // The 8 fish are shown as "+80".
            Assert.Equal("+80", Shown(play, "ResultCanvas/FishBonus"));
            Assert.Equal("+" + (final - 216), Shown(play, "ResultCanvas/ScoreBonus"));
            Assert.Equal(final.ToString(), Shown(play, "ResultCanvas/Score"));
            Assert.Equal(fishes + 8, FishManager.Instance.fishCount);

            // ハイスコア: 白い画面に点数, 板が替わり, 猫と服と一緒に保存される
            Assert.EndsWith(final.ToString(), Shown(play, "ResultCanvas/WhiteImage/HighScore"));
            Assert.NotNull(GameObject.Find("ResultCanvas/HighScorePlate"));
            Assert.Null(GameObject.Find("ResultCanvas/DefaultPlate"));
            Assert.Equal(final, player.hiScore);
            Assert.Equal(player.equipKey, player.hiScoreEquipKey);
            Assert.Equal(player.nekoId, player.hiScoreNekoId);
            // The finished run adds 1 to the cat's use count and adds the distance to the daily
            // total. The guard item is switched off again.
            Assert.Equal(plays + 1, player.GetUseCountNeko(player.nekoId));
            Assert.Equal(daily + distance, DailyMissionManager.instance.runDistance);
            Assert.False(RunReadyManager.Instance.GetItemUse((int)ItemData.ITEM_KIND.ITEM_GUARD));
            play.Run("wait 0.5", "click ResultCanvas/WhiteImage/HiScoreReturnButton");
            Assert.Null(GameObject.Find("ResultCanvas/WhiteImage"));

            // 次のラン (はだかで服の能力なし) は低いので普通の板のまま
            player.SetSelectEquipKey("tama000");
            ToResult(null, play.Run("click ResultCanvas/NextButton"));
            CountedUp(play);
            Assert.Equal("216", Shown(play, "ResultCanvas/Score"));
            Assert.Equal("", Shown(play, "ResultCanvas/ScoreBonus"));
            Assert.Null(GameObject.Find("ResultCanvas/WhiteImage"));
            Assert.NotNull(GameObject.Find("ResultCanvas/DefaultPlate"));
            Assert.Equal(final, player.hiScore);
            Assert.Equal(plays + 2, player.GetUseCountNeko(player.nekoId));

            // 点数の下がる能力 (50 ％) なら, 減った分を最後まで数えて "−" を付ける
            ToResult(p => p.SetParamValue(PARAMETER_LIST.PARAM_SCORE_UP, 50f), play.Run("click ResultCanvas/NextButton"));
            CountedUp(play);
            Assert.Equal("-108", Shown(play, "ResultCanvas/ScoreBonus"));
            Assert.Equal("108", Shown(play, "ResultCanvas/Score"));
            play.Run("click ResultCanvas/NextButton").UntilScene("Main");
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void ShareTakesAScreenshotSavesTheScoreSendsTheTextAndGivesHeartsOnceADay()
    {
        using (var play = ToResult())
        {
            CountedUp(play).Run("click ResultCanvas/WhiteImage/HiScoreReturnButton");
            Assert.NotNull(GameObject.Find("ResultCanvas/SNSBonus"));
            int hearts = StaminaManager.instance.staminaCount;
            play.Run("click ResultCanvas/ShareTwitterButton", "click ResultCanvas/Panels/SharePanel(Clone)/Window/ShareButton", "wait 0.5");
            // 撮った絵 (空の PNG) と, 点数と服の入った文 (頭の言葉は 1 つ) がネイティブに渡る
            Assert.True(File.Exists(Path.Combine(play.dataDir, PlayerPrefs.GetString("tamarunImage"))));
            // AndroidJavaObject.calls records every native call made. The newest doShare call is
            // checked here.
            var share = AndroidJavaObject.calls.Last(c => c.StartsWith("doShare("));
            Assert.StartsWith("doShare(出门结果!\r\n奔跑的猫:玉之丞\r\n" + EquipmentDataManager.Instance.GetNowEquipmentData().EquipName, share);
            Assert.Contains("#216, https://www.game-portal.example/library/10723/, iVBORw0KGgo", share);
            // 点数はランキングのサーバーに残る
            string ranking = null;
            // The callback fills ranking, and the 0.1 s wait lets the load finish. The text holds
            // the score 216 inside escaped quotes.
            Welletec8Sever.Instance.LoadData(t => ranking = t);
            play.Run("wait 0.1");
            Assert.Contains("\\\"score\\\":216", ranking);
            // その日初めてのシェアだけハートが 5 つ増える
            Assert.Equal(hearts + 5, StaminaManager.instance.staminaCount);
            Assert.Null(GameObject.Find("ResultCanvas/SNSBonus"));
            Assert.Null(GameObject.Find("ResultCanvas/Panels/SharePanel(Clone)"));
            // The second share goes through the other button on the same day. It makes a second
            // doShare call but adds no more hearts.
            play.Run("click ResultCanvas/ShareFacebookButton", "click ResultCanvas/Panels/SharePanel(Clone)/Window/ShareButton", "wait 0.5");
            Assert.Equal(2, AndroidJavaObject.calls.Count(c => c.StartsWith("doShare(")));
            Assert.Equal(hearts + 5, StaminaManager.instance.staminaCount);
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void AHigherScoreThanTheRankingsTopIsPostedAndALowerOneIsNot()
    {
        using (var play = Play.ToMain())
        {
            // サーバーのトップは 99999 点: 自分のハイスコアでも送らない
            var top = Path.Combine(play.dataDir, "ranking-server", "Ranking.txt");
            const string url = "http://games.ranking.example/Tamarun/php/";
            Directory.CreateDirectory(Path.GetDirectoryName(top));
            File.WriteAllText(top, "99999\r\n");
            CountedUp(ToResult(null, play)).Run("wait 0.5");
            Assert.Contains("log: topScore :99999", play.Output);
            Assert.DoesNotContain("log: 分数:", play.Output);
            Assert.Equal("99999\r\n", new WWW(url + "Ranking.txt").text);
            // トップが 100 点なら, 点数をユーザー ID と一緒に送り, サーバーのトップが替わる
            File.WriteAllText(top, "100\r\n");
            // CheckIsTopScore is called again directly after the file now says 100, so the same
            // result is compared with a lower top.
            Play.Find<ResultManager>().CheckIsTopScore();
            play.Run("wait 0.1");
            Assert.Contains("log: 分数:216点发送", play.Output);
            // After posting, Ranking.txt begins with 216 and the user ID, and PrevTop.txt keeps
            // the old top of 100.
            Assert.StartsWith("216\r\n" + GameManager.instance.userID + "\r\n", new WWW(url + "Ranking.txt").text);
            Assert.Equal("100\r\n", new WWW(url + "PrevTop.txt").text);
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void AnInterstitialFollowsTheResultAndAFailedOneDoesNotBlockTheNext()
    {
        using (var play = ToResult())
        {
            // ハイスコアの画面を閉じると, 待ってから空の広告が出て, 閉じた知らせが返る
            CountedUp(play).Run("click ResultCanvas/WhiteImage/HiScoreReturnButton");
            // No ad is shown right after closing. It appears after 2.1 s, together with one
            // dismiss log line.
            Assert.DoesNotContain("native: intersAdShow(True)", play.Output);
            play.Run("wait 2.1");
            Assert.Equal(1, Count(play, "native: intersAdShow(True)"));
            Assert.Contains("log: dornerex InterstitialAdCallBack AggregationInterstitialDismissScreen", play.Output);
            // 広告が無い日は出せない
            AndroidJavaObject.hasAd = false;
            CountedUp(ToResult(null, play.Run("click ResultCanvas/NextButton"))).Run("wait 1");
            Assert.Equal(2, Count(play, "native: intersAdShow(True)"));
            Assert.Equal(1, play.Output.Split('\n').Count(l => l.StartsWith("log: dornerex InterstitialAdCallBack AggregationInterstitialDismissScreen")));
            // 次のリザルトではまた出る
            AndroidJavaObject.hasAd = true;
            CountedUp(ToResult(null, play.Run("click ResultCanvas/NextButton"))).Run("wait 1");
            Assert.Equal(3, Count(play, "native: intersAdShow(True)"));
            Assert.Equal(2, play.Output.Split('\n').Count(l => l.StartsWith("log: dornerex InterstitialAdCallBack AggregationInterstitialDismissScreen")));
            Assert.DoesNotContain("exception", play.Output);
        }
    }
}
