/*
 * Base for effects that draw a number as a row of digit sprites. CreateEffect splits the value
 * into digits ones-first and then calls the subclass's CreateSpriteObject, which creates the
 * objects and fills renderers. FadeIn and FadeOut start coroutines by name that ramp the alpha of
 * each renderer's material, and the fade-out ends by destroying the parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class MakeNumModule : MonoBehaviour
{
	/// <summary>
	/// プラス記号の数指定
	/// </summary>
	protected const int plusSpriteID = 10;

	/// <summary>
	/// 数字同士の表示の間隔
	/// </summary>
	[SerializeField]
	protected float displayBetweenX;

	/// <summary>
	/// 数字スプライト配列
	/// </summary>
	[SerializeField]
	protected Sprite [] numberSprite;

	/// <summary>
	/// 描画用スコアの値
	/// </summary>
	[SerializeField]
	protected long drawScoreValue;

	/// <summary>
	/// スコアの桁数
	/// </summary>
	protected int scoreDigit;

	/// <summary>
	/// 描画用の値の一桁数値配列
	/// </summary>
	protected int[] scoreValueOneDegit;

	/// <summary>
	/// 子スプライトオブジェクト生成
	/// 独自の処理が必要な場合はオーバーライドする
	/// </summary>
	protected abstract void CreateSpriteObject ();

	protected List<SpriteRenderer> renderers = new List<SpriteRenderer>();

	public void CreateEffect (long score = 0)
	{
		//スコア桁数を決める
		scoreDigit = 0;
		drawScoreValue = score;
		long rest = drawScoreValue;
		
		string scoreText = drawScoreValue.ToString();
		
		// The count comes from the decimal text, so a score of 0 still yields one digit.
		scoreDigit = scoreText.Length;
		
		//一位からスコア値を決めて配列に追加
		scoreValueOneDegit = new int[scoreDigit];
		
		rest = drawScoreValue;
		
		// Fills ones-first: 305 gives [5, 0, 3].
		for (int i = 0; i < scoreDigit; i++)
		{
			scoreValueOneDegit [i] = (int)(rest % 10);
			rest /= 10;
		}
		
		//number作成
		CreateSpriteObject ();
	}
	
	/// <summary>
	/// フェードインの呼び出し
	/// </summary>
	public void FadeIn()
	{
		StartCoroutine ("FadeInSprite");
	}
	
	/// <summary>
	/// フェードアウトの呼び出し
	/// </summary>
	public void FadeOut()
	{
		StartCoroutine ("FadeOutSprite");
	}

	protected virtual IEnumerator FadeInSprite()
	{
		// Eleven frames, alpha 0.0 through 1.0 in steps of 0.1.
		for (int i = 0; i <= 10; i++)
		{
			foreach (SpriteRenderer sr in renderers)
			{
				Color newCol = sr.material.color;
				newCol.a = i * 0.1f;
				sr.material.color = newCol;
			}
			yield return null;
		}
	}
	
	protected virtual IEnumerator FadeOutSprite()
	{
		for (float i = 1; 0 <= i; i -= 0.1f)
		{
			foreach (SpriteRenderer sr in renderers)
			{
				Color newCol = sr.material.color;
				newCol.a = i;
				sr.material.color = newCol;
			}
			yield return null;
		}
		
		// Destroys the parent, so the effect object must sit under a container that may be removed
		// with it.
		Destroy (transform.parent.gameObject);
	}
}
