/*
 * Quits the application when Quit is called; in the editor Application.Quit does nothing.
 */
using UnityEngine;

public class ErrorInfomation : MonoBehaviour {

	public void Quit(){
		Application.Quit ();
	}

}
