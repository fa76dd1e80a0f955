/*
 * Builds a number display as one Image per slot under NumImage. CreateSpriteObject makes
 * scoreDigit + 1 objects, each placed displayBetweenX further left than the one before. Slots take
 * digit sprites from scoreValueOneDegit, except the last slot, which always uses numberSprite[10].
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PresentAmountRender : MakeNumModule
{
	[SerializeField]
	private GameObject NumImage;
    [SerializeField]
    private Vector2 fontSize;

    // インゲーム数字のイメージ配列
    protected List<Image> images = new List<Image>();


    // スコア用スプライト生成
	protected override void CreateSpriteObject()
	{
		int digit = scoreDigit + 1;

		for (int i = 0; i < digit; i++) {

            GameObject obj = new GameObject("number" + i);

            Image image = obj.AddComponent<Image>();

			obj.transform.SetParent(NumImage.transform);

			obj.transform.localScale = Vector3.one;

            // Example: scoreDigit 3 and displayBetweenX 40 give four images at x 0, -40, -80 and
            // -120, and the one at -120 uses sprite 10.
            obj.transform.localPosition = new Vector3(-displayBetweenX * i,0);

            obj.GetComponent<RectTransform>().sizeDelta = new Vector2(fontSize.x, fontSize.y);

			if(i != scoreDigit)
			{
				image.sprite = numberSprite[scoreValueOneDegit[i]];
			}
			else
			{
                image.sprite = numberSprite[10];
			}

			images.Add(image);
		}
	}

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{

	}
}
