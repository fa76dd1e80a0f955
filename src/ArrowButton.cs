/*
 * Arrow buttons that scroll an icon list one page forward or back. A press is ignored while a
 * scroll is easing or when the icon maker reports no page in that direction. Otherwise the button
 * maker builds more buttons and an eased scroll is started for the given list type.
 */
using UnityEngine;

public class ArrowButton : MonoBehaviour
{
	// Token: 0x0600072D RID: 1837 RVA: 0x000465F2 File Offset: 0x000447F2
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

	// Token: 0x0400062B RID: 1579
	[SerializeField]
	private ArrowButton.TYPE type;

	// Token: 0x0400062C RID: 1580
	[SerializeField]
	protected ListIconMaker iconMaker;

	// Token: 0x0400062D RID: 1581
	[SerializeField]
	protected ButtonScroll buttonScroll;

	// Token: 0x0400062E RID: 1582
	[SerializeField]
	protected ButtonMaker buttonMaker;

	public enum TYPE
	{
		// Token: 0x04000631 RID: 1585
		TYPE_NEKO,
		// Token: 0x04000632 RID: 1586
		TYPE_EQUIP,
		// Token: 0x04000633 RID: 1587
		TYPE_GALLERY_EQUIP
	}
}
