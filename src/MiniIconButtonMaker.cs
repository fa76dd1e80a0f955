using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイテムに表示するアイコンのボタンクラス
/// </summary>
public class MiniIconButtonMaker : ButtonMaker
{
    /// <summary>
    /// Prefabの生成時に参照するクリック時の効果のid
    /// </summary>
    private enum prefabID
    {
        UNKNOWN, /** 生成エラー */
        GET, /** 売り切れ */
    };

    /// <summary>
    /// prefabを参照するためのID
    /// </summary>
    private prefabID id;


    /// <summary>
    /// 限界ライン
    /// </summary>
    public int verticalNum;

    /// <summary>
    /// 表示場所
    /// </summary>
    private Vector3 position;

    /// <summary>
    /// 生成する際に参考にするプレハブ
    /// </summary>
    public GameObject[] prefab;

    /// <summary>
    /// 表示するスプライト
    /// </summary>
    public Sprite[] sprite;

    /// <summary>
    /// 生成
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < sprite.Length; i++)
        {
            float offset = 0;
            if (verticalNum % 2 == 0)
            {
                offset = verticalNum / 2 - 0.5f;
            }
            else
            {
                offset = verticalNum / 2;
            }

            //ボタン生成
            var obj = (GameObject)ButtonMake(prefab[i], transform.position);
            obj.transform.SetParent(transform);
            var rect = obj.GetComponent<RectTransform>();
            rect.localPosition = new Vector2(betweenX * (i % verticalNum - offset), -betweenY * (i / verticalNum));
            rect.localScale = new Vector3(1, 1, 1);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
