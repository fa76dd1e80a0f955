/*
 * Counts frames in a repeating cycle: at 180, modeCount resets to 0 and is incremented again, so
 * it takes the values 1 through 180.
 */
using UnityEngine;

public class TitleSceneManager : MonoBehaviour {

	int modeCount = 0;

	const int titleEndCount = 180;

	StartScene startScene;

	GameManager gameManager;

	// Use this for initialization
	void Start () {

		startScene = FindObjectOfType<StartScene> ();
		gameManager = FindObjectOfType<GameManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (modeCount == titleEndCount) {
			modeCount = 0;
		}
		modeCount++;
	}
}
