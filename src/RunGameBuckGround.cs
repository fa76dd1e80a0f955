/*
 * Keeps, for each parallax lane, the list of RectTransforms of the background pieces in that lane,
 * and keeps each piece's laneNumber equal to its index in that list. Start parents this object to
 * the BackGroundFactory and registers every ScrollFar, ScrollNear and ScrollFront child.
 * AddLaneRectList and RemoveLaneRectList let pieces join or leave later; removal renumbers the
 * rest. GetLaneElementNum returns the per-lane value set in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunGameBuckGround : MonoBehaviour
{
	// 列挙字
	public enum LANE
	{
		BACK_GROUND_AIR,
		FAR,
		NEAR,
		FRONT,
		LANE_ALL,	// 全列数
	}

	/// <summary>
	/// These four inspector values are only read back through GetLaneElementNum, one for each LANE
	/// value.
	/// </summary>
	[SerializeField]
	private float airLaneElement;		// 空列の要素数

	[SerializeField]
	private float farLaneElement;		// 後列の要素数

	[SerializeField]
	private float nearLaneElement;		// 前列の要素数

	[SerializeField]
	private float flontLaneElement;		// 一番前列の要素数

	// 各列の移動量を保存する変数（インスペクタで設定不可）
	private List<RectTransform> airLaneRectList;	//背景空列の移動量
	private List<RectTransform> farLaneRectList;	//後列の移動量
	private List<RectTransform> nearLaneRectList;	//前列の移動量
	private List<RectTransform> frontLaneRectList;	//一番前列の移動

	//------------
	// ゲーム開始
	//------------
	void Awake()
	{
		// リストを生成
		farLaneRectList = new List<RectTransform>();
		// The lists are created in Awake so they exist before this object's Start fills them.
		nearLaneRectList = new List<RectTransform>();
		frontLaneRectList = new List<RectTransform>();
	}

	// Use this for initialization
	void Start ()
	{
		// 親を背景パーツ生成オブジェクトに設定
		transform.parent = (FindObjectOfType(typeof(BackGroundFactory)) as BackGroundFactory).transform;

		//各レイヤーにある背景スプライトを知らせる
		ScrollFar[] farCmp = GetComponentsInChildren<ScrollFar>();
		ScrollNear[] nearCmp = GetComponentsInChildren<ScrollNear>();
		ScrollFront[] frontCmp = GetComponentsInChildren<ScrollFront>();
		
		//後ろの列に保存
		foreach(ScrollFar t in farCmp)
		{
			farLaneRectList.Add(t.gameObject.GetComponent<RectTransform>());
			// laneNumber is the index the piece was just stored at: the first ScrollFar found gets
			// 0, the second gets 1, and so on.
			t.laneNumber = farLaneRectList.Count - 1;
		}
		//手前に保存
		foreach(ScrollNear t in nearCmp)
		{
			nearLaneRectList.Add(t.gameObject.GetComponent<RectTransform>());
			t.laneNumber = nearLaneRectList.Count - 1;
		}
		//一番前の列に保存
		foreach(ScrollFront t in frontCmp)
		{
			frontLaneRectList.Add(t.gameObject.GetComponent<RectTransform>());
			t.laneNumber = frontLaneRectList.Count - 1;
		}

	}

	/// <summary>
	/// 各レーンの移動量（一度に移動する量）を返す
	/// </summary>
	/// <param name="lane">指定のレーン</param>
	/// <returns>移動量</returns>
	public float GetLaneElementNum(LANE lane)
	{
		// Defaults to 0, which is what LANE.LANE_ALL returns because no case matches it.
		float num = 0;
		switch (lane)
		{
		case LANE.BACK_GROUND_AIR:	// 背景空列
			num = airLaneElement;	//リターンの移動量が空列を遠くに設定
			break;
		case LANE.FAR:	//後ろの列
			num = farLaneElement;	//リターンの移動量後列に設定。
			break;
		case LANE.NEAR:	// 手前の列
			num = nearLaneElement;	//リターンの移動量は、前の行に設定
			break;
		case LANE.FRONT:	//一番前の列
			num = flontLaneElement;	//リターンの移動量はフロントに設定。
			break;
		}
		return num;
	}

    //--------------------------------------------------------------
    // 説明：指定のレーンの移動量と座標を取得する
    //--------------------------------------------------------------
	/// <summary>
	/// 指定のレーンのRectList（リスト）を返す。
	/// </summary>
	/// <param name="lane">指定のレーン</param>
	/// <returns>指定のレーンのリスト</returns>
	public List<RectTransform> GetLaneRectList(LANE lane)
	{
		switch (lane)
		{
			case LANE.FAR:		//後ろの列を返す
				return farLaneRectList;
			case LANE.NEAR:	//手前の列を返す
				return nearLaneRectList;
			case LANE.FRONT:	//一番前の列を返す
				return frontLaneRectList;
		}
		// Reached for BACK_GROUND_AIR and LANE_ALL, so callers get null for those lanes.
		return null;
	}
	
    //--------------------------------------------------------------
    // 説明：指定のレーンの移動量と座標を削除する
    //--------------------------------------------------------------

	/// <summary>
	/// 指定のレーンのRectListから要素を削除し、残りの番号を振り直す。
	/// </summary>
	/// <param name="lane">指定のレーン</param>
	/// <param name="number">LaneRectListの番号</param>
	public void RemoveLaneRectList(LANE lane, int number)
	{
		// Counter for renumbering. Only one case runs per call, so it always starts from 0.
		int count = 0;
		switch (lane)
		{
		case LANE.FAR:	//遠く削除背景列の図RectList

	            //リストを指定のレーンの移動量と座標を削除（どこでも要素一つ）
				farLaneRectList.Remove(farLaneRectList[number]);

				//残りの要素の番号を振り直す
				foreach(RectTransform t in farLaneRectList)
				{
					// After the removal, every later piece shifts down one index, so the list is
					// renumbered from 0. Removing index 1 from [A, B, C] leaves A as 0 and C as 1.
					// Each piece in this list needs a ScrollFar component for GetComponent to
					// find.
					t.GetComponent<ScrollFar>().laneNumber = count;
					count++;
				}
			break;
		case LANE.NEAR:	//削除前の行の背景の図RectList

	            //リストを指定のレーンの移動量と座標を削除（どこでも要素一つ）
				nearLaneRectList.Remove(nearLaneRectList[number]);

                //残りの要素の番号を振り直す
				foreach(RectTransform t in nearLaneRectList)
				{
					// Same renumbering for the near lane; pieces here need a ScrollNear component.
					t.GetComponent<ScrollNear>().laneNumber = count;
					count++;
				}
			break;
		case LANE.FRONT:		//一番前のレーンの背景の図RectList A削除

	            //リストを指定のレーンの移動量と座標を削除（どこでも要素一つ）
				frontLaneRectList.Remove(frontLaneRectList[number]);
			
				//残りの要素の番号を振り直す
				foreach(RectTransform t in frontLaneRectList)
				{
					// Same renumbering for the front lane; pieces here need a ScrollFront
					// component.
					t.GetComponent<ScrollFront>().laneNumber = count;
					count++;
				}
			break;
		}
	}
	
    //--------------------------------------------------------------
    // 説明：指定のレーンの移動量と座標を追加する
    //--------------------------------------------------------------

	/// <summary>
	/// 指定のレーンのRectListに追加し、番号を設定する。
	/// </summary>
	/// <param name="lane">指定のレーン</param>
	/// <param name="rect">保存されるRectList</param>
	public void AddLaneRectList(LANE lane, RectTransform rect)
	{
		// Lanes other than FAR, NEAR and FRONT match no case, so the rect is not stored.
		switch (lane)
		{
		case LANE.FAR:	//背景後列の図RectListに追加

	            //該当レーンの移動量と座標を保存
				farLaneRectList.Add(rect);
				// Appending puts the piece at index Count-1, so laneNumber matches without
				// renumbering the others. Adding to a list of 3 gives laneNumber 3.
				rect.GetComponent<ScrollFar>().laneNumber = farLaneRectList.Count - 1;
			break;
		case LANE.NEAR:	//背景前行の図RectListに追加

		        //該当レーンの移動量と座標を保存
				nearLaneRectList.Add(rect);
				rect.GetComponent<ScrollNear>().laneNumber = nearLaneRectList.Count - 1;

			break;
		case LANE.FRONT:	//一番前の列の背景画像のRectListに追加

	            //該当レーンの移動量と座標を保存
				frontLaneRectList.Add(rect);
				rect.GetComponent<ScrollFront>().laneNumber = frontLaneRectList.Count - 1;
			break;
		}
	}
}
