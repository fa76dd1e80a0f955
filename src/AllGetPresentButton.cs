/*
 * Claims every present shown in the list at once: each PresentObject under the PresentButtonMaker
 * object applies its present, then the matching stock entries are removed and the list objects
 * destroyed.
 */
using UnityEngine;

public class AllGetPresentButton : MonoBehaviour {

	private PresentObjectMaker objectMaker;

	public void PushButton()
	{
		AllGetPresent();
	}

	private void AllGetPresent()
	{
		GameObject presentButtonMaker = GameObject.Find("PresentButtonMaker");
		objectMaker = presentButtonMaker.GetComponent<PresentObjectMaker>();
		Transform content = objectMaker.transform;

		// Stock removal below uses the same index range, 0 to childCount-1, as these children.
		for(int count = 0;count < content.childCount;count++)
		{
			PresentObject po = content.GetChild(count).GetComponent<PresentObject>();
			po.ReflectPresent();
		}

		//reverseでリストに残った順番で開始する

		for(int count = (content.childCount-1);0 <= count ;count--)
		{
			PresentStock.instance.DestroyPresent(count);
		}

		objectMaker.Destroy();
	}

}
