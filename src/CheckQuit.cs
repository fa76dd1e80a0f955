/*
 * Quit confirmation panel: closing it removes the top panel and clears MainMenu's open flag so the
 * back key can open it again; confirming exits the application.
 */
using UnityEngine;

public class CheckQuit : MonoBehaviour {
    private MainMenu mainMenu;
    private PanelManager manager;

    void Awake()
    {
        mainMenu = FindObjectOfType<MainMenu>();
    }

    public void DestroyObj()
    {
        manager = FindObjectOfType<PanelManager>();
        manager.destroyPanel();
        mainMenu.isOpenQuit = false;
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
