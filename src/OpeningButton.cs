/*
 * Forwards opening-screen buttons, either ending the current sprite in OpeningManager or setting
 * the tutorial state to its run stage.
 */
using UnityEngine;

public class OpeningButton : MonoBehaviour 
{
	OpeningManager openingManager;

	private void Start()
	{
		openingManager = FindObjectOfType<OpeningManager>();
	}


	public void NextButtonFirst()
	{
		//遷移する画面
		openingManager.SpriteEnd(0);
	}

	public void TutorialRunStart()
	{
		GameManager.instance.SetTutorialState( GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME );
	}
}
