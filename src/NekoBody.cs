/*
 * Keeps the cat's two box colliders shaped for jumping or running, and sizes a separate
 * fish-pickup collider. Start finds the colliders and the cat, then scales the pickup box from
 * equipment parameters and a skill and stores the result as the default. Update swaps the collider
 * rectangles by cat state every frame. MagnetSearchCollider briefly overrides the pickup size
 * until a coroutine restores the stored default.
 */
using UnityEngine;
using System.Collections;

public class NekoBody : MonoBehaviour
{

    // 猫のゲームオブジェクトを格納する
    public Neko neko;

	public BoxCollider2D[] boxCollider;

	// 猫の当たり判定
	public enum ColliderKind
	{
		// 胴体
		COLLIDER_BODY,
		// 限定
		COLLIDER_THROUGH,
	};

	[SerializeField, Space(15.0f)]
	public float fishSurchColliderItemWidth;

	[SerializeField]
	public float fishSurchColliderItemHeight;

	[SerializeField]
	private float glideTime = 2.0f;

    // 通常の当たり判定の座標
    [SerializeField]
    private Vector3 changeRectOffsetRand = new Vector3(-0.1f, -0.58f);

    // 通常の当たり判定の広さ
    [SerializeField]
    private Vector3 changeRectSizeRand = new Vector3(1.4f, 1.0f);

    // ジャンプ中の当たり判定の座
    [SerializeField]
    private Vector3 changeRectOffsetJump = new Vector3(-0.1f, -0.25f);

    // ジャンプ中の当たり判定の広さ
    [SerializeField]
    private Vector3 changeRectSizeJump = new Vector3(1.1f, 1.45f);

    // 限定的な当たり判定の座標
    [SerializeField]
    private Vector3 throughRectOffsetRand = new Vector3(-0.1f, -0.3f);

    // 限定的な当たり判定の広さ
    [SerializeField]
    private Vector3 throughRectSizeRand = new Vector3(1.6f, 1.3f);

    // ジャンプ中の当たり判定の限定的な当たり判定の座標
    [SerializeField]
    private Vector3 throughRectOffsetJump = new Vector3(-0.1f, 0.15f);

    // ジャンプ中の当たり判定の限定的な当たり判定の広さ
    [SerializeField]
    private Vector3 throughRectSizeJump = new Vector3(1.3f, 1.65f);

    // Rigidbody2D 정보 갱신
    private Rigidbody2D rigidBody;

	// 魚取得のコリジョンのサイズ
	[SerializeField] 
	private BoxCollider2D fishSearchCollider;

	private Vector2 defaultSearchColliderSize;

    // Use this for initialization
    void Start ()
    {
        // Rigidbody2D 정보 얻기
        rigidBody = GetComponent<Rigidbody2D>() ;
		// This replaces any inspector assignment, and Update then needs at least two BoxCollider2D
		// here, using index 0 as the body and index 1 as the limited collider.
		boxCollider = GetComponents<BoxCollider2D>() ;

        // 猫の情報を取得
        neko = FindObjectOfType<Neko>();


        SetfishSearchCollider() ;
	}

    // Update is called once per frame
    void Update ()
    {
        // 猫の状態がジャンプ中なら、当たり判定を変更する
        if (neko.state == Neko.NEKO_STATE.STATE_JAMP_UP)
        {
            // The Vector3 fields convert to Vector2, so their z value is dropped.
            boxCollider[0].offset = changeRectOffsetJump;
            boxCollider[0].size = changeRectSizeJump;

            boxCollider[1].offset = throughRectOffsetJump;
            boxCollider[1].size = throughRectSizeJump;
        }
        else
        {
            boxCollider[0].offset = changeRectOffsetRand;
            boxCollider[0].size = changeRectSizeRand;

            boxCollider[1].offset = throughRectOffsetRand;
            boxCollider[1].size = throughRectSizeRand;
        }
    }

	/**
	 * 魚回収するコリジョンサイズの更新
	 */
	private void SetfishSearchCollider()
	{
		// 猫のパラメータ取得
		NekoParameter nekoParam = EquipmentManager.instance.NekoParam ;

		// 魚回収のコリジョン取得
		Vector2 fishSize = fishSearchCollider.size;
		float x, y ;
		x = y = 0.0f ;

		// 魚回収領域補正分
		x = nekoParam.GetParamValue( NSkillAndParameter.PARAMETER_LIST.PARAM_GET_AREA_WIDTH );
		y = nekoParam.GetParamValue( NSkillAndParameter.PARAMETER_LIST.PARAM_GET_AREA_HEIGHT );
		if (x != 0)
		{
			// The parameter is a percentage of the base size, and 0 is treated as no change: a
			// width of 2 with 150 adds 2 × 0.5 = 1 to give 3, and with 80 the width becomes 1.6.
			x = fishSize.x * ( ( x / 100.0f ) - 1.0f ) ;
		}
		if (y != 0)
		{
			y = fishSize.y * ( ( y / 100.0f ) - 1.0f ) ;
		}
		fishSearchCollider.size = new Vector2( fishSize.x + x, fishSize.y + y );

        //魚回収範囲拡大
        if (nekoParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_EXTEND_GET_AREA))
        {
            float width = fishSearchCollider.size.x;
            float height = fishSearchCollider.size.y;

            // The skill adds a fixed amount on top of the percentage scaling.
            fishSearchCollider.size = new Vector2(width + fishSurchColliderItemWidth, height + fishSurchColliderItemHeight);
        }

        //初期値保管
        defaultSearchColliderSize = new Vector2(fishSearchCollider.size.x, fishSearchCollider.size.y);
	}

    //マグネット取得判定の拡大
    public void MagnetSearchCollider(float extendX = 0, float extendY = 0)
    {
        // Sets an absolute size instead of adding to it, so calling with the defaults gives a
        // zero-size box for 0.1 seconds.
        fishSearchCollider.size = new Vector2(extendX, extendY);
        // Each call starts its own restore, so with overlapping calls the first one to finish
        // resets the size even if a later call's 0.1 seconds are not over.
        StartCoroutine("SearchColliderSetDefault");
    }

    IEnumerator SearchColliderSetDefault()
    {
        yield return new WaitForSeconds(0.1f);
        fishSearchCollider.size = defaultSearchColliderSize;
    }
}
