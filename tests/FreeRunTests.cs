/*
 * Plays FreeRun frame by frame through the host. ToRun goes from Main, turns the worn outfit into
 * cat parameters, lets a test change them and waits for the PLAY state. Until steps single frames
 * at 60 per second until a condition holds, and AutoRun jumps over gaps. The tests cover the
 * countdown, jumps, glide and dash, fish scoring and combos, obstacles and guards, sections and
 * speed, and the end of the run leading to Result.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using NSkillAndParameter;

public class FreeRunTests
{
    // Main から FreeRun へ (玉之丞の服 outfit があれば 1 つ持って着る. アイテムで付く能力は param で決める). カウントが終わるまで進める
    static Play ToRun(Action<NekoParameter> param = null, string outfit = null)
    {
        var play = Play.ToMain(s => { if (outfit != null) Play.WearTamaOutfit(s, outfit); });
        // Seeding the random generator makes the run's random rolls repeat from run to run; the
        // guard test reseeds it with 3 mid-run.
        UnityEngine.Random.InitState(1);
        // Converting the outfit first and applying param afterwards lets a test's values override
        // those from the outfit, all before FreeRun loads.
        EquipmentManager.instance.ConvertNekoParamEquipment(EquipmentDataManager.Instance.GetNowEquipmentData().gameObject);
        if (param != null) param(EquipmentManager.instance.NekoParam);
        GameManager.instance.LoadScene("FreeRun", 0.3f);
        play.UntilScene("FreeRun");
        // Allows up to 6 s (360 frames) for the countdown to end.
        return Until(play, () => RunGameManager.instance.state == RunGameManager.STATE.PLAY, 6f);
    }

    static Play Until(Play play, Func<bool> done, float seconds)
    {
        // Steps at most seconds × 60 frames, so 2 s gives 120. The check after the loop fails with
        // the host output as its message.
        for (int i = 0; i < seconds * 60 && !done(); i++) play.host.Frames(1);
        Assert.True(done(), play.Output);
        return play;
    }

    static Neko Cat { get { return RunGameManager.instance.neko; } }
    static int Count(Play play, string line) { return play.Output.Split('\n').Count(l => l == line); }

    // 地面を走っていて, 少し先に屋根が無ければ跳ぶ
    static void AutoRun(Play play, float seconds, Func<bool> until = null)
    {
        // 虹の魚のホワイトアウトの間 (PAUSE) も進める
        for (int i = 0; i < seconds * 60 && RunGameManager.instance.state <= RunGameManager.STATE.PAUSE && (until == null || !until()); i++)
        {
            // A line from 1.6 ahead, running 0.9 to 1.5 below the cat, that hits nothing on the
            // ground layer means a gap, so the test taps. The loop also ends on until, or once the
            // state lies past PAUSE in the enum order.
            var p = Cat.transform.position;
            if (RunGameManager.instance.state == RunGameManager.STATE.PLAY && Cat.isGrounded && Cat.state == Neko.NEKO_STATE.STATE_RUN
                && !Physics2D.Linecast(p + new Vector3(1.6f, -0.9f), p + new Vector3(1.6f, -1.5f), 1 << Scenes.FreeRun.GroundLayer)) play.Run("tap");
            else play.host.Frames(1);
        }
    }

    [Fact]
    public void CountdownThenTapsJumpAndSwipesGlideOrDash()
    {
        using (var play = ToRun())
        {
            // SkipWhile drops every sound before the first count_down, so only the countdown
            // onward is compared.
            var sounds = play.Output.Split('\n').Where(l => l.StartsWith("sound: ")).SkipWhile(l => l != "sound: count_down").ToArray();
            Assert.Equal(new[] { "sound: count_down", "sound: count_down", "sound: count_down", "sound: mew01", "sound: 02_run01" }, sounds);
            Assert.Equal(0f, ScoreManager.instance.distance);

            // 地面でジャンプ, 空中でもう 1 回. 3 回目は跳べない
            play.Run("tap");
            Assert.Equal(Neko.NEKO_STATE.STATE_JAMP_UP, Cat.state);
            // Taps at about 0, 0.2 and 0.3 s: the third one adds no jump, leaving jumpCount at 2
            // and two jump sounds.
            play.Run("wait 0.2", "tap", "wait 0.1", "tap");
            Assert.Equal(2, Cat.jumpCount);
            Assert.Equal(2, Count(play, "sound: 05_jump"));
            Until(play, () => Cat.isGrounded && Cat.state == Neko.NEKO_STATE.STATE_RUN, 2f);
            Assert.Equal(0, Cat.jumpCount);
            // Precision 1 compares to one decimal place, so the running height is about -0.92.
            Assert.Equal(-0.92f, Cat.transform.position.y, 1);
            // 上にスワイプしてもグライドの能力が無ければ何も起きない
            play.Run("tap", "swipe up");
            Assert.False(Cat.IsGlide);
        }
        // Sets the triple-jump item and the three skills inside param, which ToRun applies before
        // FreeRun loads.
        Action<NekoParameter> items = p =>
        {
            RunReadyManager.Instance.SetItemUse((int)ItemData.ITEM_KIND.ITEM_TRIPLE_JUMP, true);
            p.SetValidStateSkill(SKILL_LIST.SKILL_TRIPLE_JUMP, true);
            p.SetValidStateSkill(SKILL_LIST.SKILL_GLIDE, true);
            p.SetValidStateSkill(SKILL_LIST.SKILL_UNDER_DASH, true);
        };
        using (var play = ToRun(items))
        {
            // 使うアイテムの絵が点く
            Func<string, string> icon = key => GameObject.Find("RunGameUI/ItemIcons/" + key).GetComponent<UnityEngine.UI.Image>().sprite.name;
            Assert.Equal("item_on_TripleJump", icon("TripleJump"));
            Assert.Equal("item_off_Glide", icon("Glide"));
            play.Run("tap", "wait 0.2", "tap", "wait 0.1", "tap");
            Assert.Equal(3, Cat.jumpCount);
            // グライドはゆっくり落ちる
            play.Run("swipe up");
            Assert.Equal(Neko.NEKO_STATE.STATE_GLIDE, Cat.state);
            var y = Cat.transform.position.y;
            play.Run("wait 0.5");
            // Over 0.5 s the glide drops between 0.05 and 0.5 units.
            Assert.InRange(y - Cat.transform.position.y, 0.05f, 0.5f);
            Until(play, () => Cat.isGrounded, 3f);
            Assert.False(Cat.IsGlide);
            // 下にスワイプすると急いで降りる
            play.Run("tap", "wait 0.1", "swipe down");
            Assert.Equal(Neko.NEKO_STATE.STATE_UNDER_DASH, Cat.state);
            // The dash lands within 0.4 s, that is 24 frames.
            Until(play, () => Cat.isGrounded && Cat.state == Neko.NEKO_STATE.STATE_RUN, 0.4f);
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void FishAreCountedWithComboAndAWholeGroupGivesABonusAndTheMagnetPullsFishIn()
    {
        using (var play = ToRun())
        {
            // 走っているだけで前の列 (5 匹) と群れ (3 匹) は取れる
            play.Run("wait 2.5");
            Assert.Equal(8, ScoreManager.instance.BlueFishGetNum);
            Assert.Equal(8, Count(play, "sound: 04_get_fish"));
            Assert.Equal("8", GameObject.Find("RunGameUI/Fish").GetComponent<UnityEngine.UI.Text>().text);
            // コンボで 1 匹ごとに 1 割増える: 10 × (1.1 + 1.2 + … + 1.8) と, 群れのボーナス 100
            Assert.Equal(116 + 100, ScoreManager.instance.score);
            Assert.NotNull(GameObject.Find("RunGameUI/GroupBonus"));
            Assert.Contains("sound: 12_cut_in", play.Output);
            // The bonus number is built from digit images whose sprite names, joined, read 100.
            var digits = GameObject.Find("RunGameUI/PerfectBonus/Number").GetComponentsInChildren<UnityEngine.UI.Image>();
            Assert.Equal("100", string.Concat(digits.Select(d => d.sprite.name)));
            // 高い列 (5 匹) は跳ばなければ取れない
            play.Run("wait 1.3");
            Assert.Equal(8, ScoreManager.instance.BlueFishGetNum);
            // At 3.8 s in total the high row has gone by untaken, so both the count and the fish
            // kept stay at 8.
            Assert.Equal(8, ScoreManager.instance.GetFishLastScore());
        }
        // 魚を引き寄せるアイテム: 高い列も引き寄せて取る. 服の魚アップで持ち帰る魚が増える
        using (var play = ToRun(p =>
        {
            p.SetValidStateSkill(SKILL_LIST.SKILL_EXTEND_GET_AREA, true);
            p.SetParamValue(PARAMETER_LIST.PARAM_FISH_UP, 150f);
        }))
        {
            // In the same 3.8 s the pull takes all 13 fish (5, 3 and the high 5), and with
            // PARAM_FISH_UP at 150, 19 are kept.
            play.Run("wait 3.8");
            Assert.Equal(13, ScoreManager.instance.BlueFishGetNum);
            Assert.Equal(19, ScoreManager.instance.GetFishLastScore());
        }
        // 乗り物の服: 前を走るサブの猫が先に触れた魚も, 猫が取る
        using (var play = ToRun(p => Scenes.Build.Set(EquipmentDataManager.Instance.GetNowEquipmentData(), "strAnimatorRunSub", "tama000_anim")))
        {
            var sub = GameObject.Find("TamanojouVer4Sub").GetComponent<Neko>();
            // Both the default and the current base position of the sub cat are set to -1.5.
            Scenes.Build.Set(sub, "defaultBasePosition", -1.5f);
            sub.basePosition = -1.5f;
            play.Run("wait 2.5");
            Assert.Equal(8, ScoreManager.instance.BlueFishGetNum);
        }
    }

    [Fact]
    public void ObstaclesCostALifeWithKnockBackUnlessGuardedAndRoofTilesComeAfterAWarning()
    {
        using (var play = ToRun())
        {
            // 瓦版 (猫の高さに飛んで来る) に当たると残りが減り, 跳ね上がって後ろに下がる
            RunGameManager.instance.kawarabanMaker.TutorialKawarabanMake(0);
            // Life starts at 3 and drops to 2 on the hit.
            Until(play, () => Neko.life == 2, 2f);
            Assert.Contains("sound: 08_kawaraban_hit", play.Output);
            Assert.True(Cat.IsKawarabanHit && Cat.GetComponent<Rigidbody2D>().velocity.y > 0f);
            Assert.NotNull(GameObject.Find("TamanojouVer4/HitEffect"));
            play.Run("wait 0.5");
            // Half a second later the cat is back between x -5 and -3.5, with its base position at
            // -4.
            Assert.InRange(Cat.transform.position.x, -5f, -3.5f);
            Assert.Equal(-4f, Cat.basePosition);
            // 桶にも当たる. 残り 1 でピンチ
            Until(play, () => Neko.life == 1, 3f);
            Assert.NotNull(GameObject.Find("TamanojouVer4/Pinch"));
        }
        // よろい: 1 回は必ず守り (パーフェクトガード), その後は確率で守る
        using (var play = ToRun(null, "tama301"))
        {
            // The armour outfit gives one perfect guard, which the first hit uses up.
            Assert.Equal(1f, EquipmentManager.instance.NekoParam.GetParamValue(PARAMETER_LIST.PARAM_PERFECT_GUARD));
            // makePercent 100 makes every periodic decision send a board.
            Scenes.Build.Set(RunGameManager.instance.kawarabanMaker, "makePercent", 100f);
            RunGameManager.instance.kawarabanMaker.TutorialKawarabanMake(0);
            play.Run("wait 2");
            Assert.Equal(1, Count(play, "sound: 09_guard"));
            Assert.Equal(0f, EquipmentManager.instance.NekoParam.GetParamValue(PARAMETER_LIST.PARAM_PERFECT_GUARD));
            // 確率は 30 ％: この種なら次の当たりは守る
            UnityEngine.Random.InitState(3);
            play.Run("wait 2.5");
            Assert.Equal(2, Count(play, "sound: 09_guard"));
            Assert.Equal(3, Neko.life);
            // 3 秒ごとに瓦版を飛ばすか決め, 警告を出してから飛ばす
            Until(play, () => play.Output.Contains("log: 即将发射"), 2f);
            var lines = play.Output.Split('\n').ToList();
            int warning = lines.IndexOf("log: 瓦版警告");
            Assert.True(warning >= 0 && warning < lines.IndexOf("log: 即将发射"));
            Assert.Equal("sound: 12_cut_in", lines[warning + 1]);
            Assert.NotNull(Play.Find<Kawaraban>());
            // No hit sound has played at all, since every hit so far was guarded.
            Assert.Equal(0, Count(play, "sound: 08_kawaraban_hit"));
        }
        // 水切りの服なら水に落ちても 1 つ減るだけで跳ね上がる
        using (var play = ToRun(null, "tama201"))
        {
            AutoRun(play, 6f);
            // After 6 s of AutoRun one life is already gone before the water.
            Assert.Equal(2, Neko.life);
            Until(play, () => Cat.IsWaterHit, 1f);
            Assert.Equal(1, Neko.life);
            Assert.Contains("sound: 10_water_hit", play.Output);
            Until(play, () => Cat.isGrounded && !Cat.IsWaterHit, 2f);
            Assert.True(Cat.isAlive);
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void SectionsStreamInAndPassOnTheSpeedRisesAndTheStageChanges()
    {
        // A perfect guard value of 99 keeps obstacles from costing lives, so the run reaches 500 m
        // with all 3 lives.
        using (var play = ToRun(p => p.SetParamValue(PARAMETER_LIST.PARAM_PERFECT_GUARD, 99f)))
        {
            var stage = StageManager.instance;
            // 距離はスピード 1 で 1 秒に 10 m
            var distance = ScoreManager.instance.distance;
            play.Run("wait 1");
            // Precision 0 rounds to whole metres.
            Assert.Equal(10f, ScoreManager.instance.distance - distance, 0);

            // セクションは出口を出るたびに追加で読み込まれ, 終わりを出ると消える. 3 つ終わるとスピードアップ
            AutoRun(play, 40f, () => stage.sectionEndNum == 3);
            Assert.Equal(3, stage.sectionEndNum);
            Assert.True(Count(play, "log: 追加新的场景") >= 3);
            Assert.Matches("scene: Section0[123] \\(additive\\)", play.Output);
            Assert.InRange(UnityEngine.Object.FindObjectsOfType<StageSection>().Length, 1, 3);
            // Speed is 1.2 after three sections, so one second of running now adds 12 m.
            Assert.Equal(1.2f, stage.nowSpeed, 3);
            Assert.NotNull(GameObject.Find("RunGameUI/SpeedUp(Clone)"));
            Assert.NotNull(GameObject.Find("SpeedUpEffectCanvas/SpeedUpEffect(Clone)"));
            Assert.Contains("log: 瓦版制造机升级了", play.Output);
            distance = ScoreManager.instance.distance;
            AutoRun(play, 1f);
            Assert.Equal(12f, ScoreManager.instance.distance - distance, 0);

            // 5 つ終わったところで虹の魚のセクション, 6 つで難しいモードともう一方の舞台 (背景の絵が替わる)
            AutoRun(play, 40f, () => stage.sectionEndNum == 6);
            Assert.Contains("scene: SectionRainbow01 (additive)", play.Output);
            Assert.Equal(StageManager.STAGE_AREA.SECOND, stage.stage);
            AutoRun(play, 20f, () => play.Output.Contains("scene: SectionHard01 (additive)"));
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<ScrollFront>(), f => f.name.StartsWith("FRONT_Grass"));

            // 500 m ごとに到達距離が出る
            AutoRun(play, 40f, () => ScoreManager.instance.distance >= 500f);
            play.Run("show");
            // show prints the UI, and the last ArriveDistanceCanvas number line must carry 500m.
            Assert.Contains("500m", play.Output.Split('\n').Last(l => l.StartsWith("  number ArriveDistanceCanvas(Clone)")));
            Assert.Equal(3, Neko.life);
            // 任務のセクションも名前のまま読み込む
            int at = play.Output.Length;
            Play.Find<SectionFactory>().LoadMissionSection();
            play.Run("wait 0.1");
            Assert.Matches("scene: Section0[123] \\(additive\\)", play.Output.Substring(at));
            Assert.DoesNotContain("exception", play.Output);
        }
    }

    [Fact]
    public void FallingOrLosingTheLastLifeEndsTheRunAndResultKeepsTheScore()
    {
        using (var play = ToRun())
        {
            // 跳ばなければ, 魚を 8 匹取り, 桶に当たり, 穴に落ちる
            Until(play, () => RunGameManager.instance.state == RunGameManager.STATE.GAMEOVER, 8f);
            Assert.False(Cat.isAlive);
            // Falling into the hole leaves the cat behind x -7.
            Assert.True(Cat.transform.position.x < -7f);
            Assert.NotNull(GameObject.Find("RunGameUI/GameoverLogo"));
            Assert.NotNull(GameObject.Find("BlackTexture(Clone)"));
            var distance = ScoreManager.instance.distance;
            play.Run("wait 1");
            // Distance stops growing once the run is over.
            Assert.Equal(distance, ScoreManager.instance.distance);

            // ロゴが終わるとリザルトへ. 記録は残る
            play.UntilScene("Result").Run("wait 0.1");
            Assert.Contains("sound: 04_result", play.Output);
            var score = ScoreManager.instance;
            Assert.InRange(score.distance, 45f, 60f);
            Assert.Equal(8, score.GetFishLastScore());
            // 216 is the same eight-fish combo and group bonus as in the scoring test.
            Assert.Equal(216, score.score);
            Assert.True(StageManager.instance == null);

            // 次のランは最初から (リザルトの代役にはまだ戻るボタンが無いので, Main はここから読み込む)
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
            play.UntilScene("Main").Run("wait 1");
            GameManager.instance.LoadScene("FreeRun", 0.3f);
            play.UntilScene("FreeRun").Run("wait 5");
            // The new run starts again from section count 0 and speed 1.
            Assert.Equal(0, StageManager.instance.sectionEndNum);
            Assert.Equal(1f, StageManager.instance.nowSpeed);
            Assert.InRange(ScoreManager.instance.distance, 5f, 15f);
            Assert.DoesNotContain("exception", play.Output);
        }
        using (var play = ToRun())
        {
            // 残り 1 で桶に当たると終わる
            Neko.life = 1;
            Until(play, () => RunGameManager.instance.state == RunGameManager.STATE.GAMEOVER, 5f);
            Assert.Equal(0, Neko.life);
            Assert.Contains("sound: 08_kawaraban_hit", play.Output);
            play.UntilScene("Result");
            // The same 8 fish are taken before the run ends.
            Assert.Equal(8, ScoreManager.instance.BlueFishGetNum);
        }
    }
}
