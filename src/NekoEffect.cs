/*
 * Holds the cat's effect objects behind read-only properties and provides helpers to show, hide,
 * move or clone them. A caller picks an effect and works out its position from the cat's position
 * using the landing or air-jump offset. It then either toggles the effect in place or instantiates
 * a copy.
 */
using UnityEngine;

public class NekoEffect : MonoBehaviour
{
	/////プレハブを複製して呼び出す

	// 走っているときの効果
	[SerializeField]
	private GameObject runDustEffect;
	// 地面でジャンプしたときのエフェクト
	[SerializeField]
	private GameObject landJumpEffect;
	// 空中でジャンプしたときのエフェクト
	[SerializeField]
	private GameObject airJumpEffect;
	// 猫キャラがガードしたときの効果
	[SerializeField]
	private GameObject guardEffect;
	// 猫キャラーがピンチになったときのエフェクト
	[SerializeField]
	private GameObject pinchEffect;
	// 猫キャラをダッシュさせるときのエフェクト
	[SerializeField]
	private GameObject underDashEffect;
	// 猫キャラが魚を取得されたときのエフェクト
	[SerializeField]
	private GameObject getFishEffect;

	// 魚取得時のエフェクト移動調整值
	public float getFishEffectOffsetX;

	// 着地時のエフェクト位置の調整值
	private readonly float LAND_EFFECT_OFFSET_X = 0.3f;
	/// <summary>
	/// Both offsets are world units subtracted from the cat's position.
	/// </summary>
	private readonly float LAND_EFFECT_OFFSET_Y = 0.6f;

	// 走っているときの効果
	public GameObject RunDustEffect
	{
		get { return runDustEffect; }
	}

	// 地面でジャンプしたときのエフェクト
	public GameObject LandJumpEffect
	{
		get { return landJumpEffect; }
	}

	// 空中でジャンプしたときのエフェクト
	public GameObject AirJumpEffect
	{
		get { return airJumpEffect; }
	}

	// 猫キャラがガードしたときの効果
	public GameObject GuardEffect
	{
		get { return guardEffect; }
	}

	// 猫キャラーがピンチになったときのエフェクト
	public GameObject PinchEffect
	{
		get { return pinchEffect; }
	}

	// 猫キャラをダッシュさせるときのエフェクト
	public GameObject UnderDashEffect
	{
		get { return underDashEffect; }
	}

	// 猫キャラが魚を取得されたときのエフェクト
	public GameObject GetFishEffect
	{
		get { return getFishEffect; }
	}

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}
	/**
	 * エフェクトのSetActive制御
	 */
	public void SetEffectUse(GameObject effect, bool use)
	{
		effect.SetActive(use);
	}
	
	/**
	 * エフェクトのSetActive制御
	 */
	public void SetEffectUsePosition(GameObject effect, Vector3 pos, bool use)
	{
		effect.transform.position = pos;
		// Moves the passed object itself, which suits effects that are reused in place rather than
		// cloned.
		effect.SetActive(use);
	}
	
	
	/**
 	 * 着地時エフェクトのポジション設定
	 * @param nekoPos 猫オブジェクトのポジション
	 * @ret エフェクトのポジション
	 */
	public Vector3 GetLandJumpPosition(Vector3 nekoPos)
	{
		// Vector3 is a struct, so this is a copy and the caller's position is left unchanged.
		Vector3 pos = nekoPos ;

		// 着地時に
		pos.x -= LAND_EFFECT_OFFSET_X;
		// A cat at (2, 1, 0) gives (1.7, 0.4, 0).
		pos.y -= LAND_EFFECT_OFFSET_Y;

		return pos ;
	}

	/**
	 * ジャンプ時エフェクトのポジション設定
	 * @param nekoPos 猫オブジェクトのポジション
	 * @ret エフェクトのポジション
	 */
	public Vector3 GetAirJumpPosition(Vector3 nekoPos)
	{
		// Same vertical drop as landing but with no horizontal shift, so (2, 1, 0) gives (2, 0.4,
		// 0).
		Vector3 pos = nekoPos ;

		// 着地時に
		pos.y -= LAND_EFFECT_OFFSET_Y;

		return pos ;
	}

	/**
	 * エフェクトのクローン作成
	 */
	public void MakeEffectInstace(GameObject effect, Vector3 pos)
	{
		// Unlike SetEffectUse, this leaves the source object as it is and creates a new one at
		// pos.
		Instantiate(effect, pos, Quaternion.identity);
	}

}
