/*
 * SetUp sets the parent RectTransform's anchored x to minus this object's local x and keeps y; a
 * local x of 40 gives -40.
 */
using UnityEngine;

public class CheckeCursor : MonoBehaviour
{
	void OnEnable()
	{
	}


    public void SetUp() {
		RectTransform rectTr = transform.parent.GetComponent<RectTransform>();
		Vector2 position;
		position= new Vector2();
		position.x = rectTr.anchoredPosition.x;
        position.x -= (transform.localPosition.x + rectTr.anchoredPosition.x);
		position.y = rectTr.anchoredPosition.y; 

        rectTr.anchoredPosition = position;

    }



}
