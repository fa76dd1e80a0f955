using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreAmountRender : MakeNumModule
{
	[SerializeField]
	private GameObject NumImage;
	[SerializeField]
	private Vector2 fontSize;

	// 数字のイメージ配列
	protected List<Image> images = new List<Image>();

	// スコア用スプライト生成 (右から一桁ずつ並べる)
	protected override void CreateSpriteObject()
	{
		for (int i = 0; i < scoreDigit; i++)
		{
			GameObject obj = new GameObject("number" + i);

			Image image = obj.AddComponent<Image>();

			obj.transform.SetParent(NumImage.transform);

			obj.transform.localScale = Vector3.one;

			obj.transform.localPosition = new Vector3(-displayBetweenX * i, 0);

			obj.GetComponent<RectTransform>().sizeDelta = new Vector2(fontSize.x, fontSize.y);

			image.sprite = numberSprite[scoreValueOneDegit[i]];

			images.Add(image);
		}
	}
}
