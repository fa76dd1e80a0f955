/*
 * Base for components that spawn list buttons at a fixed spacing. Subclasses override the create
 * and destroy hooks, which do nothing here, and ArrowButton reads betweenX to size its scroll.
 */
using System;
using UnityEngine;

public class ButtonMaker : MonoBehaviour
{
	protected UnityEngine.Object ButtonMake(GameObject prefab, Vector3 position)
	{
		// Spawns the button with no rotation at the given world position; callers then parent and
		// place it.
		return UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
	}

	public virtual void UpdateButtonCreate()
	{
	}

	public virtual void DestroyOldCreateButton()
	{
	}

	[SerializeField]
	public float betweenX;

	[SerializeField]
	public float betweenY;
}
