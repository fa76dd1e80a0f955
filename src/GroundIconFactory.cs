/*
 * Shows an edge-of-screen icon for a fixed world point while that point is outside the camera
 * view, and hides it while the point is visible. The canvas area for the icon's center is
 * precomputed in Start.
 */
using UnityEngine;

public class GroundIconFactory : MonoBehaviour {

	[SerializeField]
	private Camera targetCamera;

	[SerializeField]
	private GameObject icon;

	[SerializeField]
	private Vector2 checkGround;

	private Rect rect = new Rect(0, 0, 1, 1);

	private Rect canvasRect;

	/// <summary>
	/// 地図上のアイコンを表示させるか調べて表示／非表示を切り替える
	/// </summary>
	public void CheckEnableGroundIcon()
	{
		Vector3 viewportPosition = targetCamera.WorldToViewportPoint(checkGround);
		
		if (rect.Contains(viewportPosition) == true)
		{
			// 画面内に見えているのでアイコンを非表示にする
			icon.SetActive(false);
		}
		else
		{
			icon.SetActive(true);
			
			// ゲームプレイ画面の端にくっつける
			viewportPosition.y = Mathf.Clamp01(viewportPosition.y);
			
			RectTransform rectTransform = icon.GetComponent<RectTransform>();
			rectTransform.anchoredPosition = new Vector2(
				Mathf.Lerp(canvasRect.xMin, canvasRect.xMax, viewportPosition.x),
				Mathf.Lerp(canvasRect.yMin, canvasRect.yMax, viewportPosition.y));
        }
	}

	// Use this for initialization
	void Start () {
		Canvas canvas = icon.GetComponentInParent<Canvas>();
		RectTransform rectTransform = icon.GetComponent<RectTransform>();
		canvasRect = canvas.transform.GetComponent<RectTransform>().rect;
		// Shrinks the canvas rect by half the icon size on each side so a centered icon stays
		// fully inside. A canvas from -400 to 400 with a 50-wide icon gives -375 to 375.
		canvasRect.Set(
			canvasRect.x + (rectTransform.rect.width * 0.5f),
			canvasRect.y + (rectTransform.rect.height * 0.5f),
			canvasRect.width - rectTransform.rect.width,
			canvasRect.height - rectTransform.rect.height);
	}
}
