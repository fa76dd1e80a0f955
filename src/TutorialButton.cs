/*
 * Handles button presses during the tutorial. It reads and writes
 * GameManager.instance.tutorialState and asks the scene's PanelManager to swap tutorial panels.
 * The prefabs come either from its own fields or from MainSceneManager. Almost every handler
 * returns at once when the state is TUTORIAL_END, so these buttons do nothing after the tutorial;
 * SendPresentButton and TutorialEndButton have no such check. PanelManager is looked up again on
 * each press and only kept in a field.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialButton : MonoBehaviour {
    [SerializeField]
    GameObject tutorialPanelPrefab;
    [SerializeField]
    GameObject tutorialCloseObject;
    PanelManager panelManager;

    [SerializeField]
    GameManager.TUTORIAL_STATE setTutorialState;
    public const int DONYATUBOU_PRESENT_NUM = 3;
    [SerializeField]
    PresentData presentData;
    int rightBottomButtonCount;
    void Start () {

    }
    public void MakeTutorialNormalPanel()
    {
        if(GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            return;
        }
        panelManager = GameObject.FindObjectOfType<PanelManager>();
        panelManager.MakePanel(tutorialPanelPrefab);
    }
    public void MakeTutorialNorticePanel()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            return;
        }
        panelManager = GameObject.FindObjectOfType<PanelManager>();
        panelManager.MakeNoticePanel(tutorialPanelPrefab);
    }
    public void DestroyTutorialPanel()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            return;
        }
        panelManager = GameObject.FindObjectOfType<PanelManager>();
        panelManager.destroyPanel();
    }
    /// <summary>
    /// Only MAIN_PRESENT and EQUIPMENT open a follow-up panel after closing the current one; any
    /// other state does nothing here.
    /// </summary>
    public void TutorialLeftTopButtonPush()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            return;
        }

        switch (GameManager.instance.tutorialState)
        {
            case GameManager.TUTORIAL_STATE.MAIN_PRESENT:
                this.DestroyTutorialPanel();
                panelManager = GameObject.FindObjectOfType<PanelManager>();
                panelManager.MakeNoticePanel(GameObject.FindObjectOfType<MainSceneManager>().tutorialPanel7Prefab);
                break;

            case GameManager.TUTORIAL_STATE.EQUIPMENT:
                this.DestroyTutorialPanel();
                panelManager = GameObject.FindObjectOfType<PanelManager>();
                panelManager.MakeNoticePanel(GameObject.FindObjectOfType<MainSceneManager>().tutorialEquipmentPanelPrefab6_7);
                break;
        }
    }

    /// <summary>
    /// Each press first closes the current panel. rightBottomButtonCount then walks the equipment
    /// step: the first press shows panel 5, the second shows panel 6_7, and the third sets
    /// FREERUN_END. That new state makes further presses return early. The counter belongs to this
    /// instance and is never reset.
    /// </summary>
    public void TutorialRightBottomButtonPush()
    {
        if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.EQUIPMENT)
        {
            return;
        }
        this.DestroyTutorialPanel();
        switch (rightBottomButtonCount)
        {
            case 0:
                panelManager = GameObject.FindObjectOfType<PanelManager>();
                panelManager.MakeNoticePanel(GameObject.FindObjectOfType<MainSceneManager>().tutorialEquipmentPanelPrefab5);
                rightBottomButtonCount++;
                break;

            case 1:
                panelManager = GameObject.FindObjectOfType<PanelManager>();
                panelManager.MakeNoticePanel(GameObject.FindObjectOfType<MainSceneManager>().tutorialEquipmentPanelPrefab6_7);
                rightBottomButtonCount++;
                break;

            case 2:　//　プレゼントボタンへ
                GameManager.instance.tutorialState = GameManager.TUTORIAL_STATE.FREERUN_END;            
                break;
        }    
    }

    public void PushTutorialNagayaButton()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            return;
        }
        this.DestroyTutorialPanel();
        // Goes through MainSceneManager's own MakeTutorialNorticePanel rather than calling
        // PanelManager directly.
        GameObject.FindObjectOfType<MainSceneManager>().MakeTutorialNorticePanel(GameObject.FindObjectOfType<MainSceneManager>().tutorialPanel9Prefab);
    }
    public void TutorialEquipmentButtonPush()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            return;
        }
        this.DestroyTutorialPanel();
        panelManager = GameObject.FindObjectOfType<PanelManager>();
        panelManager.MakeNoticePanel(GameObject.FindObjectOfType<MainSceneManager>().tutorialEquipmentPanelPrefab3);
    }

    public void TutorialPresentButtonPush()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            return;
        }

        GameObject obj = GameObject.Find("MainSceneManager");
        MainSceneManager main = obj.GetComponent<MainSceneManager>();
    }

    /// <summary>
    /// Stores the state chosen in the inspector, so each button instance can advance the tutorial
    /// to its own step.
    /// </summary>
    public void SetTutorialState()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            return;
        }
        GameManager.instance.tutorialState = setTutorialState;        
    }

    public void TutorialObjectClose()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            return;
        }
        tutorialCloseObject.SetActive(false);
    }

    public void SendPresentButton()
    {
        // Stamps the present with today's local date at midnight before adding it to PresentStock.
        presentData.presentDate = System.DateTime.Today;
        PresentStock.instance.AddPresent(presentData);
    }

    // 立ち絵チュートリアル終了
    public void TutorialEndButton()
    {
        // The state is set to TUTORIAL_END first, so any handler run afterwards returns early.
        // Then the saved TutorialState key is set to 1, GameManager checks the tutorial end, and
        // the LoginBonus scene is loaded with 0.6 as the second argument.
        GameManager.instance.tutorialState = GameManager.TUTORIAL_STATE.TUTORIAL_END;
        presentData.presentDate = System.DateTime.Today;
        PresentStock.instance.AddPresent(presentData);
        SaveManager.Instance.SetInt("TutorialState", 1);
        GameManager.instance.CheckTtorialEnd();
        GameManager.instance.LoadScene("LoginBonus",0.6f);
    }
}
