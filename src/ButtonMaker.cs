/*
 * Base for components that spawn list buttons at a fixed spacing. Subclasses override the create
 * and destroy hooks, which do nothing here, and ArrowButton reads betweenX to size its scroll.
 */
using System;
using UnityEngine;

public class ButtonMaker : MonoBehaviour
{
	// Token: 0x06001561 RID: 5473 RVA: 0x000C9FA8 File Offset: 0x000C81A8
	protected UnityEngine.Object ButtonMake(GameObject prefab, Vector3 position)
	{
		// Spawns the button with no rotation at the given world position; callers then parent and
		// place it.
		return UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
	}

	// Token: 0x06001562 RID: 5474 RVA: 0x00005A15 File Offset: 0x00003C15
	public virtual void UpdateButtonCreate()
	{
	}

	// Token: 0x06001563 RID: 5475 RVA: 0x00005A15 File Offset: 0x00003C15
	public virtual void DestroyOldCreateButton()
	{
	}

	// Token: 0x04001CE2 RID: 7394
	[SerializeField]
	public float betweenX;

	// Token: 0x04001CE3 RID: 7395
	[SerializeField]
	public float betweenY;
}
