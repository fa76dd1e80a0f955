/*
 * Builds a centred row of world-space sprites showing a score with a plus sign on the left, using
 * the base class's digit split and fades.
 */
using UnityEngine;

public class JumpScoreEffect : MakeNumModule,IEffect
{	
	[SerializeField]
	private string seName = "13_cut_in";

	public void Destroy (int duration)
	{	
	}

	public void PlayBGM()
	{
	
	}

	public void PlaySE()
	{
		AudioManager.instance.PlaySE(seName);
	}
	
	public void StopBGM()
	{
	
	}

	public void StopSE()
	{
		
	}

	protected override void CreateSpriteObject ()
	{	
		//位の数
		int count = scoreDigit + 1;
		
		int halfNum = count;
		
		for (int i = 0; i < count; i++)
		{
			float offset = 0;
			
			if (halfNum % 2 == 0)
			{
				offset = halfNum / 2 - 0.5f;
			}
			else
			{
				offset = halfNum / 2;
			}
			
			GameObject numberObject = new GameObject ("number" + i);
			SpriteRenderer sr = numberObject.AddComponent<SpriteRenderer> ();
			sr.sortingLayerName = "Front";
			numberObject.transform.SetParent (transform);
			numberObject.transform.localScale = Vector3.one;
			numberObject.transform.localPosition = new Vector3 (- displayBetweenX * ((i % count) - offset), 0.0f);
			
			// Slots 0..n-1 take the digits ones-first from the right and the last, leftmost slot
			// takes the plus sprite, so 305 shows as +305.
			if (i != scoreDigit)
			{
				sr.sprite = numberSprite [scoreValueOneDegit [i]];
			}
			else
			{
				sr.sprite = numberSprite [plusSpriteID];
			}
			
			renderers.Add(sr);
		}
	}
}
