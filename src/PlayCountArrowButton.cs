/*
 * Pages PlayCountMaker's icons left or right by one 480-unit step. A press is ignored while the
 * scroll is moving or when the maker says no further page exists.
 */
using UnityEngine;

// 左右ボタン押したらPlayCountMakerのボタン内容変更するくん
public class PlayCountArrowButton : MonoBehaviour
{
	[SerializeField]
	protected PlayCountMaker iconMaker;

	[SerializeField]
	protected PlayCountButtonScroll buttonScroll;

	void Start ()
	{
		
	}

	public virtual void PushNext()
	{
		//動いてるときは押せない
		if (buttonScroll.isEasing)
		{
			return;
		}

		// Next moves content left: a nextValue.x of -480 shifts the parent from x 0 toward -480.
		if( iconMaker.CheckCanScrollNext() )
		{
			var move = new Vector2( 0f, 0f );
			move.x = 480f;

			Vector2 nextValue = new Vector2();
			nextValue.x = -move.x;
			// Duration 0 keeps the scroll's inspector duration.
			buttonScroll.SetUpScrollPos( nextValue, 0 );
		}
	}

	public virtual void PushBack()
	{
		//動いてるときは押せない
		if (buttonScroll.isEasing)
		{
			return;
		}

		if( iconMaker.CheckCanScrollBack() )
		{
			var move = new Vector2( 0f, 0f );
			move.x = 480f;

			Vector2 nextValue = new Vector2();
			// Back uses +480, the mirror of PushNext.
			nextValue.x = move.x;
			buttonScroll.SetUpScrollPos( nextValue, 0 );
		}
	}
}
