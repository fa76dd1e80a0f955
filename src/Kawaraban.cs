/*
 * Obstacle that can get an upward push at spawn, has its scroll speed rescaled by two equipped
 * skills, and then handles contact with the player. Start reads the serialized moveState and the
 * skills once, and the trigger handler checks game state, the manager's hit flag and the cat's
 * category before hitting the cat and removing the item.
 */
using UnityEngine;

public class Kawaraban : Obstacle
{
    public enum KAWARABAN_STATE
    {
        FLOWING,
        PARABOLA,
    }

    [SerializeField]
    private KAWARABAN_STATE moveState;

    /// <summary>
    /// Filled in Awake, which runs before Start calls SetParabola, so the force is applied to this
    /// object's own body.
    /// </summary>
    public Rigidbody2D rigidBody;
    [SerializeField]
    private float jumpVelocity = 400;

    [SerializeField]
    private float DecreaseAmount = 100;

    [SerializeField]
    private float SkillStageSpeedUp = 1.3f;

    private void Awake()
    {
        rigidBody = GetComponent<Rigidbody2D>();
    }

    // Use this for initialization
    void Start()
    {
        // Only PARABOLA items get a force here; FLOWING items get none.
        if (moveState == KAWARABAN_STATE.PARABOLA)
        {
            SetParabola();
        }

        // スキルを持っているなら
        if (EquipmentManager
            .instance
            .NekoParam
            .IsValidSkill(
                NSkillAndParameter.SKILL_LIST.SKILL_KAWARA_MOVE_DOWN))
        {
            // Runs before the speed-up skill, so with both skills the scalings compound: addSpeed
            // 5 with DecreaseAmount 80 becomes 4, then 4 × 1.3 = 5.2.
            MovingSpeed();
        }

        // スキルを持っているなら
        if (EquipmentManager
            .instance
            .NekoParam
            .IsValidSkill(
                NSkillAndParameter.SKILL_LIST.SKILL_NEKO_SPEED_UP))
        {
            SkillMovingSpeed();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    // 瓦版の挙動制御
    private void SetParabola()
    {
        // 放物線的な移動
        rigidBody.AddForce(Vector2.up * jumpVelocity);
    }

    private void MovingSpeed()
    {
        StageObject stageObject = GetComponent<StageObject>();
        // DecreaseAmount acts as a percentage of the current addSpeed, so the default 100 leaves
        // it unchanged and 80 turns 10 into 8.
        stageObject.addSpeed = (stageObject.addSpeed / 100) * DecreaseAmount;
    }

    private void SkillMovingSpeed()
    {
        StageObject stageObject = GetComponent<StageObject>();
        stageObject.addSpeed = stageObject.addSpeed * SkillStageSpeedUp;
    }

    // 각 맵오브젝트에 부딫혔을 때의 구현
    protected override void OnTriggerEnter2D(Collider2D coll)
    {
        // 튜토리얼 진행상황이라면
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            // 튜토리얼 진행상황인가
            if (coll.tag == "Player")
            {
                // The flag is read from the tutorial manager's cat, not the collider's, and a true
                // value lets the item pass through with no effect.
                if (TutorialRunGameManager.instance.neko.IsKawarabanHit == false)
                {
                    Debug.Log("被瓦版击中了");

                    Neko neko = coll.GetComponent<Neko>();

                    if (neko.category != Neko.CATEGORY.SUB)
                    {
                        neko.ObstacleHit();
                        // In the tutorial this removes the parent object, while the main-run
                        // branch below removes only this object.
                        Destroy(transform.parent.gameObject);
                    }
                }
            }
        }


        // This is a separate check rather than an else, but it compares against other states, so
        // at most one branch runs per contact.
        if (
                GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END ||
                GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.FREERUN_END
                )
        {
            // 튜토리얼 또는 본게임 상황인가
            if (coll.tag == "Player")
            {
                if (RunGameManager.instance.neko.IsKawarabanHit == false)
                {
                    Debug.Log("被瓦版击中了");

                    Neko neko = coll.GetComponent<Neko>();

                    if (neko.category != Neko.CATEGORY.SUB)
                    {
                        neko.ObstacleHit();
                        Destroy(gameObject);
                    }
                }

            }
        }

    }
}
