/*
 * Collectible fish in the run game. Its collider stays off until the fish is first rendered. Once
 * a main cat's search trigger touches it, the fish homes toward the cat every frame. A touch from
 * a non-sub cat collects it once: it reports to an optional FishParent group, plays a sound,
 * spawns an effect and adds moneyNum to the score. The tutorial state decides whether the tutorial
 * or the normal run-game managers are used. Subclasses override Homing and HitPlayer to change
 * movement and pickup.
 */
using UnityEngine;

public class Fish : MonoBehaviour {

	//自身のリジットボディ
	private Rigidbody2D rigidBody;

	//自身のキャッシュトランスフォーム
	private Transform cacheTransform;

    //自身のコライダー
    private Collider2D collider;

    private FishParent parent;


	//プレイヤーを探して行くスピードの基礎値
	private const float HomingSpeedAddBase = 10.0f;

	//サーチ中かどうか
	public bool isSearch;

	//当たり過ぎの回避用
	private bool hit;

    //配置するのに必要なお金の数
    public int moneyNum = 1;

    protected void Awake()
    {
        collider = GetComponent<Collider2D>();
        // Starting disabled means no search or player trigger can fire until OnBecameVisible turns
        // the collider on, which happens when a camera first renders the fish.
        collider.enabled = false;
    }
    
    void Start ()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        cacheTransform = GetComponent<Transform>();

        // Searches this object and its ancestors. A loose fish gets null here, and HitPlayer then
        // skips the group count.
        parent = GetComponentInParent<FishParent>();

        hit = false;
    }

    void Update()
    {
        // Nothing here sets isSearch back to false, so once a main cat's search area touches the
        // fish it keeps homing every frame until it is destroyed.
        if( isSearch )
        {
            Homing();
        }
    }

    void OnBecameVisible()
    {
        collider.enabled = true;
    }

	public virtual void Homing(){
        //魚の動く向きを計算
        float speed = StageManager.instance.nowSpeed + HomingSpeedAddBase;
        // Step length for this frame. For example, nowSpeed 5 gives speed 15, and at deltaTime
        // 0.02 the fish moves 0.3 units. MoveTowards stops at the target rather than overshooting
        // it.
        float addX = Time.deltaTime * speed;

        //直進THE GAME
        //魚を猫に移動
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            // In the tutorial run game the fish stays where it is, even with isSearch set.
            cacheTransform.position = Vector3.MoveTowards(cacheTransform.position, RunGameManager.instance.neko.transform.position, addX);
        }
    }

	//ほかのコライダーに当たったとき
	void OnTriggerEnter2D(Collider2D coll){
		//サーチ用コライダーに当たったとき
		if (coll.tag == "SearchCollider")
        {
            //親を見つけた時にサーチ
            Transform parent = coll.transform.parent;

            // The search collider is a child of the cat, so the cat's category is read from the
            // collider's parent. Only a main cat starts homing.
            if(parent.GetComponent<Neko>().category == Neko.CATEGORY.MAIN)
            {
                isSearch = true;
            }
		}

		//プレイヤーに当たったとき (サブネコは魚を取らないので当たりにしない)
		if (coll.tag == "Player" && coll.GetComponent<Neko>().category != Neko.CATEGORY.SUB)
        {
			//当たった判定があったら はじく
			if (hit) {
				return;
			}
            //当たった判定をtrueに
            hit = true;
            
            HitPlayer(coll);

        }
    }

    public virtual void HitPlayer(Collider2D coll)
    {
        //当たってきたネコのカテゴリ取得
        Neko neko = coll.GetComponent<Neko>();

        //サブネコ以外なら 
        if (neko.category != Neko.CATEGORY.SUB)
        {
            if (parent != null)
            {
                // Counted before the fish is destroyed so the group can grant its all-collected
                // bonus. MakeGetFishEffect still reads transform.position afterwards, which works
                // because Destroy only takes effect at the end of the frame.
                parent.AddGet();
            }

            //魚を消す
            Destroy(gameObject);

            //SEを再生
            AudioManager.instance.PlaySE("04_get_fish");

            //エフェクト作成
            MakeGetFishEffect();
        }
    }

    public void MakeGetFishEffect()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            //魚を取ったエフェクトを作る
            TutorialRunGameManager.instance.nekoEffect.MakeEffectInstace(TutorialRunGameManager.instance.nekoEffect.GetFishEffect, transform.position);

            //甜喵棒を増やす
            TutorialRunGameManager.instance.scoreManager.AddGetFishNum(moneyNum);
        }
        else
        {
            //魚を取ったエフェクトを作る
            Vector3 effectPosition = transform.position;
            effectPosition.x -= RunGameManager.instance.nekoEffect.getFishEffectOffsetX;
            // The run-game effect is shifted left by getFishEffectOffsetX, while the tutorial
            // branch places it exactly on the fish.
            RunGameManager.instance.nekoEffect.MakeEffectInstace(RunGameManager.instance.nekoEffect.GetFishEffect, effectPosition);

            //甜喵棒を増やす
            RunGameManager.instance.scoreManager.AddGetFishNum(moneyNum);
        }
    }
}
