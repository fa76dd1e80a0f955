using UnityEngine;

public class RainbowFish : Fish
{
    //	親クラスのメソッドを上書きして使用

    //最初
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //プレイヤーに当たったとき 親クラスのメソッドオーバーライド
    public override void HitPlayer(Collider2D coll)
    {
        //当たってきたネコのカテゴリ取得
        Neko neko = coll.GetComponent<Neko>();

        //サブネコじゃないなら
        if (neko.category != Neko.CATEGORY.SUB)
        {
            Debug.Log("得到虹色");

            RunGameManager.instance.StartWhiteOut();

            //自分を破壊する
            Destroy(gameObject);

        }
    }
}
