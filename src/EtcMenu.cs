/*
 * Menu that makes the main menu's buttons unclickable while it is active, restores them when it
 * closes, and closes itself on the Escape key, which is also the Android back key.
 */
using UnityEngine;

public class EtcMenu : MonoBehaviour
{
    private MainMenu mainMenu;

    void Awake()
    {
        mainMenu = FindObjectOfType<MainMenu>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        mainMenu.SetButtonIntreactable(false);
    }

    void OnDisable()
    {
        mainMenu.SetButtonIntreactable(true);
    }

}
