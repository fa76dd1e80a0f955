/*
 * Button inside a present list entry: PushButton asks PanelManager to open the single-claim
 * explanation panel for the enclosing PresentObject, and SetPresentObject hands that entry to the
 * panel.
 */
using UnityEngine;

public class GetPresentButton : MonoBehaviour {

	private OneGetExplainPanel onegetExplain;

    void Awake()
    {
		GameObject noticeCanvas = GameObject.Find("NoticePanelCanvas");
    }

    public void PushButton()
    {
        PresentObject presentObject = GetComponentInParent<PresentObject>();

		PanelManager panelManager = GameObject.FindObjectOfType<PanelManager>();
		panelManager.MakeOneGetExplainPanel(presentObject);
    }

	public void SetPresentObject()
	{
		PresentObject presentObject = GetComponentInParent<PresentObject>();

		// FindObjectOfType only sees active objects, so an explanation panel must already be open.
		onegetExplain = GameObject.FindObjectOfType<OneGetExplainPanel>();
		onegetExplain.presentObject = presentObject;
	}
}
