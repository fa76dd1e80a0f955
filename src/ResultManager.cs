/*
 * Runs the end-of-run result screen. Start copies distance, fish count and score from
 * ScoreManager, applies the cat's distance and score-up parameters to get the final score, saves
 * any new bests to PlayerDataManager and locks the buttons. Update then steps a mode machine
 * through distance, fish, fish-bonus and bonus-score count-ups. Each rises by one per frame, jumps
 * to its end on Fire1 and pauses on the shared time countdown before the next stage. ActiveDigit
 * reveals digit objects as values grow. Once the score animation ends, ScoreDisp either unlocks
 * the buttons and reports the run or, on a new high score, shows the white image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ResultManager : MonoBehaviour {

    [SerializeField]
    GameObject allScoreNumber;            // 全合计的GameObject（动画的对象）

    

    [SerializeField]
    Animator ScoreAnimator;
    /// <summary>
    /// Refreshed from layer 0 of ScoreAnimator on each frame of FREERUN_SCORE_DISPLAY to see
    /// whether the score animation has finished.
    /// </summary>
    AnimatorStateInfo animeInfo;

    /// <summary>
    /// Update advances from FREERUN_DISTANCE_UP through FREERUN_SCORE_DISPLAY to UPDATE_END. mode
    /// is never assigned in Start, so its default (the first member) starts the sequence.
    /// </summary>
    enum MODE
    {
        FREERUN_DISTANCE_UP,                // 跑酷：距离
        FREERUN_GET_FISH_NUM_UP,            // 跑酷：取得SUPERFISH数量
        FREERUN_FISH_BONUS_UP,              // 跑酷：SUPERFISH奖励
        FREERUN_BONUS_SCORE_PARCENT_UP,     // 跑酷：加成分数
        FREERUN_SCORE_DISPLAY,              // 跑酷：ScoreUp和分数动画
        FREERUN_HISCORE_DISPLAY,			// 跑酷：HiScore动画
	    MISSION_STAR_DISPLAY,               // 挑战：星星动画
	    MISSION_FISH_UP,                    // 挑战	：鱼出来
        UPDATE_END,                         // 画面更新结束

    }

    MODE mode;

    enum RESULT_BUTTON_KIND
    {
        RESULT_BUTTON_NEXT,                 // NEXTボタン
        RESULT_SHARE_FACEBOOK,              // FACEBOOKでシェア
        RESULT_SHARE_TWITTER,               // TWITTERでシェア
    }

    [SerializeField]
    private Button[]              resultButton;           // リザルトのボタン

    [SerializeField]
    private GameObject[] resultButtonsObj;

    [SerializeField]
    private GameObject defaultPlate;            // 通常時・ハイスコア時で使用するボード

    [SerializeField]
    private GameObject highScoreUpdatePlate;    // ハイスコア時で使用するボード

    [SerializeField]
    private GameObject HiScoreReturnButton;    // リザルトHIGHSCOREの返回按钮

    [SerializeField]
    private GameObject SNSBonusImage;    // SNSBonus的图片

    ScoreManager scoreManager;                  // ScoreManager
    private int lastDistanceNum;                // ScoreManagerからもらって来たDistance

    [SerializeField]                            // Distanceの桁数（インスぺクターにて設定する）
    [Space(15)]
    private GameObject[] distanceNumber;

    [SerializeField]                            // DistanceBonusの桁数（インスぺクターにて設定する）
    private GameObject[] distanceBonusNumber;

    [SerializeField]
    private GameObject[]          allGetFishNumber;           // 取得したSUPERFISH数の桁数

    /// <summary>
    /// Displayed distance, rising by one per frame from 0 to lastDistanceNum.
    /// </summary>
    private int moveDistanceNum;                // カウントアップする変数

    private int lastFishNum;                    // カウントアップして最終的に表示するファイッシュの数（ロストコインのことね）__2013.11.27

    private int moveFishNum;                    // フィッシュのカウント用__2013.11.27

    private int lastFishBonusNum;               // 最終SUPERFISHボーナス値

    [SerializeField]
    private GameObject[]          allGetFishBonusNumber;      // 取得したSUPERFISHボーナス数の桁数

    private int moveFishBonusNum;               // カウントアップする變數

    private int lastScoreBonusParcent;          // 最終スコアボーナス割合

    [SerializeField]
    private GameObject[]          bousScoreParcentNumber;     // 取得したスコアボーナス数の桁数

    private int moveScoreBonusParcent;          // カウントアップするボーナス値  

    /// <summary>
    /// Score-up multiplier: the cat's PARAM_SCORE_UP value divided by 100, so 120 gives 1.2 and 80
    /// gives 0.8. A value of 0 skips the multiplication entirely.
    /// </summary>
    private float scoreBonusParcent;            // スコアの割合計算用

    private int distanceBonus;                  // DistanceBonusのスコア

    private float fScore;                       // 計算中のスコア

    private float scoreBonus;                   // 「加成分数」の画面に表示するための変数

    /// <summary>
    /// Total bonus shown in the bonus-score stage. It becomes negative when the multiplier is below
    /// 1.
    /// </summary>
    private int lastScoreBonus;                 // DistancBonusのスコア＋スコアボーナス

    [SerializeField]
    [Space(15)]
    private float highScorePlateActiveTime = 0f; // ハイスコアプレートがアクティブにするまでの時間

    private int distanceActiveDigit;             // カウントアップしてるとき「distance」の桁数を更新した値を入れる変数
    /// <summary>
    /// Highest digit index made active so far for each counter. The distance, fish and score
    /// trackers start at 0, so ActiveDigit never activates their index 0. The two bonus trackers
    /// start at -1, so their index 0 is activated and also places the sign image.
    /// </summary>
    private int fishBonusActiveDigit = -1;       // カウントアップしてるとき「FishBonus」の桁数を更新した値を入れる変数
    private int bonusScoreActiveDigit = -1;      // カウントアップしてるとき「BonusScore」の桁数を更新した値を入れる変数

    #region プライベート変数

    /// <summary>
    /// Countdown shared by every stage's pause after its count finishes. It starts at 1 second for
    /// the first pause and is reset to modeMoveTime at each stage change.
    /// </summary>
    float time = 1.0f;

    [SerializeField]
    float modeMoveTime = 1.0f;                  // 表示を変える用待機時間

    int fishActiveDigit;                         // カウントアップしてるとき「fish」の桁数を更新した値を入れる変数

    int scoreActiveDigit;                        // カウントアップしてるとき「score」の桁数を更新した値を入れる変数

    [SerializeField]                            // scoreの桁数（インスぺクターにて設定する）
    GameObject[]         scoreNumber;

    [SerializeField]
    GameObject[]         highScoreNumber;

    [SerializeField]
    Image useNekoImage;

    NumberImage numberImage;                    // 数字画像の更新用

    const int RESULT_GET_FISH_NUM_MAX = 999999; // 取得SUPERFISH数最大のMAX値
    const int RESULT_GET_SCORE_BONUS_NUM_MAX = 99999999; // 表示して良いスコアのボーナス最大の値

    [SerializeField]
    GameObject whiteImage;                      // 画面变白的图片

    [SerializeField]
    GameObject getFishBonusPlusImage;           // 「＋」显示的图片

    [SerializeField]
    GameObject getFishBonusMinusImage;          // 「−」显示的图片

    [SerializeField]
    GameObject getScoreBonusPlus;               // ScoreBonus是大于1的情况

    [SerializeField]
    GameObject getScoreBonusMinus;              // ScoreBonus是小于1的情况

    const int RESULT_DISTANCE_MAX = 999999;     // 距離の表示最大のMAX値
    const long RESULT_SCORE_MAX = 999999999999; // スコアの表示最大のMAX値

    /// <summary>
    /// Width of one digit glyph. The sign image moves left by this much each time a new bonus digit
    /// appears.
    /// </summary>
    private const float RESULT_GET_FISH_BONUS_FONT_SIZ = 11.9f;         // 获得的SuperFishに赠品用画像の文字の幅定数
    private const float RESULT_GET_SCORE_BONUS_FONT_SIZ = 17f;          // 分数赠品用画像文本的宽度常数

    private const int COUNT_UP_NUM_1  = 1;       //1加算用

    private const int COUNT_UP_NUM_10 = 10;      //10の餘數算出用

    #endregion

    private long _score;                          // 設定するスコア
    /// <summary>
    /// Read-only final score after Start has applied the distance bonus, the multiplier and the
    /// clamp.
    /// </summary>
    public long score { get { return _score; } }  // スコア渡す用

    /// <summary>
    /// Set in Start when the score beats the stored high score. ScoreDisp uses it to choose the
    /// high-score ending.
    /// </summary>
    private bool highScoreUpdate = false;         //ハイスコア更新したかどうか

	// Use this for initialization
    void Start()
    {
        // Overwrites the inspector value with the Animator found on allScoreNumber.
        ScoreAnimator = allScoreNumber.GetComponent<Animator>();
		scoreManager = GameObject.FindObjectOfType<ScoreManager>();
        numberImage = GameObject.FindObjectOfType<NumberImage>();

        // Without a ScoreManager, the last values and the score stay at 0, and the digit and
        // high-score steps below run with zeros.
        if (scoreManager != null)
        {
            // スコアマネージャーから距離とファイッシュ（ロストコインと同じ意味）
            lastDistanceNum = (int)scoreManager.distance;
            lastFishNum = (int)scoreManager.GetFishLastScore();
            // The fish bonus can be positive or negative. MoveNumUp counts to its absolute value,
            // and ActivePlusOfMinus picks the sign image from it.
            lastFishBonusNum = scoreManager.GetFishBonus(lastFishNum);

            // スコアマネージャーからスコアボーナス割合をもらって来る
            scoreBonusParcent = EquipmentManager.instance.NekoParam.GetParamValue(
                NSkillAndParameter.PARAMETER_LIST.PARAM_SCORE_UP) / 100.0f;

            // The parameter is cast to int, so any fractional part of the distance score-up value
            // is dropped before it is used.
            float fIncreaseDistance = (int)EquipmentManager.instance.NekoParam.GetParamValue(
                NSkillAndParameter.PARAMETER_LIST.PARAM_DISTANCE_SCORE_UP);

            if (fIncreaseDistance != 0 || scoreBonusParcent != 0)
            {
                //距離ボーナスからのスコア
                if (fIncreaseDistance != 0)
                {
                    distanceBonus = scoreManager.GetScoreBonus(lastDistanceNum, fIncreaseDistance);
                    fScore = scoreManager.score + distanceBonus;
                }
                else
                {
                    fScore = scoreManager.score;
                }
                if (scoreBonusParcent != 0)
                {
                    // scoreBonus is the amount the multiplier adds. With score 1000, a distance
                    // bonus of 100 and multiplier 1.2, fScore is 1100 and scoreBonus is 1320 -
                    // 1100 = 220, so lastScoreBonus becomes 320. With multiplier 0.8, scoreBonus
                    // is -220 and lastScoreBonus is -120.
                    scoreBonus = fScore * scoreBonusParcent - fScore;
                }
                lastScoreBonus = distanceBonus + (int)scoreBonus;
            }
            else
            {
                fScore = scoreManager.score;
            }

            if(scoreBonusParcent != 0)
            {
                // The multiplier is applied after the bonus was measured, so the final fScore is
                // the value scoreBonus was taken from. In the example above, 1100 becomes 1320.
                fScore = fScore * scoreBonusParcent;
            }
			
            // 最終的なスコアを渡す
            _score = (long)fScore;
            // スコアがMAXを超えないように制御
            if (score >= RESULT_SCORE_MAX)
            {
                // Scores at or above RESULT_SCORE_MAX are stored and shown as RESULT_SCORE_MAX.
                _score = RESULT_SCORE_MAX;
            }
        }

        // スコアの数字画像設定（右の桁から順に表示）
        int digitNum = COUNT_UP_NUM_1;
        // Fills the score digits from the right. digitNum is 1, 10, 100 and so on, so index i
        // shows the digit worth 10^i, and both the normal and high-score boards get the same
        // digits.
        for (int i = 0; i < scoreNumber.Length; i++)
        {
            // mode is still FREERUN_DISTANCE_UP here and branch is false, so ActiveDigit turns on
            // scoreNumber objects rather than distance ones.
            ActiveDigit((int)score, digitNum, i, false);
            numberImage.NumberImageUpadte(score, digitNum, scoreNumber, i);
            numberImage.NumberImageUpadte(score, digitNum, highScoreNumber, i);
            digitNum *= COUNT_UP_NUM_10;
        }


        //──────────────────────
        //ハイスコア更新したかどうか調べて
        if (PlayerDataManager.Instance.hiScore < score)
        {
            // Saved at once in Start, together with the cat and equipment used. highScoreUpdate
            // defers only the visual high-score ending to ScoreDisp.
            highScoreUpdate = true;
            PlayerDataManager.Instance.SetHiScore(score);
			PlayerDataManager.Instance.SetHiScoreSelectNeko();
			PlayerDataManager.Instance.SetHiScoreSelectEquip();
            PlayerDataManager.Instance.SetIsScoreUpdate(true);
		}
        // The best fish count and best distance are updated independently of the score.
        if (PlayerDataManager.Instance.hiFish < lastFishNum)
        {
            PlayerDataManager.Instance.SetHiFish(lastFishNum);
        }
        if (PlayerDataManager.Instance.hiDistance < lastDistanceNum)
        {
            PlayerDataManager.Instance.SetHiDistance(lastDistanceNum);
        }

        // リザルトボタン操作ロック
        for (int i = 0; i < resultButton.Length; i++)
        {
            // Buttons stay locked until ScoreDisp or SetOnInteractable re-enables them, or until
            // WaitActiveHighScorePlateActive enables NEXT.
            resultButton[i].interactable = false;
        }
        EquipmentData equip = EquipmentDataManager.Instance.GetNowEquipmentData();
        SpriteChanger.ChangeSprite(useNekoImage, equip.GetRunSprite(), true);

        CheckGetSNSBonus();
    }


    // Update is called once per frame
    void Update()
    {
        // Each case advances one stage per frame. The count-up cases set mode to the next stage
        // themselves after their pause, while FREERUN_HISCORE_DISPLAY and UPDATE_END do nothing.
        switch (mode)
        {
            case MODE.FREERUN_DISTANCE_UP:
                // 距離のカウントアップ
                moveDistanceUp();
                break;

            case MODE.FREERUN_GET_FISH_NUM_UP:
                // 取得アイテム数のカウントアップ
                FishUp();
                break;

            case MODE.FREERUN_FISH_BONUS_UP:
                //SUPERFISHボーナスのカウントアップ
                moveFishBonusNum = MoveNumUp(moveFishBonusNum, lastFishBonusNum);
                NumberImageUpdate(allGetFishBonusNumber, moveFishBonusNum);

                CountUpEnd(MODE.FREERUN_BONUS_SCORE_PARCENT_UP, moveFishBonusNum, lastFishBonusNum);
                break;

            case MODE.FREERUN_BONUS_SCORE_PARCENT_UP:
                //スコアボーナスのカウントアップ

                moveScoreBonusParcent = MoveNumUp(moveScoreBonusParcent, lastScoreBonus);
                NumberImageUpdate(bousScoreParcentNumber, moveScoreBonusParcent);


                CountUpEnd(MODE.FREERUN_SCORE_DISPLAY, moveScoreBonusParcent, lastScoreBonus);
                break;

            case MODE.FREERUN_SCORE_DISPLAY:
                // ScoreとScoreUp動画
                ScoreDisp();
                break;

            case MODE.FREERUN_HISCORE_DISPLAY:
                break;

            case MODE.UPDATE_END://画面更新終わり

                break;
        }
    }

    // 距離のカウントアップ
    void moveDistanceUp()
    {
        //動と表示終わるまでに
        if (moveDistanceNum < lastDistanceNum)
        {
            // Counts one per frame, so a distance of 300 takes 300 frames unless Fire1 is pressed.
            ++moveDistanceNum;

            //クリックすれば、動作の移動は完了する
            if (Input.GetButtonDown("Fire1"))
            {
                // Pressing Fire1 jumps straight to the final value. The digit update below still
                // runs this frame, so the full number is drawn.
                moveDistanceNum = lastDistanceNum;
            }

            // 【リザルト】の表示
            // 合計距離の桁数を取得
            int digitNum = COUNT_UP_NUM_1;
            for (int i = 0; i < distanceNumber.Length; i++)
            {
                // Distances above RESULT_DISTANCE_MAX are not redrawn, leaving the last value that
                // fit.
                if (moveDistanceNum <= RESULT_DISTANCE_MAX)
                {
                    ActiveDigit(moveDistanceNum, digitNum, i, true);
                    numberImage.NumberImageUpadte(moveDistanceNum, digitNum, distanceNumber, i);
                }
                digitNum *= COUNT_UP_NUM_10;
            }
        }
        else
        {
            // Entered on the frame after the count reaches its end, so the final digits are
            // already drawn before the pause starts.
            moveDistanceNum = lastDistanceNum;
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = modeMoveTime;
                mode = MODE.FREERUN_GET_FISH_NUM_UP; // 跑酷：取得SUPERFISH数量
            }
        }
    }

    //--------------------------------------------------------------
    // 説明：ハイスコア更新チェック
    //--------------------------------------------------------------
    void HighScoreUpdate()
    {
        if (PlayerDataManager.Instance.hiScore < score)
        {
            PlayerDataManager.Instance.SetHiScore(score);
        }
    }

    // 取得した数のカウントアップ
    void FishUp()
    {
        if (moveFishNum < lastFishNum)
        {
            moveFishNum++;
            //クリックすれば、動作の移動は完了する
            if (Input.GetButtonDown("Fire1"))
            {
                moveFishNum = lastFishNum;
            }

            // 【リザルト】の表示
            // 取得した數字の桁位数
            int digitNum = COUNT_UP_NUM_1;
            for (int i = 0; i < allGetFishNumber.Length; i++)
            {
                if (moveFishNum <= RESULT_GET_FISH_NUM_MAX)
                {
                    ActiveDigit(moveFishNum, digitNum, i, true);
                    numberImage.NumberImageUpadte(moveFishNum, digitNum, allGetFishNumber, i);
                }
                digitNum *= COUNT_UP_NUM_10;
            }
        }
        else
        {
            moveFishNum = lastFishNum;

            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = modeMoveTime;

                // Fish are added to the player's stock only at the end of this stage, after the
                // pause. The full lastFishNum is added whether or not Fire1 skipped the count.
                AdfurikunManager.instance.canShowInters = true;
                Debug.Log("鱼" + lastFishNum + " 到手了");
                FishManager.Instance.AddFish(lastFishNum);
                mode = MODE.FREERUN_FISH_BONUS_UP;//跑酷：SUPERFISH奖励
            }
        }


    }

    /// <summary>
    /// 每帧调用一次，表示"累计动画"运动.
    /// 当你点击它时，它停止计数.
    /// </summary>
    /// <param name="moveNum">现在动作中的数字</param>
    /// <param name="lastNum">最后应该显示的数字</param>
    /// <returns>更新movaNum</returns>
    int MoveNumUp(int moveNum, int lastNum)
    {
        //lastNum有负数情况的处理
        if (lastNum < 0)
        {
            // Negative targets count to their absolute value, so a fish bonus of -40 counts 0, 1,
            // … 40. The sign is shown separately.
            lastNum *= -1;
        }

        //计数继续到正确的价值
        if (moveNum < lastNum)
        {
            moveNum++;

            //点击直接出现动画结束
            if (Input.GetButtonDown("Fire1"))
            {
                moveNum = lastNum;
            }
        }

        return moveNum;
    }

    /// <summary>
    /// 将值设置为每个数字对象.
    /// </summary>
    /// <param name="Number">数字对象数组<param>
    /// <param name="moveNum">在动画和数字中.<param>
    void NumberImageUpdate(GameObject[] Number, int moveNum)
    {
        int digitNum = COUNT_UP_NUM_1;
        for (int i = 0; i < Number.Length; i++)
        {
            // Bonus values above RESULT_GET_SCORE_BONUS_NUM_MAX keep their previous digits.
            if (moveNum <= RESULT_GET_SCORE_BONUS_NUM_MAX)
            {
                ActiveDigit(moveNum, digitNum, i, true);
                numberImage.NumberImageUpadte(moveNum, digitNum, Number, i);
            }
            digitNum *= COUNT_UP_NUM_10;
        }
    }

    /// <summary>
    /// 动画完成后结束动画.
    /// </summary>
    /// <param name="changeMode">结束模式时动画转移的目的地 (changing modes)<param>
    /// <param name="moveNum">在动画和数字中.<param>
    /// <param name="lastNum">动画结束时显示的值.<param>
    void CountUpEnd(MODE changeMode, int moveNum, int lastNum)
    {
        //动画完成后加载数字 (MoveNumUp 数到负数的绝对值)
        if (moveNum >= Mathf.Abs(lastNum))
        {
            moveNum = lastNum;

            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = modeMoveTime;

                // Runs before mode is reassigned, so EndAllScoreCountUp still sees the stage being
                // left. It acts only when leaving the bonus-score stage.
                EndAllScoreCountUp();

                mode = changeMode;
            }
        }
    }

    /// <summary>
    /// 显示总得分，破坏得分数据
	/// </summary>
    void EndAllScoreCountUp()
    {
        // Only the exit from the bonus-score stage reveals the total score and destroys the
        // ScoreManager object. Start has already copied every value it needs from it.
        if (mode == MODE.FREERUN_BONUS_SCORE_PARCENT_UP)
        {
            AdfurikunManager.instance.canShowInters = true;

            //显示总得分
            allScoreNumber.SetActive(true);
            //得分对象数据的破坏
            if (scoreManager != null)
            {
                Destroy(scoreManager.gameObject);
            }
        }
    }

    /// <summary>
    /// 动画显示末尾参考
    /// </summary>
    void ScoreDisp()
    {
        // normalizedTime reaches 1 once the current state on layer 0 has played through one time.
        animeInfo = ScoreAnimator.GetCurrentAnimatorStateInfo(0);
        if (animeInfo.normalizedTime >= 1.0f)
        {
            //如果更新最高得分
            if (highScoreUpdate)
            {
                // The high-score path only shows the white image. Button unlocking, the daily
                // mission report and the use counts are left to WaitActiveHighScorePlateActive.
                whiteImage.SetActive(true);//激活白色图像

                mode = MODE.UPDATE_END;//将状态更改到数据更新完成
            }
            else
            {
                // The normal path starts the interstitial check, unlocks every button and reports
                // distance, fish and score to the daily missions, all in one frame.
                OpenAd();

                //将所有按钮的交互设置为true
                for (int i = 0; i < resultButton.Length; i++)
                {
                    resultButton[i].interactable = true;
                }

                //实行完成，通知每日任务成功
                DailyMissionManager.instance.ReflectPlayResult(lastDistanceNum, lastFishNum, score);

                //将猫和装备的使用标志设置为无效.
                RunReadyManager.Instance.InitializeUseFlag();
                PlayerDataManager.Instance.AddUseCountNeko();
                mode = MODE.UPDATE_END;
            }
        }
    }

    /// <summary>
    /// 显示最高分数图像
    /// </summary>
    void HiScorePlate()
    {

    }

    /// <summary>
    /// 等待后检查插页广告
    /// </summary>
    IEnumerator CheckOpenInters()
    {
        // Waits for the ad manager's configured delay before asking it to check for an
        // interstitial.
        yield return new WaitForSeconds(AdfurikunManager.instance.durationCheckInters);
        AdfurikunManager.instance.CheckOpenInters();
    }

    /// <summary>
    /// 检查插页广告转移正好比赛后
    /// </summary>
    public void OpenAd()
    {
        // The coroutine is started by name, so it must keep the name CheckOpenInters.
        StartCoroutine("CheckOpenInters");
    }

    /// <summary>
    /// 判断最高分数图像的显示后切换控制开始
    /// </summary>
    public void WaitActiveHighScorePlateActive() {
        //隐藏默认显示
        defaultPlate.SetActive(false);
        //显示最高分图像
        highScoreUpdatePlate.SetActive(true);

        // NEXTボタンをアクティブにする
        resultButton[0].interactable = true;

        //实行完成，通知每日任务成功
        DailyMissionManager.instance.ReflectPlayResult(lastDistanceNum, lastFishNum, score);

        //将猫和装备的使用标志设置为无效
        RunReadyManager.Instance.InitializeUseFlag();
        PlayerDataManager.Instance.AddUseCountNeko();
        // Mirrors the normal ending in ScoreDisp, but enables only resultButton[0] and swaps the
        // default plate for the high-score plate.
        mode = MODE.UPDATE_END;//将状态更改到数据更新完成
    }

    /// <summary>
    /// 将交互设置为true直接
    /// </summary>
    public void SetOnInteractable()
    {
        //屏幕显示起来，所以操作可能，按钮操作恢复
        for (int i = 0; i < resultButton.Length; i++)
        {
            resultButton[i].interactable = true;
        }
    }

    /// <summary>
    /// HIGHSCORE显示后0.3秒激活返回按钮。
    /// </summary>
    public IEnumerator WaitHiscoreButtonActive()
    {
        yield return new WaitForSeconds(0.3f);
        // The return button appears 0.3 seconds after WaitButtonActive starts this coroutine.
        HiScoreReturnButton.SetActive(true);
    }
    /// <summary>
    /// 0.3秒钟后激活退回按钮
    /// </summary>
    public void WaitButtonActive()
    {
        StartCoroutine(WaitHiscoreButtonActive());
    }

    /// <summary>
    /// 停止得分动画。
    /// </summary>
    public void StopScoreAnimation()
    {
        Animator ScoreAnimator = allScoreNumber.GetComponent<Animator>();
        // Playing the ScoreText@Wait state switches the score animation to that state immediately.
        ScoreAnimator.Play("ScoreText@Wait");
    }

    /// <summary>
    /// 检查发送奖生成推特
    /// </summary>
    public void CheckGetSNSBonus()
    {
        // An isTweet value of 0 shows the SNS bonus image; any other value hides it.
        if (PlayerDataManager.Instance.isTweet == 0)
        {
            SNSBonusImage.SetActive(true);
        }
        else
        {
            SNSBonusImage.SetActive(false);
        }
    }

    /// <summary>
    /// 确认分数是否是最新的
    /// </summary>
    public void CheckIsTopScore()
    {
        SNSRankng.instance.CheckIsTopScore();
    }

    /// <summary>
    /// 设置按钮的交互
    /// </summary>
    /// <param name="val">如果为true可以操作</param>
    public void SetButtonInteractable(bool val)
    {
        //因为屏幕显示起来，所以操作可能，按钮操作恢复
        for (int i = 0; i < resultButtonsObj.Length; i++)
        {
            Button resultButton = resultButtonsObj[i].GetComponent<Button>();
            // Works on resultButtonsObj, a separate list from resultButton, and fetches the Button
            // component from each object.
            resultButton.interactable =val;
        }
    }

    /// <summary>
    /// 设置跑步模式数量
    /// </summary>
    /// <param name="num">在动画和数字</param>
	/// <param name="digitNum">位的除数</param>
    /// <param name="i">位的索引</param>
    /// <param name="branch">跑酷过程或酷跑之后</param>
    public void ActiveDigit(long num, int digitNum, int i, bool branch)
    {
        // digitFlag is nonzero when num has a digit at this place or higher. For 345 it is 3 with
        // digitNum 100 and 0 with digitNum 1000, so digit objects turn on as the number grows and
        // are never turned off here.
        long digitFlag = num / digitNum;
        if (digitFlag != 0)
        {
            switch (mode)
            {
                case MODE.FREERUN_DISTANCE_UP:
                    if (branch == true)
                    {
                        // The tracker makes each digit activate only once; a larger i on a later
                        // frame raises it.
                        if (distanceActiveDigit < i)
                        {
                            distanceActiveDigit = i;
                            distanceNumber[i].SetActive(true);
                        }
                    }
                    else
                    {
                        // The score branch is reached only from Start, where mode is still the
                        // initial distance stage.
                        if (scoreActiveDigit < i)
                        {
                            scoreActiveDigit = i;
                            scoreNumber[i].SetActive(true);
                        }
                    }

                    break;
                case MODE.FREERUN_GET_FISH_NUM_UP:
                    if (fishActiveDigit < i)
                    {
                        fishActiveDigit = i;
                        allGetFishNumber[i].SetActive(true);
                    }
                    break;
                case MODE.FREERUN_FISH_BONUS_UP:
                    if (fishBonusActiveDigit < i)
                    {
                        fishBonusActiveDigit = i;
                        // Each newly shown bonus digit also moves the sign image left by one glyph
                        // width, so the sign sits just before the leftmost digit. A fish bonus of
                        // 250 shows three digits and moves the sign 3 × 11.9 = 35.7 to the left.
                        ActivePlusOfMinus(i);
                        allGetFishBonusNumber[i].SetActive(true);
                    }
                    break;
                case MODE.FREERUN_BONUS_SCORE_PARCENT_UP:
                    if (bonusScoreActiveDigit < i)
                    {
                        bonusScoreActiveDigit = i;
                        ActivePlusOfMinus(i);
                        bousScoreParcentNumber[i].SetActive(true);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 显示添加和加成得分的加法减法符号
    /// </summary>
    /// <param name="Digit">动画，最大stay杆位中的数</param>
    public void ActivePlusOfMinus(int Digit)
    {
        switch (mode)
        {
            case MODE.FREERUN_FISH_BONUS_UP:
                //lastFishBonusNum有正面和负面的值，所以选择
                if (lastFishBonusNum != 0)
                {
                    // A zero bonus shows no sign. The sign follows lastFishBonusNum even though
                    // the digits show its absolute value.
                    if (lastFishBonusNum > 0)// "＋"
                    {
                        getFishBonusPlusImage.SetActive(true);
                        getFishBonusPlusImage.transform.localPosition += new
                            Vector3((-RESULT_GET_FISH_BONUS_FONT_SIZ), 0f, 0f);
                    }
                    else if (lastFishBonusNum < 0)// "−"
                    {
                        getFishBonusMinusImage.SetActive(true);
                        getFishBonusMinusImage.transform.localPosition += new
                            Vector3((-RESULT_GET_FISH_BONUS_FONT_SIZ), 0f, 0f);
                    }
                }
                break;
            case MODE.FREERUN_BONUS_SCORE_PARCENT_UP:
                //有可能是scoreBonusParcent的值为1.0f和0f，case它包含情况，以上。
                if (scoreBonusParcent != 0)
                {
                    // The score sign follows the multiplier rather than lastScoreBonus. Above 1
                    // shows plus, below 1 shows minus, and exactly 1 or 0 shows none.
                    if (scoreBonusParcent > 1)// "＋"
                    {
                        getScoreBonusPlus.SetActive(true);
                        getScoreBonusPlus.transform.localPosition += new
                            Vector3((-RESULT_GET_SCORE_BONUS_FONT_SIZ), 0f, 0f);
                    }
                    else if (scoreBonusParcent < 1)// "−"
                    {
                        getScoreBonusMinus.SetActive(true);
                        getScoreBonusMinus.transform.localPosition += new
                            Vector3((-RESULT_GET_SCORE_BONUS_FONT_SIZ), 0f, 0f);
                    }
                }
                break;
        }
    }
}
