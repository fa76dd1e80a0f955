/*
 * Far-lane scroller. After wrapping, element ONE swaps and sets farFirstChangeEnd, and element TWO
 * swaps only after that, then marks farChangeComplete for the near lane.
 */
using UnityEngine;

public class ScrollFar : ScrollBackGround {
    protected override void ScrollEnd()
    {
        rectTransform.position += GetReturnDistance();

        if (canChangeObject)
        {
            switch (elementNum)
            {
                //１こめ
                case ELEMENT_NUM.ONE:
                    stageManager.farFirstChangeEnd = true;
                    FreerunChangeObject();
                    break;

                //２こめ
                case ELEMENT_NUM.TWO:
                    // Element TWO keeps waiting, retrying at each wrap, until element ONE has
                    // swapped.
                    if (stageManager.farFirstChangeEnd)
                    {
                        stageManager.farFirstChangeEnd = false;
                        stageManager.farChangeComplete = true;
                        FreerunChangeObject();
                    }
                    break;
            }
            canChangeObject = false;
        }
    }
}
