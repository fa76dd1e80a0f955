/*
 * Near-lane scroller. Element ONE swaps only once the far lane reports farChangeComplete, and
 * element TWO swaps after element ONE, then clears both flags.
 */
using UnityEngine;

public class ScrollNear : ScrollBackGround
{
    protected override void ScrollEnd()
    {
        rectTransform.position += GetReturnDistance();

        if (canChangeObject)
        {
            switch (elementNum)
            {
                //１こめ
                case ELEMENT_NUM.ONE:
                    if (stageManager.farChangeComplete)
                    {
                        stageManager.nearChageComplete = true;
                        FreerunChangeObject();
                    }
                    break;

                //２こめ
                case ELEMENT_NUM.TWO:
                    if (stageManager.nearChageComplete)
                    {
                        stageManager.nearChageComplete = false;
                        // Clearing farChangeComplete as well returns the shared sequence to its
                        // start, so the next round must begin again with far element ONE.
                        stageManager.farChangeComplete = false;
                        FreerunChangeObject();
                    }
                    break;

                default:
                    break;
            }

            canChangeObject = false;
        }
    }

    
}
