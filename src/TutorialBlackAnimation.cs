/*
 * Forwards MakeNowSection and EndBlackAnimation calls to the scene's TutorialRunGameManager, which
 * is looked up at Start, so these calls must come after Start.
 */
using UnityEngine;

public class TutorialBlackAnimation : AnimationFunction {

	TutorialRunGameManager tutorialRunGameManager;
	// Use this for initialization
	void Start () {
		tutorialRunGameManager = FindObjectOfType<TutorialRunGameManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void MakeNowSection(){
		tutorialRunGameManager.MakeNowSection ();
	}

	public void EndBlackAnimation(){
		tutorialRunGameManager.EndBlackImage ();
	}
}
