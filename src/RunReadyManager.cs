using UnityEngine;

/// <summary>
/// 出走の準備 (選んだアイテムと, 魚で買うアイテムの代金) を持つ. メインシーンに置く.
/// </summary>
public class RunReadyManager : MonoBehaviour
{
    public static RunReadyManager Instance { get; private set; }

    //魚で買うアイテムの代金の合計
    public int totalItemPrice;

    void Awake()
    {
        Instance = this;
    }
}
