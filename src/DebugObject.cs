/*
 * Destroys its object once isChecked is true, unless GameManager is absent or in debug mode.
 */
using UnityEngine;

public class DebugObject : MonoBehaviour
{
    bool isChecked = false;

    private void Update()
    {
        if (isChecked)
        {
            if (GameManager.instance == null || GameManager.instance.isDebugMode)
            {
                return;
            }
            Destroy(gameObject);
        }
    }
}
