/*
 * Groups child fish and grants a bonus for collecting them all. Awake counts the Fish components
 * below this object, and each collected fish calls AddGet.
 */
using UnityEngine;

public class FishParent : MonoBehaviour
{
    //この親が持っている魚の数
    public int belongFishCount;

    //この親が持っていた魚の数
    public int getBelongCount;

    protected void Awake()
    {
        Fish[] fishes = GetComponentsInChildren<Fish>();

        //所属数追加
        belongFishCount = fishes.Length;
    }

	/// <summary>
	/// 獲得済数を追加して 
	/// 第１条件では
	/// 所属数が枚数になったら全獲得ボーナスを付与させる
	/// </summary>
	public void AddGet()
    {
        //所属数追加
        this.getBelongCount++;

        //所属数が全部取ったら
        if (getBelongCount >= belongFishCount)
        {
            // Fires once the collected count reaches the Awake total, for example on the third
            // call for a group of 3 fish.
            ScoreManager.instance.AddAllGetFishGroupBonus();
        }
    }
}
