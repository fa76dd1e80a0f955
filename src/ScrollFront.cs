/*
 * Front-lane scroller that swaps to changePrefab at the first wrap after a stage change, without
 * waiting on other lanes.
 */
using UnityEngine;

public class ScrollFront : ScrollBackGround {
    protected override void ScrollEnd()
    {
        rectTransform.position += GetReturnDistance();

        if (canChangeObject)
        {
            FreerunChangeObject();
            canChangeObject = false;
        }
    }

    
}
