/*
 * Switches its child objects on one at a time in hierarchy order, with the pause growing after
 * each one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GlitterEffect : MonoBehaviour {
	private int glitterSetNum;
	private GameObject[] glitterEffectObject;

	// Use this for initialization
	void Start () 
	{
		glitterEffectObject = new GameObject[this.transform.childCount];
		int i = 0;
		
		foreach(Transform n in this.transform)
		{
			glitterEffectObject[i] = n.gameObject;
			i++;
		}

		StartCoroutine ("SetKirakiraEffect");
	}
	
	private IEnumerator SetKirakiraEffect()
	{
		float activeTime = 0.1f;
		for (int i = 0; i < glitterEffectObject.Length; i++)
		{
			glitterEffectObject [i].SetActive (true);
			// Pauses grow 0.1, 0.2, 0.3 s and so on, so children turn on at 0, 0.1, 0.3 and 0.6 s.
			yield return new WaitForSeconds (activeTime);
			activeTime += 0.1f;
		}
		
	}
}
