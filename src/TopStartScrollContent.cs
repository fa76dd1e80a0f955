/*
 * Scrolls its ScrollRect to the top both on enable and in Start, so it reopens at the top each
 * time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopStartScrollContent : MonoBehaviour{
    private void OnEnable()
    {
        ScrollRect scroll = GetComponent<ScrollRect>();
        scroll.verticalNormalizedPosition = 1.0f;
    }
    void Start () {
        ScrollRect scroll = GetComponent<ScrollRect>();
        scroll.verticalNormalizedPosition = 1.0f;
    }
}
