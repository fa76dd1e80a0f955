/*
 * Shows GameManager's user ID in the attached Text each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserIDText : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		Text text = GetComponent<Text> ();

		text.text = GameManager.instance.userID.ToString ();
	}
	
}
