/*
 * Forwards only drag inputs to the shared TouchManager's OnDrag.
 */
using UnityEngine;

public class DragDetector : MonoBehaviour, IGestureDetector
{

    public void Enqueue(CustomInput currentInput)
    {
        if (currentInput.IsDrag)
            TouchManager.Instance.OnDrag(currentInput);
    }
}
