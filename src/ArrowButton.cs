/*
 * Arrow buttons that scroll an icon list one page forward or back. A press is ignored while a
 * scroll is easing or when the icon maker reports no page in that direction. Otherwise the button
 * maker builds more buttons and an eased scroll is started for the given list type.
 */
using UnityEngine;

public class ArrowButton : MonoBehaviour
{
	private void Start()
	{
	}

	public virtual void PushNext()
	{
		if (buttonScroll.isEasing)
		{
			return;
		}
		if (iconMaker.CheckCanScrollNext())
		{
			Vector2 between = new Vector2(0f, 0f);
			between.x = buttonMaker.betweenX;
			buttonMaker.UpdateButtonCreate();
			// Example: with rowCount 4 and betweenX 100, the target is x = -400, one page to the
			// left; PushBack uses +400.
			Vector2 vecEndPos = new Vector2
			{
				x = -iconMaker.rowCount * between.x
			};
			buttonScroll.SetUpScrollPos(vecEndPos, 0.0, type);
		}
	}

	public virtual void PushBack()
	{
		if (buttonScroll.isEasing)
		{
			return;
		}
		if (iconMaker.CheckCanScrollBack())
		{
			Vector2 between = new Vector2(0f, 0f);
			between.x = buttonMaker.betweenX;
			buttonMaker.UpdateButtonCreate();
			Vector2 vecEndPos = new Vector2
			{
				x = iconMaker.rowCount * between.x
			};
			buttonScroll.SetUpScrollPos(vecEndPos, 0.0, type);
		}
	}

	[SerializeField]
	private ArrowButton.TYPE type;

	[SerializeField]
	protected ListIconMaker iconMaker;

	[SerializeField]
	protected ButtonScroll buttonScroll;

	[SerializeField]
	protected ButtonMaker buttonMaker;

	public enum TYPE
	{
		TYPE_NEKO,
		TYPE_EQUIP,
		TYPE_GALLERY_EQUIP
	}
}
