/*
 * Shows the assigned button at start only in image-change mode and hides it otherwise.
 */
using UnityEngine;

public class UtinekoButtonChange : MonoBehaviour
{
    [SerializeField] GameObject Button; 
    // Start is called before the first frame update
    void Start()
    {
        if (GameManager.instance.isImageChangeMode)
        {
            Button.SetActive(true);
        }
        else
        {
            Button.SetActive(false);
        }
    }
}
