/*
 * Shows a number as a centred row of UI Image digits beside a sprite of the currently equipped
 * character, and fades the group in and out. Awake points the parent canvas at the main camera,
 * collects the prefab's own child Images and sets the character sprite. CreateEffect from the base
 * class then splits the value into digits and calls CreateSpriteObject, which appends one Image
 * per digit plus one extra to the same list. The fades walk that list, and the fade-out destroys
 * the root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArriveDistanceEffect :  MakeNumModule,IEffect {

	[SerializeField]
	private GameObject NumImage;
	
	[SerializeField]
	private Image NekoImage;

	[SerializeField]
	private string seName;

	protected List<Image> images = new List<Image>();


	// Use this for initialization
	void Awake () {
		Canvas canvas = GetComponentInParent<Canvas>();
		Camera camera = GameObject.Find("FreeRunMainCamera").GetComponent<Camera>();
		canvas.worldCamera = camera;
		SetUpBackGroundImage();
	}

	private void SetUpBackGroundImage()
	{
		Image[] childImages = GetComponentsInChildren<Image>();
		
		foreach (Image childImage in childImages)
		{
			images.Add(childImage);
		}

		EquipmentData equipData = EquipmentDataManager.Instance.GetNowEquipmentData();
		SpriteChanger.ChangeSprite(NekoImage, equipData.GetRunSprite ());
	}

	protected  override void CreateSpriteObject()
	{
		// One slot more than the digit count: slot 0 takes sprite 10 and slots 1..n take the
		// digits.
		int count = scoreDigit + 1;
		int halfNum = count;
		
		for (int i = 0; i < count; i++)
		{
			float offset = 0;
			
			// Centres the row: 4 slots give offset 4/2-0.5=1.5, so x is +1.5, +0.5, -0.5, -1.5
			// spacings; 3 slots give offset 1, so +1, 0, -1. Slot 0 is rightmost.
			if (halfNum % 2 == 0)
			{
				offset = halfNum / 2 - 0.5f;
			}
			else
			{
				offset = halfNum / 2;
			}
			
			GameObject numberObject = new GameObject ("number" + i);
			Image image = numberObject.AddComponent<Image>();
			numberObject.transform.SetParent (NumImage.transform);
			numberObject.transform.localScale = Vector3.one;
			numberObject.transform.localPosition = new Vector3 (-displayBetweenX * ((i % count) - offset), 0.0f);
			numberObject.GetComponent<RectTransform>().sizeDelta = new Vector2(24, 48);
			
			if (i != 0)
			{
				// Digits are stored ones-first, so 305 reads 3, 0, 5 from the left, followed by
				// sprite 10 on the right.
				image.sprite = numberSprite [scoreValueOneDegit [i-1]];
			}
			else
			{
				image.sprite = numberSprite [10];
			}
			
			images.Add(image);
		}
	}

	protected override IEnumerator FadeInSprite()
	{
		for (float i = 0; i <= 1; i += 0.1f)
		{
			foreach (Image image in images)
			{
				Color newCol = image.color;
				newCol.a = i;
				image.color = newCol;
			}
			yield return null;
		}

		// The 0.1 float steps need not land on exactly 1, so each Image is forced fully opaque at
		// the end.
		foreach (Image image in images)
		{
			Color newcol = image.color;
			newcol.a = 1;
			image.color = newcol;
		}
	}

	protected override IEnumerator FadeOutSprite()
	{
		for (float i = 1; 0 <= i; i -= 0.1f)
		{			
			foreach (Image image in images)
			{
				Color newCol = image.color;
				newCol.a = i;
				image.color = newCol;
			}
			yield return null;
		}
		
		// Resolves to UnityEngine.Object.Destroy, not the Destroy(int) below, and removes the
		// whole root hierarchy.
		Destroy (transform.root.gameObject);
	}

	public void Destroy(int duration)
	{
		
	}

	public void PlaySE()
	{
		AudioManager.instance.PlaySE(seName);
	}
	
	public void PlayBGM()
	{
		
	}
	
	public void StopSE()
	{
		
	}
	
	public void StopBGM()
	{
		
	}
}
