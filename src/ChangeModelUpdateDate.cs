/*
 * Shows the current local date and time once, at Start, in the culture's default format.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeModelUpdateDate : MonoBehaviour {

	public Text text;

	void Start () {
	
		System.DateTime dt = System.DateTime.Now;
		
		text.text = dt.ToString();
	
	}

}
