/*
 * A fish that never moves toward the cat. When a non-sub cat touches it, it widens the cat body's
 * search collider by extendArea and destroys itself. It gives no score, no effect and no group
 * count.
 */
using UnityEngine;

public class MagnetFish : Fish {

	//磁石のエリアを伸ばす距離
	[SerializeField]
	private Vector2 extendArea;

	//親クラスのメソッドを上書き
	public override void Homing(){
		//移動処理をオーバーライド
	}

	//プレイヤーに当たったとき 親クラスのメソッドオーバーライド
	public override void HitPlayer(Collider2D coll)
    {
        //当たってきたネコのカテゴリ取得
        Neko neko = coll.GetComponent<Neko>();

        //サブネコじゃないなら
        if (neko.category != Neko.CATEGORY.SUB)
        {
            Debug.Log("磁石鱼获取");

            //ネコを取得
            NekoBody nekoBody = FindObjectOfType<NekoBody>();
            // Passes the x and y extension to the first NodeBody found in the scene.
            nekoBody.MagnetSearchCollider(extendArea.x, extendArea.y);

            //自分を破壊する
            Destroy(gameObject);
        }
    }

}
