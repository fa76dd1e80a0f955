/*
 * Scrolls a section to the left at the stage speed, and on Start registers it with StageManager,
 * which places it flush after the previous section.
 */
using UnityEngine;

public class StageSection : MonoBehaviour
{
    // ステージの進行スピードを管理するヤツ
    protected StageManager stageManager;

    // handle transform for speed
    protected Transform cacheTransform;

    // スピードを見やすい数値にするために移動値に掛ける数値
    [SerializeField]
    private float speedCoefficient = 6f;

    protected virtual void Start()
    {
        // 参照をキャッシュ
        cacheTransform = this.transform;

        stageManager = FindObjectOfType<StageManager>();
        // ステージ（進行方向）に含める
        stageManager.AddNewActiveSection(this);
    }

    void Update()
    {
        // stageManager.nowSpeedは
        // 右から左に流れる
        // 背景を流したいので
        // Vector3.leftする
        cacheTransform.position += Vector3.left * (stageManager.nowSpeed * speedCoefficient * Time.deltaTime);
    }

    public static void ConnectSection(StageSection prevSection, StageSection nextSection)
    {
        // 新しいセクションを前のセクションの後に接続
        BoxCollider2D prevBc = prevSection.GetComponent<BoxCollider2D>();

        BoxCollider2D nextBc = nextSection.GetComponent<BoxCollider2D>();

        // 設置位置設定
        nextSection.transform.position = new Vector2(prevBc.transform.position.x + prevBc.size.x * 0.5f + nextBc.size.x * 0.5f,
                                                       prevSection.transform.position.y);
    }

    /// <summary>
    /// セクション内のポジションの初期化
    /// 中身を移動してるのでリセット
    /// </summary>
    public void PositionInit()
    {
        transform.position = new Vector3(0, 0, 0);
    }
}
