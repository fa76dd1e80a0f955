/*
 * Destroys its object at its first Update, unless GameManager is absent or in debug mode.
 */
using UnityEngine;

public class DebugObject : MonoBehaviour
{
    bool isChecked = false;

    private void Update()
    {
        if (!isChecked)
        {
            isChecked = true;
            if (GameManager.instance == null || GameManager.instance.isDebugMode)
            {
                return;
            }
            Destroy(gameObject);
        }
    }
}
