/*
 * Two entry points for the utineko feature. Each checks a condition in UtinekoManager and either
 * proceeds or opens a notice through the OpenPanelButton on the matching button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveUtinekoPanel : MonoBehaviour {

	[SerializeField]
	private Button _moveSelectUtinekoButton;

	[SerializeField]
	private Button _moveUtinekoMakeSceneButton;

	public void MoveUtinekoState()
	{
		// With stock available, the footer ticket counter is shown and the main scene switches to
		// utineko selection.
		if( UtinekoManager.Instance.UtinekoStockCount > 0 )
		{
			GameObject obj = GameObject.Find("FooterCanvas/SmallButton").transform.Find("ImageTicketNum").gameObject;
			obj.SetActive(true);
			MainSceneManager mainSceneManager = GameObject.FindObjectOfType<MainSceneManager>();
			mainSceneManager.ChangeMainState( new SelectUtinekoState() );
		}
		else
		{
			OpenPanelButton button = _moveSelectUtinekoButton.GetComponent<OpenPanelButton>();
			button.CallMakeNoticePanel();
		}
	}

	public void MoveUtinekoMakeScene()
	{
		
		if(UtinekoManager.Instance.IsCanMakeSpaceUtineko())
		{
			// The return mode is set before MoveScene so it is already in place for the scene
			// change.
			GameManager.instance.returnMainMode = GameManager.RETURN_MAIN_MODE.NAGAYA_TO_MAIN;
			MoveSceneButton button = _moveUtinekoMakeSceneButton.GetComponent<MoveSceneButton>();
			button.MoveScene();
		}
		else
		{
			OpenPanelButton button = _moveUtinekoMakeSceneButton.GetComponent<OpenPanelButton>();
			button.CallMakeNoticePanel();
		}
	}
}
