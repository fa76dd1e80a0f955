/*
 * Drives one runner cat in a Unity side-scroller: each frame it reads swipe input, moves through a
 * jump, glide and under-dash state machine, checks the ground and water with line casts, and
 * handles damage and lives. A MAIN cat reads the input itself and replays each action on its
 * optional `sub` cat through coroutines that wait `delayCount` seconds, so the second cat copies
 * the first with a lag. Which per-frame routine runs depends on the state of RunGameManager, or of
 * TutorialRunGameManager when the active scene is "TutorialRun". The life count is static, so
 * every Neko instance shares one value. Start must run before Update, because it fills in the
 * cached components, managers and line-end children that later calls use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Neko : MonoBehaviour
{
    private Transform cacheTransform;
    private BoxCollider2D cacheBoxColider;

    private Rigidbody2D rigidBody;
    private NekoAnimaState animaState;

    /// <summary>
    /// Seconds of hit recovery after an obstacle hit. InvisibleUpdate also pushes the cat back
    /// during the first quarter of this time.
    /// </summary>
    private const float invincibleTime = 2.0f;
    /// <summary>
    /// Seconds of hit recovery after a water hit. It is shorter than the obstacle one, so the
    /// pushback lasts 0.125 s instead of 0.5 s.
    /// </summary>
    private const float invincibleTimeWAter = 0.5f;

    private RunGameManager runGameManager;
    private TutorialRunGameManager tutorialRunGameManager;

    private RunGameManager.STATE gameState;

    private NekoEffect nekoEffect;

    /// <summary>
    /// Follower cat. When it is set, jump, glide, under-dash and base-position changes are
    /// forwarded to it, except while it is in STATE_WATER.
    /// </summary>
    [SerializeField] public Neko sub = null;

    public bool isAlive { get; private set; }
    public bool isGrounded { get; private set; }

    public bool canJump { get; private set; }


    public bool IsJump { get; private set; }
    public bool IsGlide { get; private set; }

    [SerializeField] private CATEGORY _category;

    /// <summary>
    /// Seconds a follower waits before it repeats an action that the main cat forwarded to it.
    /// </summary>
    [SerializeField] private float _delayCount = 0f;

    [SerializeField] private GameObject hitEffect;

    private GameObject lineEnd1;
    private GameObject lineEnd2;

    /// <summary>
    /// Jumps allowed before landing: 2 by default, or 3 with the triple-jump skill. Ground jumps
    /// and air jumps both count toward it.
    /// </summary>
    private int jumpCountMax = 2;
    [SerializeField] private float _jumpVelocity = 550.0f;
    [SerializeField] private float _airJumpVelocity = 350.0f;
    [SerializeField] private float _itemJumpVelocityPlus = 100f;

    /// <summary>
    /// Target x that NekoPositionUpdate slides the cat toward. It moves further left as lives are
    /// lost.
    /// </summary>
    public float basePosition = -3.0f;
    [SerializeField] private float returnSpeed = 2.0f;

    [SerializeField] private float underDashSpeed = 10.0f;
    [SerializeField] private float glideEndTime = 2.0f;
    [SerializeField] private float superGlideEndTime = 4.0f;

    [SerializeField] private float defaultGravity;
    [SerializeField] private float glideGravity;

    [SerializeField] private float lifeMinusX = 1.0f;

    private bool _isKawarabanHit = false;
    private bool _isWaterHit = false;
    /// <summary>
    /// Set for the update that follows a hit, and cleared at the end of UpdateGameStatePlay. While
    /// it is set, the jump, glide and dash input checks are skipped for that update.
    /// </summary>
    private bool _isKawarabanHitNow = false;
    /// <summary>
    /// Seconds since the last hit. Both recovery timers in InvisibleUpdate share this one counter.
    /// </summary>
    private float hitCount;

    public int jumpCount;

    private float defaultBasePosition;

    public bool isUnderDash = false;

    private int moveCount = 0;

    public NEKO_STATE state = NEKO_STATE.STATE_RUN;

    public bool isClear = false;
    [SerializeField] private bool canLandCheck = true;

    public LayerMask groundLayer;
    /// <summary>
    /// Static, so the main cat and the follower read and change the same life count.
    /// </summary>
    private static int _life = 3;

    private bool isTutorial = false;

    [HideInInspector]
    public SwipeDetector swipeDetector;

    /// <summary>
    /// Latch that lets Land run its reset only once per landing. Leaving the ground, starting a
    /// glide or ending a glide clears it again.
    /// </summary>
    public bool endLandCheck = false;

    public LayerMask waterLayer;

    //リザルト遷移用
    public void SetNekoClearFlag(bool clear)
    {
        isClear = clear;
    }

    //シーンが始まると初めにStart関数が呼ばれる
    private void Start()
    {
        isAlive = true;
        isGrounded = true;
        canJump = true;
        IsKawarabanHit = false;
        IsWaterHit = false;
        // Puts life back to 3 whatever its value was, so a life count left from an earlier run
        // does not carry over.
        life = (life != 3) ? 3 : life;

        // Stores the inspector value first, so that NekoBasePositionUpdate can work out later
        // offsets from it.
        defaultBasePosition = basePosition;
        NekoBasePositionUpdate();
        rigidBody = GetComponent<Rigidbody2D>();
        cacheBoxColider = GetComponent<BoxCollider2D>();
        animaState = GetComponent<NekoAnimaState>();
        cacheTransform = GetComponent<Transform>();
        runGameManager = FindObjectOfType<RunGameManager>();
        cacheTransform = transform;
        nekoEffect = FindObjectOfType<NekoEffect>();
        swipeDetector = FindObjectOfType<SwipeDetector>();

        // The cat needs children named "LineEnd1" and "LineEnd2". Their positions are the far ends
        // of the ground-check line casts.
        lineEnd1 = transform.Find("LineEnd1").gameObject;
        lineEnd2 = transform.Find("LineEnd2").gameObject;

        if (SceneManager.GetActiveScene().name == "TutorialRun")
        {
            isTutorial = true;
            tutorialRunGameManager = FindObjectOfType<TutorialRunGameManager>();
        }
    }

    private void Update()
    {
        // Input is refreshed before the state logic, so the swipe and click flags read this frame
        // are current.
        swipeDetector.InputUpdate();

        if (isTutorial)
            TutorialRunUpdate();
        else
            FreeRunUpdate();

    }
    //ゲームがプレイ状態(ゲームの本編部分)のときのメソッド
    private void UpdateGameStatePlay()
    {
        // STATE_DEAD and STATE_WATER only drift the cat, with no input or ground checks.
        // STATE_GLIDE is handled only by the MAIN cat, and a follower's glide ends when the main
        // cat's EndGlideInit reaches it.
        switch (state)
        {
            case NEKO_STATE.STATE_DEAD:                  // 死亡状態
            case NEKO_STATE.STATE_WATER:                 // 水落下状態
                NekoPositionUpdate();
                break;
            case NEKO_STATE.STATE_GLIDE:                  // グライド状態                
                if (_category == CATEGORY.MAIN)
                {
                    // IsInputJump uses up the click, so a tap while gliding ends the glide but
                    // does not also jump.
                    if (IsInputJump())      // ジャンプされたら
                    {
                        EndGlideInit();     // グライドを終了させる
                    }

                    if (CheckIsGrounded())
                    {
                        EndGlideInit();     // グライドを終了させる
                        IsGlide = false;
                    }
                }
                break;
            case NEKO_STATE.STATE_UNDER_DASH:             // アンダーダッシュ状態
                UpdateNekoProcessSpcialAction();
                break;
            default:
                UpdateNekoProcessNormal();
                break;
        }
        // Fall recovery and the check for running too far left run in every state, including the
        // dead and water ones.
        RecavaryNeko();
        ProcessOverRunNeko();

        // ここでフラグオフ
        if (_isKawarabanHitNow)
        {
            _isKawarabanHitNow = false;
        }
    }

    private void UpdateTutorialGameStatePlay()
    {
        // Play update for the tutorial. It differs from UpdateGameStatePlay in three ways:
        // STATE_DEAD does nothing, glide takes the special-action path, and there is no check for
        // running too far left.
        switch (state)
        {
            case NEKO_STATE.STATE_DEAD:                  // 死亡状態
                break;
            case NEKO_STATE.STATE_WATER:                 // 水落下状態
                NekoPositionUpdate();
                break;
            case NEKO_STATE.STATE_GLIDE:                  // グライド状態
            case NEKO_STATE.STATE_UNDER_DASH:             // アンダーダッシュ状態
                UpdateNekoProcessSpcialAction();
                break;
            default:
                UpdateNekoProcessNormal();
                break;
        }
        RecavaryNeko();

        if (_isKawarabanHitNow)
        {
            _isKawarabanHitNow = false;
        }
    }

    private void UpdateNekoProcessNormal()
    {
        // CheckIsGrounded also stores isGrounded, so the branch below uses this frame's result.
        // Land resets the jump state only on the first grounded frame, because of the endLandCheck
        // latch.
        if (CheckIsGrounded())
        {
            Land();
        }
        else
        {
            endLandCheck = false;
        }

        if (isGrounded)
        {
            UpdateNekoOnGound();
        }
        else
        {
            UpdateNekoInSky();
        }
    }

    private void UpdateNekoOnGound()
    {
        if (_category == CATEGORY.MAIN)
        {
            // Only the MAIN cat reads input. The follower jumps through the DelayJump coroutine
            // that the main cat starts.
            if (!_isKawarabanHitNow && IsInputJump())
            {
                Jump();
            }
            InvisibleUpdate();
            CheckLife();
        }
        NekoPositionUpdate();
    }

    private void UpdateNekoInSky()
    {
        if (_category == CATEGORY.MAIN)
        {
            if (!_isKawarabanHitNow)
            {
                // Jump is checked before glide. Because IsInputJump clears the flick too, a tap in
                // the same frame also stops a glide. The under-dash check below is separate from
                // both.
                if (IsInputJump())
                {
                    AirJump();
                }
                else if (IsInputGlide())
                {
                    OnGlide();
                }

                if (IsInputUnderDash())
                {
                    // フリックしたらアンダーダッシュ
                    OnUnderDash();
                }
            }
            NekoUpdateAll();
            InvisibleUpdate();
            CheckLife();
        }
        InAirUpdate();
        NekoPositionUpdate();
        CheckWaterHit();
    }

    private void UpdateNekoProcessSpcialAction()
    {
        if (CheckIsGrounded())
        {
            Land();
        }
        else
        {
            endLandCheck = false;
        }

        if (_category == CATEGORY.MAIN)
        {
            InvisibleUpdate();
        }

        NekoUpdateAll();
        InAirUpdate();
        NekoPositionUpdate();
        CheckWaterHit();
        CheckLife();
    }

    private void FreeRunUpdate()
    {
        // READY only slides the cat to its base x. PAUSE freezes it. GAMEOVER shows the dead
        // animation. CLEAR moves it right at 10 units per second and keeps it in the landed state.
        switch (runGameManager.state)
        {
            case RunGameManager.STATE.READY:
                NekoPositionUpdate();
                break;
            case RunGameManager.STATE.PLAY:
                //これはプレイ状態
                UpdateGameStatePlay();
                break;
            case RunGameManager.STATE.PAUSE:
                break;
            case RunGameManager.STATE.GAMEOVER:
                NekoAnimeFlagAllOff();
                animaState.SetBool("IsDead", true);
                break;
            case RunGameManager.STATE.CLEAR:
                transform.Translate(10.0f * Time.deltaTime, 0.0f, 0.0f);
                Land();
                break;
        }
    }

    private void TutorialRunUpdate()
    {
        // The tutorial treats INPUT_WAIT like PLAY. READY recomputes the base x every frame before
        // moving toward it.
        switch (tutorialRunGameManager.runState)
        {
            case TutorialRunGameManager.STATE.READY:
                NekoBasePositionUpdate();
                NekoPositionUpdate();
                break;
            case TutorialRunGameManager.STATE.PLAY:
            case TutorialRunGameManager.STATE.INPUT_WAIT:
                //これはプレイ状態
                UpdateGameStatePlay();
                break;
            case TutorialRunGameManager.STATE.CLEAR:
                transform.Translate(10.0f * Time.deltaTime, 0.0f, 0.0f);
                break;
        }
    }
    //ねこのエフェクトを再割り当てする
    public void NekoEffectReset()
    {
        nekoEffect = FindObjectOfType<NekoEffect>();
    }

    //猫のステータスを引数の状態にセットする
    private void SetNekoState(NEKO_STATE set_state)
    {
        state = set_state;
    }

    //ニャンコのアニメフラグを全てLow状態に設定
    private void NekoAnimeFlagAllOff()
    {
        animaState.SetBool("IsUnderDash", false);
        animaState.SetBool("IsJump", false);
        animaState.SetBool("IsFall", false);
        animaState.SetBool("IsGlide", false);
        animaState.SetBool("IsAirJamp", false);
        animaState.SetBool("IsJumpTop", false);
        animaState.SetBool("IsDead", false);
    }

    /// <summary>
    /// The sprite child "TamanojouSprite" gets its run animator from the equipment data. Skill
    /// bonuses are added to the current values, so every call adds them again. With the inspector
    /// defaults, the extend-jump skill raises 550 to 650.
    /// </summary>
    public void SetNekoParameter(EquipmentData dat)
    {
        Transform spriteTransform = transform.Find("TamanojouSprite");
        Animator anim = spriteTransform.GetComponentInChildren<Animator>();
        anim.runtimeAnimatorController = dat.GetAnimatorRun();
        NekoParameter nekoParameter = EquipmentManager.instance.NekoParam;
        //スキル【3段ジャンプ】が有効なら
        if (nekoParameter.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_TRIPLE_JUMP))
        {
            jumpCountMax += 1;
        }

        //スキル【ジャンプ力UP】が有効なら
        if (nekoParameter.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_EXTEND_JUMP_POWER))
        {
            jumpVelocity += ItemJumpVelocityPlus;
        }

        // The follower is found by object name, and it is given the same jump force and jump limit
        // so that its copied jumps match.
        GameObject subNeko = GameObject.Find("TamanojouVer4Sub");

        if (subNeko != null)
        {
            sub = subNeko.GetComponent<Neko>();
            sub.jumpVelocity = jumpVelocity;
            sub.jumpCountMax = jumpCountMax;
        }
    }

    public void SetNekoAnimatorSub(EquipmentData dat)
    {
        Debug.Log("确认辅助");
        var controller = dat.GetAnimatorRunSub();
        // if !=null設定
        if (controller == null)
        {
            Debug.Log("没有辅助，删除了");
            gameObject.SetActive(false);
            return;
        };

        Transform spriteTransform = transform.Find("TamanojouSprite");
        Animator anim = spriteTransform.GetComponentInChildren<Animator>();
        anim.runtimeAnimatorController = controller;
    }
    //ねこ個体の更新処理(全状態共通)
    private void NekoUpdateAll()
    {
        UnderDashUpdate();
    }

    //タッチした瞬間を判定 今回はあんまり使わないかも
    private bool InputJump()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                return true;
            }
        }
        return false;
    }

    //スワイプ判定　ジャンプ入力
    private bool IsInputJump()
    {
        // Clears both the click and the flick once they are read, so one gesture cannot also start
        // a glide or under-dash later in the same frame.
        if (swipeDetector.IsClick())
        {
            swipeDetector.FlickOff();
            swipeDetector.ClickOff();
            return true;
        }
        return false;
    }

    //スワイプ判定　アンダーダッシュ入力
    private bool IsInputUnderDash()
    {
        // A downward flick means under-dash. Only the flick flag is cleared, so a click in the
        // same frame can still be read elsewhere.
        if (swipeDetector.IsFlick() && swipeDetector.direction == SwipeDirection.SWIPE_DIR.DIRECT_DOWN)
        {
            swipeDetector.FlickOff();
            return true;
        }
        return false;
    }

    //スワイプ判定　グライド入力
    private bool IsInputGlide()
    {
        if (swipeDetector.IsFlick() && swipeDetector.direction == SwipeDirection.SWIPE_DIR.DIRECT_UP)
        {
            swipeDetector.FlickOff();
            return true;
        }
        return false;
    }

    //地面にいるときのジャンプ
    private void Jump()
    {
        // For example, with jumpCountMax 2, a ground jump makes jumpCount 1 and one air jump makes
        // it 2. After that the cat cannot jump again until Land resets the count to 0.
        if (jumpCount < jumpCountMax)
        {
            Debug.Log("跳跃");
            NekoParameter nekoParameter = EquipmentManager.instance.NekoParam;
            if (nekoParameter.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_SCORE_UP_BY_JUMP) && _category == CATEGORY.MAIN)
            {
                ScoreManager.instance.AddJumpBonus(transform.position);
            }

            // Zeroing the velocity first means every jump gets the same lift, however fast the cat
            // was falling.
            rigidBody.velocity = Vector3.zero;
            rigidBody.AddForce(Vector2.up * jumpVelocity);
            animaState.SetBool("IsJump", true);
            jumpCount++;
            Debug.Log("跳跃计数" + jumpCount);
            canJump = false;
            IsJump = true;
            SetNekoState(NEKO_STATE.STATE_JAMP_UP);
            AudioManager.instance.PlaySE("05_jump", false);
            nekoEffect.SetEffectUse(nekoEffect.RunDustEffect, false);
            nekoEffect.MakeEffectInstace(nekoEffect.LandJumpEffect, nekoEffect.GetLandJumpPosition(transform.position));
            // The follower repeats the jump after delayCount seconds, unless it is already in the
            // water.
            if (sub != null)
                if (sub.state != NEKO_STATE.STATE_WATER)
                    sub.StartCoroutine("DelayJump");
        }
        else
        {
            Debug.Log("无法跳跃");
        }
    }

    //空中にいるときのジャンプ
    private void AirJump()
    {
        if (jumpCount < jumpCountMax)
        {
            Debug.Log("空中跳跃");
            NekoParameter nekoParameter = EquipmentManager.instance.NekoParam;
            if (nekoParameter.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_SCORE_UP_BY_JUMP) && _category == CATEGORY.MAIN)
            {
                ScoreManager.instance.AddJumpBonus(transform.position);
            }

            // Same as Jump but with the smaller airJumpVelocity, 350 by default. It moves to
            // STATE_AIR_JAMP, which the InAirUpdate phase checks never change, so that state lasts
            // until landing or another action.
            rigidBody.velocity = Vector3.zero;
            rigidBody.AddForce(Vector2.up * airJumpVelocity);
            animaState.SetBool("IsJump", true);
            animaState.SetBool("IsFall", false);
            animaState.SetBool("IsAirJamp", true);
            jumpCount++;
            Debug.Log("跳跃计数" + jumpCount);
            IsJump = true;
            SetNekoState(NEKO_STATE.STATE_AIR_JAMP);
            AudioManager.instance.PlaySE("05_jump", false);
            nekoEffect.MakeEffectInstace(nekoEffect.AirJumpEffect, nekoEffect.GetLandJumpPosition(transform.position));
            if (sub != null)
                if (sub.state != NEKO_STATE.STATE_WATER)
                    sub.StartCoroutine("DelayAirJump");
        }
    }

    private void JumpMove(float vel)
    {
        rigidBody.velocity = Vector3.zero;
        rigidBody.AddForce(Vector2.up * vel);
    }

    /// <summary>
    /// Sets the animator flags that match the jump state given. Only JAMP_UP and AIR_JAMP change
    /// anything beyond IsJump.
    /// </summary>
    private void SetJumpFlagAll(NEKO_STATE state)
    {
        IsJump = true;
        animaState.SetBool("IsJump", true);

        switch (state)
        {
            case NEKO_STATE.STATE_JAMP_UP:
                break;

            case NEKO_STATE.STATE_AIR_JAMP:
                animaState.SetBool("IsFall", false);
                animaState.SetBool("IsAirJamp", true);
                break;
        }
    }
    private void SubAnimatorUpdate(string function)
    {
        if (sub != null)
            if (sub.state != NEKO_STATE.STATE_WATER)
                sub.StartCoroutine(function);
    }

    /// <summary>
    /// Called from outside this class when the cat touches a jump gimmick. Land resets jumpCount to
    /// 0 only if the latch is open, and the count then goes up by one. So on the ground, a gimmick
    /// jump leaves one normal air jump available.
    /// </summary>
    public void HitJumpGimmick(float vel)
    {
        Debug.Log("在跳台可以跳跃");
        Land();    // ジャンプから地面状態に遷移
        SetNekoGravity();
        JumpMove(vel); // ジャンプ処理
        jumpCount++;
        Debug.Log("跳跃计数" + jumpCount);
        SetNekoState(NEKO_STATE.STATE_JAMP_UP); // ジャンプアップ状態に設定
        SetJumpFlagAll(state);   // アニメーションフラグの更新
        if (sub != null)
            if (sub.state != NEKO_STATE.STATE_WATER)
                sub.StartCoroutine("DelayJumpGimmick", vel);
    }

    public void InAirUpdate()
    {
        // The three phase checks run in order on the same velocity. For example, with state
        // JAMP_UP and velY -3, InJumpTop moves the cat to JAMP_TOP and InJumpFall then moves it to
        // JAMP_DOWN, all in one call.
        float velY = rigidBody.velocity.y;

        InJampUp(velY);
        InJumpTop(velY);
        InJumpFall(velY);
        nekoEffect.SetEffectUse(nekoEffect.RunDustEffect, false);
    }

    //ジャンプ(上昇中)
    public void InJampUp(float velY)
    {
        // Above 2 units per second upward, a JAMP_UP cat keeps its jump animation and IsJump set.
        if (velY > 2.0f)
        {
            if (state == NEKO_STATE.STATE_JAMP_UP)
            {
                animaState.SetBool("IsJump", true);
                IsJump = true;
            }
        }
    }

    //ジャンプトップ(地上から離れたら、下降中ではない、かつ上昇中でもない | 0に限りなく近い)
    public void InJumpTop(float velY)
    {
        // Once upward speed drops below 2, JAMP_UP becomes JAMP_TOP. A value of exactly 2.0
        // matches neither this check nor the rising one.
        if (velY < 2.0f)
        {
            if (state == NEKO_STATE.STATE_JAMP_UP)
            {
                animaState.SetBool("IsJumpTop", true);
                SetNekoState(NEKO_STATE.STATE_JAMP_TOP);
            }
        }
    }

    //ジャンプ(下降中)
    public void InJumpFall(float velY)
    {
        // At or below -2, a JAMP_TOP cat changes its animation to falling and moves to
        // STATE_JAMP_DOWN.
        if (velY <= -2.0f)
        {
            if (state == NEKO_STATE.STATE_JAMP_TOP)
            {
                animaState.SetBool("IsJumpTop", false);
                animaState.SetBool("IsJump", false);
                animaState.SetBool("IsFall", true);
                if (state != NEKO_STATE.STATE_AIR_JAMP && state != NEKO_STATE.STATE_RUN && state != NEKO_STATE.STATE_GLIDE)
                {
                    SetNekoState(NEKO_STATE.STATE_JAMP_DOWN);
                }
            }
        }
    }

    //グライド突入処理
    public void OnGlide()
    {
        //ネコ個体がグライドをもっていたら
        if (EquipmentManager.instance.NekoParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_GLIDE) || EquipmentManager.instance.NekoParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_SUPER_GLIDE))
        {
            // Gliding needs the glide or super-glide skill, and the cat must be in the air with
            // IsJump set and not already gliding. Vertical and horizontal speed are zeroed on
            // entry.
            if (IsJump && !IsGlide)
            {
                endLandCheck = false;
                IsGlide = true;
                animaState.SetBool("IsGlide", IsGlide);
                SetNekoState(NEKO_STATE.STATE_GLIDE);
                canJump = false;
                rigidBody.velocity = Vector2.zero;

                //スーパーグライドを持っていたら
                if (_category == CATEGORY.MAIN && EquipmentManager.instance.NekoParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_SUPER_GLIDE))
                {
                    StartCoroutine("SuperGlideTimer");
                }
                //スーパーグライドを持っていなかったら
                else if (_category == CATEGORY.MAIN && EquipmentManager.instance.NekoParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_GLIDE))
                {
                    StartCoroutine("GlideTimer");
                }

                // The state is already STATE_GLIDE here, so SetNekoGravity applies glideGravity.
                SetNekoGravity();
            }
        }
        // The follower's delayed glide is started whether or not this cat entered the glide.
        // DelayGlide then runs OnGlide on the follower, with its own conditions.
        if (sub != null)
            if (sub.state != NEKO_STATE.STATE_WATER)
                sub.StartCoroutine(sub.DelayGlide());

    }

    //ねこのグライド時間をコルーチンで管理
    public IEnumerator GlideTimer()
    {
        //指定秒数完了まで待つ
        yield return new WaitForSeconds(glideEndTime);
        //グライド終了
        EndGlideInit();
    }

    //スーパーグライドの場合
    public IEnumerator SuperGlideTimer()
    {
        //指定秒数完了まで待つ
        yield return new WaitForSeconds(superGlideEndTime);
        //グライド終了
        EndGlideInit();
    }
    public void EndGlideInit()
    {
        // Ending a glide sets jumpCount to the maximum, so the cat cannot jump again until it
        // lands. Gravity goes back to default because the state is set to RUN first.
        NekoAnimeFlagAllOff();
        endLandCheck = false;
        jumpCount = jumpCountMax;
        isUnderDash = false;
        SetNekoState(NEKO_STATE.STATE_RUN);
        SetNekoGravity();
        //スーパーグライドを持っていたら
        if (_category == CATEGORY.MAIN && EquipmentManager.instance.NekoParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_SUPER_GLIDE))
        {
            //タイマーストップ
            StopCoroutine("SuperGlideTimer");
        }
        //スーパーグライドを持っていなかったら
        else if (_category == CATEGORY.MAIN && EquipmentManager.instance.NekoParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_GLIDE))
        {
            //タイマーストップ
            StopCoroutine("GlideTimer");
        }
        // The follower ends its glide at once, with no delay.
        if (sub != null)
            if (sub.state != NEKO_STATE.STATE_WATER)
                sub.EndGlideInit();
    }


    //アンダーダッシュ突入処理
    public void OnUnderDash()
    {
        if (EquipmentManager.instance.NekoParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_UNDER_DASH))
        {
            // Under-dash needs the skill and an airborne jump state. It sets isUnderDash, which
            // UnderDashUpdate uses each frame to move the cat downward.
            if (IsJump || state == NEKO_STATE.STATE_AIR_JAMP)
            {
                animaState.SetBool("IsUnderDash", true);
                SetNekoState(NEKO_STATE.STATE_UNDER_DASH);
                canJump = false;
                isUnderDash = true;
                nekoEffect.SetEffectUse(nekoEffect.UnderDashEffect, true);
            }
        }
        if (sub != null)
            if (sub.state != NEKO_STATE.STATE_WATER)
                sub.StartCoroutine("DelayUnderDash");
    }

    //アンダーダッシュ個体更新
    private void UnderDashUpdate()
    {
        if (isUnderDash)
        {
            // Moves the cat down by underDashSpeed units per second. The default 10 is about 0.17
            // units per frame at 60 fps. This is a transform move, not a change to the rigidbody.
            cacheTransform.Translate(0.0f, -1.0f * underDashSpeed * Time.deltaTime, 0.0f);
        }
    }

    //地面にいるときの処理
    public void Land()
    {
        // The latch means the reset below runs once per landing, not on every grounded frame.
        if (!endLandCheck)
        {
            endLandCheck = true;

            NekoAnimeFlagAllOff();
            jumpCount = 0;
            canJump = true;
            IsJump = false;
            IsGlide = false;
            isUnderDash = false;
            SetNekoState(NEKO_STATE.STATE_RUN);
            nekoEffect.SetEffectUse(nekoEffect.RunDustEffect, true);
            nekoEffect.SetEffectUse(nekoEffect.UnderDashEffect, false);
        }
    }

    //死亡モーションに入る
    private void Dead()
    {
        NekoAnimeFlagAllOff();
        cacheTransform.Translate(Vector3.zero);
        animaState.SetBool("IsDead", true);
        // Sets STATE_WATER rather than STATE_DEAD. From then on the play update only drifts the
        // cat left with the stage speed.
        SetNekoState(NEKO_STATE.STATE_WATER);
        nekoEffect.SetEffectUse(nekoEffect.RunDustEffect, false);
        nekoEffect.SetEffectUse(nekoEffect.PinchEffect, false);
    }

    //引数の値をアニメーションスピードにセットする
    public void SetAnimaSpeed(float speed)
    {
        animaState.SetAnimaSpeed(speed);
    }

    //猫と水場のレイを飛ばしてチェック
    private void CheckWaterHit()
    {
        //上下にレイを飛ばして当たり判定を取る
        if (Physics2D.Linecast(transform.position - transform.up * 1.0f, transform.position - transform.up * 1.3f, waterLayer))
        {
            // In the tutorial, any water contact kills the cat, whatever its lives or skills.
            if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
            {
                Dead();
                if (_category != CATEGORY.SUB)
                {
                    isAlive = false;
                    AudioManager.instance.PlaySE(SoundChangeManager.Instance.GetSeString(SoundChangeManager.SE_KIND.RUN_WATER_HIT), false);
                }
            }
            else
            {
                // Hits are ignored while the MAIN cat is still recovering from a water hit. This
                // uses the RunGameManager's cat, even when a follower is doing the check.
                if (!RunGameManager.instance.neko.IsWaterHit)
                {
                    // The water-skip skill only saves the cat if a life would remain. With life 2
                    // the main cat drops to 1 and survives. With life 1 it dies. A follower that
                    // meets this condition takes no action.
                    if (Neko.life > 1 && EquipmentManager.instance.NekoParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_MIZUKIRI))
                    {
                        if (_category != CATEGORY.SUB)
                        {
                            WaterHit();
                        }
                    }
                    else
                    {
                        Dead();
                        if (_category != CATEGORY.SUB)
                        {
                            isAlive = false;
                            AudioManager.instance.PlaySE(SoundChangeManager.Instance.GetSeString(SoundChangeManager.SE_KIND.RUN_WATER_HIT), false);
                        }
                    }
                }
            }
        }
    }

    //カメラから見えなくなったらActivate設定falseにする
    private void OnBecameInvisible()
    {
        // Only the MAIN cat deactivates when it leaves every camera's view. The follower stays
        // active.
        if (_category != CATEGORY.SUB)
        {
            gameObject.SetActive(false);
        }
    }

    //地面と猫のレイを飛ばしてチェック
    private bool CheckIsGrounded()
    {
        //疑似体感で使う感じ
        Vector3 lineStart1 = transform.position + new Vector3(-0.8f, -1.0f, 0.0f);
        Vector3 lineStart2 = transform.position + new Vector3(0.6f, -1.0f, 0.0f);

        if (Physics2D.Linecast(lineStart1, lineEnd1.transform.position, groundLayer))
        {
            isGrounded = true;
        }
        else if (Physics2D.Linecast(lineStart2, lineEnd2.transform.position, groundLayer))
        {
            isGrounded = true;
        }
        else
        {
            isGrounded = false;
        }
        return isGrounded;
    }

    //ラスト落ちるときのリセット
    public void SetNekoLastdash()
    {
        NekoAnimeFlagAllOff();
        jumpCount = 0;
        canJump = true;
        IsJump = false;
        IsGlide = false;
        SetNekoState(NEKO_STATE.STATE_RUN);
    }
    //猫が走るときの基準ポジション
    public void NekoBasePositionUpdate()
    {
        // The base x shifts left by lifeMinusX for each life lost. With the defaults (-3 and 1),
        // the values are -3, -4 and -5 for 3, 2 and 1 lives. At life 0 the base x is left
        // unchanged.
        if (life == 3)
        {
            basePosition = defaultBasePosition;
        }

        if (life == 2)
        {
            basePosition = defaultBasePosition - lifeMinusX;
        }

        if (life == 1)
        {
            basePosition = defaultBasePosition - lifeMinusX * 2.0f;
        }
        if (sub != null)
            if (sub.state != NEKO_STATE.STATE_WATER)
                sub.NekoBasePositionUpdate();
    }

    //猫の移動の更新
    private void NekoPositionUpdate()
    {
        if (state != NEKO_STATE.STATE_WATER)
        {
            // Moves toward basePosition at returnSpeed units per second. Both checks read the
            // position again, so a step that passes basePosition is undone by the second check in
            // the same call.
            if (cacheTransform.position.x != basePosition)
            {
                if (cacheTransform.position.x < basePosition)
                {
                    cacheTransform.Translate(1.0f * returnSpeed * Time.deltaTime, 0.0f, 0.0f);
                }

                if (cacheTransform.position.x > basePosition)
                {
                    cacheTransform.Translate(-1.0f * returnSpeed * Time.deltaTime, 0.0f, 0.0f);
                }
            }
        }
        else
        {
            // In the water, the cat is carried left by one tenth of the stage's current speed per
            // frame. This step is not scaled by deltaTime.
            float moveVelocity = StageManager.instance.nowSpeed;
            cacheTransform.position += Vector3.left * (moveVelocity * 0.1f);
        }
    }

    //猫の残機チェック
    private void CheckLife()
    {
        // Reaching zero lives uses the same death path as drowning. Only the MAIN cat is marked as
        // not alive.
        if (life == 0)
        {
            Dead();
            if (_category != CATEGORY.SUB)
            {
                isAlive = false;
            }
        }
    }

    //猫の動き制御
    public void SetNekoUpdate(bool canMove)
    {
        // Disabling makes the rigidbody kinematic and turns off the first Animator under the
        // sprite. Enabling turns on the Animator of each direct child of the sprite, so every
        // child is expected to have one.
        if (!canMove)
        {
            rigidBody.isKinematic = true;
            Transform spriteTransform = transform.Find("TamanojouSprite");
            Animator anim = spriteTransform.GetComponentInChildren<Animator>();
            anim.enabled = false;
            nekoEffect.RunDustEffect.SetActive(false);

        }
        if (canMove)
        {
            rigidBody.isKinematic = false;
            Transform spriteTransform = transform.Find("TamanojouSprite");
            for (int i = 0; i < spriteTransform.childCount; i++)
            {
                Animator anim = spriteTransform.GetChild(i).GetComponent<Animator>();
                anim.enabled = true;
            }
            nekoEffect.RunDustEffect.SetActive(true);
        }
        if (sub != null)
            sub.SetNekoUpdate(canMove);
    }

    //カワラバン被弾後のノックバック
    public void NockBack()
    {
        rigidBody.velocity = Vector3.zero;
        rigidBody.AddForce(Vector2.up * airJumpVelocity);
    }

    //水場被弾後のノックバック
    public void WaterNockBack()
    {
        // Sets a rightward speed of 2.5 and then pushes the cat upward, so after landing in water
        // it bounces forward and up.
        rigidBody.velocity = (Vector3.right * 2.5f);
        rigidBody.AddForce(Vector2.up * airJumpVelocity);
    }

    //カワラバンに被弾
    public void ObstacleHit()
    {
        //発生値が0じゃなければ
        int guardCount = (int)EquipmentManager.instance.NekoParam.GetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_PERFECT_GUARD);
        if (guardCount > 0)
        {
            //発生値を更新
            EquipmentManager.instance.NekoParam.SetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_PERFECT_GUARD, guardCount - 1);
            AudioManager.instance.PlaySE("09_guard", false);
            // The guard effect is switched off and then on again, so that it restarts even if it
            // is still playing.
            nekoEffect.SetEffectUse(nekoEffect.GuardEffect, false);
            nekoEffect.SetEffectUse(nekoEffect.GuardEffect, true);

        }
        else
        {
            if (SometimesGuardCheck())
            {
                AudioManager.instance.PlaySE("09_guard", false);
                nekoEffect.SetEffectUse(nekoEffect.GuardEffect, false);
                nekoEffect.SetEffectUse(nekoEffect.GuardEffect, true);
            }
            else
            {
                IsKawarabanHit = true;
                _isKawarabanHitNow = true;
                // Taking the hit shifts the base x left at once. When one life is left, the pinch
                // effect is shown.
                life--;
                NockBack();
                NekoBasePositionUpdate();
                if (life == 1)
                {
                    nekoEffect.SetEffectUse(nekoEffect.PinchEffect, true);
                }
                hitEffect.SetActive(true);
                SetNekoState(NEKO_STATE.STATE_RUN);
                // The state is set to RUN first, so this resets gravity to the default and any
                // glide slowdown ends.
                SetNekoGravity();
                NekoAnimeFlagAllOff();
                AudioManager.instance.PlaySE("08_kawaraban_hit", false);
            }
        }
    }

    //水場に被弾
    public void WaterHit()
    {
        // Same damage steps as an obstacle hit, but it sets IsWaterHit, which gives the shorter
        // recovery time. Only the MAIN cat plays the water sound.
        IsWaterHit = true;
        _isKawarabanHitNow = true;
        life--;
        WaterNockBack();
        NekoBasePositionUpdate();
        if (life == 1)
        {
            nekoEffect.SetEffectUse(nekoEffect.PinchEffect, true);
        }
        hitEffect.SetActive(true);
        SetNekoState(NEKO_STATE.STATE_RUN);
        SetNekoGravity();
        NekoAnimeFlagAllOff();
        if (_category != CATEGORY.SUB)
        {
            AudioManager.instance.PlaySE(SoundChangeManager.Instance.GetSeString(SoundChangeManager.SE_KIND.RUN_WATER_HIT), false);
        }
    }

    //こいつが絡む処理の時のためにGlideを入れている
    //nekoのrigidBody.gravityScaleを状態に応じて変更する
    private void SetNekoGravity()
    {
        // Glide gravity applies only while the state is STATE_GLIDE. Callers set the state before
        // they call this.
        if (state == NEKO_STATE.STATE_GLIDE)
        {
            rigidBody.gravityScale = glideGravity;
        }
        else
        {
            rigidBody.gravityScale = defaultGravity;
        }
    }

    //猫被弾時の確率でのガード
    private bool SometimesGuardCheck()
    {
        bool result = false;
        float guardPercent = EquipmentManager.instance.NekoParam.GetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_PROBABILITY_GUARD);
        if (guardPercent != 0)
        {
            // Random.Range with integer bounds excludes the upper bound, so the roll is 0 to 100.
            // With a guard value of 30, rolls 0 to 29 block the hit, which is 30 of the 101
            // possible values.
            int roll = Random.Range(0, 101);
            if (roll < guardPercent)
            {
                result = true;
            }
        }

        return result;
    }
    //被弾時の挙動
    private void InvisibleUpdate()
    {
        // For the first quarter of recovery, the cat is pushed left at 3 units per second. For an
        // obstacle hit that is the first 0.5 of the 2 seconds.
        if (IsKawarabanHit)
        {
            if (hitCount <= (invincibleTime / 4.0f))
            {
                transform.Translate(-3.0f * Time.deltaTime, 0.0f, 0.0f);
            }
            // When obstacle recovery ends, it clears the water flag too, because both share
            // hitCount.
            if (invincibleTime <= hitCount)
            {
                hitCount = 0;
                IsKawarabanHit = false;
                IsWaterHit = false;
                hitEffect.SetActive(false);
            }
            else
            {
                hitCount += Time.deltaTime;
            }
        }
        else if (IsWaterHit)
        {
            if (hitCount <= (invincibleTimeWAter / 4.0f))
            {
                transform.Translate(-3.0f * Time.deltaTime, 0.0f, 0.0f);
            }
            if (invincibleTimeWAter <= hitCount)
            {
                hitCount = 0;
                IsWaterHit = false;
                hitEffect.SetActive(false);
            }
            else
            {
                hitCount += Time.deltaTime;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Contact with an object tagged "FloatStage" clears canLandCheck, and leaving it sets the
        // flag again.
        if (coll.tag == "FloatStage")
        {
            Debug.Log("接触了漂浮地板");
            canLandCheck = false;
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "FloatStage")
        {
            Debug.Log("离开了漂浮地板");
            canLandCheck = true;
        }
    }

    //崖に落ちた場合はどっかのステージに帰る
    private void RecavaryNeko()
    {
        // Below y = -5, the cat is put at (-10, 0) and reset by Land, unless the landing latch is
        // already set.
        if (transform.position.y < -5.0f)
        {
            Land();
            transform.position = new Vector3(-10.0f, 0.0f, 0.0f);
        }
    }

    //スピードが速いステージなどで先に右に言った場合、画面外に行ったらアクティヴをオフにする
    private void ProcessOverRunNeko()
    {
        // 左側に行き過ぎた場合
        if (transform.position.x < -7.0f)
        {
            if (_category != CATEGORY.SUB)
            {
                //falseにしてitemのグライドが壊れたのでfalseにせず待機
                isAlive = false;
            }
        }
    }

    /// <summary>
    /// Follower replays. Each waits delayCount seconds and then runs the same action on this cat,
    /// unless it has fallen into the water in the meantime.
    /// </summary>
    private IEnumerator DelayJump()
    {
        yield return new WaitForSeconds(delayCount);
        if (state != NEKO_STATE.STATE_WATER)
            Jump();
    }
    private IEnumerator DelayAirJump()
    {
        yield return new WaitForSeconds(delayCount);
        if (state != NEKO_STATE.STATE_WATER)
            AirJump();
    }
    private IEnumerator DelayJumpGimmick(float vel)
    {
        yield return new WaitForSeconds(delayCount);
        if (state != NEKO_STATE.STATE_WATER)
            HitJumpGimmick(vel);
    }
    private IEnumerator DelayGlide()
    {
        yield return new WaitForSeconds(delayCount);
        if (state != NEKO_STATE.STATE_WATER)
            OnGlide();
    }
    private IEnumerator DelayUnderDash()
    {
        yield return new WaitForSeconds(delayCount);
        if (state != NEKO_STATE.STATE_WATER)
            OnUnderDash();
    }

    #region プロパティ


    public CATEGORY category
    {
        get { return _category; }
    }

    public float delayCount
    {
        get { return _delayCount; }
    }

    public float jumpVelocity
    {
        get { return _jumpVelocity; }
        set { _jumpVelocity = value; }
    }

    public float airJumpVelocity
    {
        get { return _airJumpVelocity; }
        set { _airJumpVelocity = value; }
    }

    public float ItemJumpVelocityPlus
    {
        get { return _itemJumpVelocityPlus; }
        set { _itemJumpVelocityPlus = value; }
    }

    public bool IsKawarabanHit
    {
        get { return _isKawarabanHit; }
        set { _isKawarabanHit = value; }
    }
    public bool IsWaterHit
    {
        get { return _isWaterHit; }
        set { _isWaterHit = value; }
    }

    /// <summary>
    /// Shared by every Neko. A hit on either cat changes the one count that both cats read.
    /// </summary>
    public static int life
    {
        get { return _life; }
        set { _life = value; }
    }

    #endregion

    public enum CATEGORY
    {
        MAIN,
        SUB
    }

    public enum NEKO_STATE
    {
        STATE_RUN = 0,          //走行中状態
        STATE_JAMP_UP,
        STATE_JAMP_TOP,
        STATE_JAMP_DOWN,
        STATE_AIR_JAMP,
        STATE_GLIDE,            //グライド状態
        STATE_UNDER_DASH,       //アンダーダッシュ状態
        /// <summary>
        /// Dead() sets STATE_WATER rather than this value. In both play updates, STATE_DEAD only
        /// takes the branches listed for it.
        /// </summary>
        STATE_DEAD,             //死亡状態
        STATE_WATER,            //水落下状態
        STATE_DAMAGE            //ダメージ状態(走行中未使用)
    }
}
