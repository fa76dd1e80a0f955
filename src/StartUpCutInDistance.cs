/*
 * Hands out distance thresholds one at a time: first the configured list in order, then the last
 * entry plus growing multiples of intervalCutin. Each call returns the current threshold and
 * advances once the distance passes it, and returns 0 otherwise.
 */
using UnityEngine;

[System.Serializable]
public class StartUpCutInDistance
{
	[SerializeField]
	private int[] createCutInDistance;

	[SerializeField]
	private int intervalCutin;

	private int targetDistance;

	/// <summary>
	/// 次に比較する配列の数を表す
	/// </summary>
	private int compareDistanceNum;

	/// <summary>
	/// スタートアップのカットインを出すかどうか（甘えているかどうか）
	/// </summary>
	/// <param name="distance">Distance.</param>
	public int CanCreateCutinDistance(float distance)
	{
		//まだ配列内を走査中
		if (compareDistanceNum < createCutInDistance.Length)
		{
			targetDistance = createCutInDistance[compareDistanceNum];
			
			if (targetDistance < distance)
			{
				compareDistanceNum++;
				return targetDistance;
			}
		}
		//配列外を走査開始してから
		else
		{
			// With list {100, 300} and interval 500, once both are used the thresholds are 800,
			// 1300 and so on; the list must not be empty.
			targetDistance = createCutInDistance[createCutInDistance.Length - 1];

			//配列のサイズから現在トータルなに番目に比較しているかを取る
			int i = compareDistanceNum - (createCutInDistance.Length - 1);

			//intervalCutin *　i
			targetDistance += i * intervalCutin;

			if (targetDistance < distance)
			{
				compareDistanceNum++;
				return targetDistance;
			}
		}
		return 0;
	}
}
