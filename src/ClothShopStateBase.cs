/*
 * Base for the clothing shop states. Each state finds the scene's ClothShopSceneManager when it is
 * constructed and overrides only the animation and button hooks it needs, while the others stay
 * no-ops. CheckMenuPanel lets a button listener stop early: if a menu panel is open it closes it
 * and returns true, and otherwise it unloads unused assets and returns false.
 */
using UnityEngine;

public abstract class ClothShopStateBase : IMainSceneState, IClothShopSceneAnimController
{
    protected const string paramIn = "isIn";
    protected const string paramOut = "isOut";

    protected ClothShopSceneManager manager;

    public ClothShopStateBase()
    {
        manager = GameObject.FindObjectOfType<ClothShopSceneManager>();
    }

    ~ClothShopStateBase()
    {
        manager = null;
    }

    public abstract void StartAnimation();

    public virtual void SetButtonParam() { }

    public virtual void PlaySelectRarityAnimation() { }

    public virtual void PlaySelectEquipmentAnimation() { }

    public virtual void LeftTopButtonListener() { }

    public virtual void RightBottomBigButtonListener() { }

    public virtual void RightBottomSmallButtonListener() { }

    public virtual void SetReturnMainMode() { }

    public virtual int GetImageId() { return 0; }

    protected bool CheckMenuPanel()
    {
        PanelManager panelManager = GameObject.FindObjectOfType<PanelManager>();
        bool panelOpenCheck = panelManager.PanelOpenCheck();
        // During the EQUIPMENT tutorial an open panel is treated as closed, so the listener
        // carries on with its normal action.
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.EQUIPMENT)
        {
            panelOpenCheck = false;
        }
        if (panelOpenCheck)
        {
            panelManager.destroyPanel();
        }
        else
        {
            Resources.UnloadUnusedAssets();
        }
        return panelOpenCheck;
    }
}
