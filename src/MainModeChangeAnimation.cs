/*
 * Public parameterless methods that forward to the scene's MainSceneManager, passing "isIn" or
 * "isOut" to choose the direction of the item, neko or utineko panel move. The manager is located
 * in Start, so these methods must not be called before Start has run.
 */
using UnityEngine;

public class MainModeChangeAnimation : MonoBehaviour
{
    private MainSceneManager manager;
    private void Start()
    {
        manager = FindObjectOfType<MainSceneManager>();
    }
    public void ButtonChange()
    {
        manager.SwitchButtonActive();
    }

    public void ItemPanelInAnimation()
    {
        manager.ItemPanelIn("isIn");
    }
    public void ItemPanelOutAnimation()
    {
        manager.ItemPanelIn("isOut");
    }

    public void NekoPanelInAnimation()
    {
        manager.NekoPanelMoveStart("isIn");
    }
    public void NekoPanelOutAnimation()
    {
        manager.NekoPanelMoveStart("isOut");
    }

    public void UtinekoPanelInAnimation()
    {
        int utinekoPanelKind = 7;
        manager.SetAnimationFlagOn(utinekoPanelKind, "isIn");
    }
    public void UtinekoPanelOutAnimation()
    {
        int utinekoPanelKind = 7;
        manager.SetAnimationFlagOn(utinekoPanelKind, "isOut");
    }
}
