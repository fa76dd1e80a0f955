/*
 * Shows a bonus score as a row of digit objects under this transform and restarts the parent's
 * animation each time. A score of zero leaves the display as it was.
 */
using UnityEngine;

public class PerFectBonusMaker : MonoBehaviour
{

    [SerializeField]
    private GameObject perfectBonusNumber;

    [SerializeField]
    private GameObject parentObject;

    private float numberWidth = 24f;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// スコアを数字に分解できるオブジェクに作る
    /// <param name = "score">PerfectBonus</param>
    /// </summary>
    public void MakeNumberObject(int score)
    {
        Debug.Log("奖励= " + score);
        //スコアが0であれば処理をでる
        if (score == 0)
        {
            return;
        }

        //アニメーションを再生
        parentObject.GetComponent<Animator>().enabled = true;
        //親オブジェクトアクティブリセット
        parentObject.SetActive(false) ;
        // Turning the object off and on again makes its Animator start its animation over.
        parentObject.SetActive(true) ;

        //表示中の数字をすべて削除
        if (transform.childCount > 0)
        {
            foreach (Transform numberChild in transform)
            {
                // Destroy is deferred to the end of the frame, so removing children while
                // iterating the transform does not disturb the loop.
                Destroy(numberChild.gameObject);
            }
        }

        //桁数分の自動生成
        string stringScore = "" + score;
        int length = stringScore.Length;
        for (int i = 0; i < length; i++)
        {
            GameObject makeNumber = null;
            //初期化
            makeNumber = Instantiate(perfectBonusNumber, new Vector3(numberWidth * i, 0, 0), Quaternion.identity);
            //親オブジェクトに登録
            makeNumber.transform.SetParent(transform, false);
            //数字分解を行うスクリプトを取得
            NumberImage nScript = makeNumber.GetComponent<NumberImage>();
            //数字分解を行う処理
            nScript.NumberImageInstanceUpadte(score, GetDigitNum(length - i), makeNumber);
        }
    }

    /// <summary>
    /// 桁数取得
    /// <param name = "length">桁数</param>
    /// <returns >桁の基数 例:1 = 1 , 3 = 100</returns>
    /// </summary>
    private int GetDigitNum(int length)
    {
        // Returns 10 to the power of length − 1; a length of 0 or less also gives 1.
        int num = 1;

        //減衰確認用
        if (length == 1)
        {
            num = 1;
        }
        else
        {
            for (int i = 0; i < length - 1; i++)
            {
                num *= 10;
            }
        }

        return num;
    }
}
