/*
 * Hands off to the next object by hiding this one and showing nextObject, and does nothing while
 * nextObject is unset.
 */
using UnityEngine;

public class CapsuleKirakiraEffect : MonoBehaviour {

	[SerializeField]
	private GameObject nextObject;

	public void NextObjectActive() 
	{
		if(nextObject != null)
		{
			gameObject.SetActive(false);
			nextObject.SetActive(true);
		}
	}
}
