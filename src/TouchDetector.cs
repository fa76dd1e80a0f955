/*
 * Forwards press and release inputs to TouchManager. An input marked both down and up triggers the
 * start handler first, then the end handler.
 */
using UnityEngine;

public class TouchDetector : MonoBehaviour, IGestureDetector
{
    public void Enqueue(CustomInput currentInput)
    {
        if (currentInput.IsDown)
            TouchManager.Instance.OnTouchStart(currentInput);

        if (currentInput.IsUp)
            TouchManager.Instance.OnTouchEnd(currentInput);
    }
}
