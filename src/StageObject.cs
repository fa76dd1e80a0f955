/*
 * Scrolls an object placed in a section to the left each frame, at the stage speed times its own
 * addSpeed, unless it is paused through SetActive. In the run tutorial and MAIN_PRESENT states the
 * speed comes from StageManager.instance; otherwise it comes from RunGameManager's stageManager.
 */
using UnityEngine;

/// <summary>
/// ステージ上オブジェクト管理用class
/// セクション上で設置されるオブジェクト
/// </summary>
public class StageObject : MonoBehaviour
{
    // handle transform for speed
    private Transform cacheTransform;

    // 追加スピードと移動スピードの積称でスピードを調整
    public float addSpeed;

	// 動きを止めさせる
    public bool isActive = true;
	
	void Start ()
    {
        isActive = true;

        // 参照をキャッシュ
        cacheTransform = this.transform;
    }
	
	void Update ()
    {

        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME ||
            GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.MAIN_PRESENT)
        {
            if (isActive)
            {
                // For example, nowSpeed 5, addSpeed 2 and a 0.02 s frame move the object 0.2 units
                // to the left.
                cacheTransform.position += Vector3.left * (StageManager.instance.nowSpeed * addSpeed) * Time.deltaTime;
            }

        }
        else
        {
            if (isActive)
            {
                cacheTransform.position += Vector3.left * (RunGameManager.instance.stageManager.nowSpeed * addSpeed * Time.deltaTime);
            }
        }
    }

	/// <summary>
	/// アクティブ/非アクティブ 設定する
	/// </summary>
	public void SetActive(bool active)
	{
		isActive = active;
	}

    // 障害物エフェクトの終了のアニメーションイベント。終了したらオブジェクトを削除する
    public void EffectAnimetionFinish()
    {
        Destroy(gameObject);
    }

}
