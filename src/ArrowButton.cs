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
		if (this.buttonScroll.isEasing)
		{
			return;
		}
		if (this.iconMaker.CheckCanScrollNext())
		{
			Vector2 vector = new Vector2(0f, 0f);
			vector.x = this.buttonMaker.betweenX;
			this.buttonMaker.UpdateButtonCreate();
			// Example: with rowCount 4 and betweenX 100, the target is x = -400, one page to the
			// left; PushBack uses +400.
			Vector2 vecEndPos = new Vector2
			{
				x = -(float)this.iconMaker.rowCount * vector.x
			};
			this.buttonScroll.SetUpScrollPos(vecEndPos, 0.0, this.type);
		}
	}

	public virtual void PushBack()
	{
		if (this.buttonScroll.isEasing)
		{
			return;
		}
		if (this.iconMaker.CheckCanScrollBack())
		{
			Vector2 vector = new Vector2(0f, 0f);
			vector.x = this.buttonMaker.betweenX;
			this.buttonMaker.UpdateButtonCreate();
			Vector2 vecEndPos = new Vector2
			{
				x = (float)this.iconMaker.rowCount * vector.x
			};
			this.buttonScroll.SetUpScrollPos(vecEndPos, 0.0, this.type);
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
