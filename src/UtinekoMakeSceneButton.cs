/*
 * Button handlers for the cat-making scene, each finding the scene's managers at the moment it is
 * called. Making a cat saves the data, charges either currency or one image-change ticket, and
 * starts a white fade whose callback opens the end panel. The check methods decide beforehand
 * whether the notice panel or the currency-empty panel appears. ReturnFadeIn goes back one step:
 * it closes an open panel, leaves the scene from silhouette selection, or closes the element panel
 * and switches panels.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UtinekoMakeSceneButton : MonoBehaviour
{
    // シルエット選択
    public void ChoiceSilhouette()
    {
        EventSystem currentEvent = GameObject.FindObjectOfType<EventSystem>();
        // Input is disabled here and switched back on at the end of FadeEndtoChangePanel, which
        // runs immediately afterwards.
        currentEvent.enabled = false;
        FadeEndtoChangePanel();
    }

    /// <summary>
    /// ねこの初期要素数字を渡す
    /// </summary>
    /// <param name="nekoNum"></param>
    public void GetUtinekoDefaultElement(int nekoNum)
    {

        UtinekoMakeSceneManager utinekoMakeSceneManager = GameObject.FindObjectOfType<UtinekoMakeSceneManager>();
    }

    public void ReturnFadeIn()
    {
        PanelManager panelManager = GameObject.FindObjectOfType<PanelManager>();
        bool panelState = panelManager.PanelOpenCheck();
        if (panelState)
        {
            panelManager.destroyPanel();
        }
        else
        {
            UtinekoMakeSceneManager manager = GameObject.FindObjectOfType<UtinekoMakeSceneManager>();
            switch (manager.mode)
            {
                // シルエット選択画面
                case NUtinekoMakeSceneManager.MODE.SILHOUETTE:
                    EventSystem currentEvent = GameObject.FindObjectOfType<EventSystem>();
                    currentEvent.enabled = false;
                    GetComponent<MoveSceneButton>().MoveScene();
                    // Image-change mode is cleared on leaving, so UtinekoButtonChange hides its
                    // button on the next visit.
                    GameManager.instance.isImageChangeMode = false;
                    break;
                // 要素選択画面                  
                case NUtinekoMakeSceneManager.MODE.ELEMENT:
                    EventSystem eventSystem = GameObject.FindObjectOfType<EventSystem>();
                    eventSystem.enabled = false;
                    ChoiceElementPanel choiceElementPanel = GameObject.FindObjectOfType<ChoiceElementPanel>();
                    // The close animation plays only if FindObjectOfType finds an active panel,
                    // while the selection reset below goes through the manager's reference, which
                    // GetComponent reaches even when the panel is inactive.
                    if (choiceElementPanel != null)
                    {
                        choiceElementPanel.PlayCloseAnim();
                    }
                    FadeEndtoChangePanel();
                    manager.choiceElementPanel.GetComponent<ChoiceElementPanel>().SelectButtonInitialize();
                    break;
                // 値段足りないパネルから戻った時の処理               
                case NUtinekoMakeSceneManager.MODE.END:
                    break;
            }

        }
    }

    /// <summary>
    /// パネルが開いていた時の処理
    /// </summary>
    private void FadeEndtoChangePanel()
    {
        UtinekoMakeSceneManager manager = GameObject.FindObjectOfType<UtinekoMakeSceneManager>();
        manager.ChengePanel();
        EventSystem currentEvent = GameObject.FindObjectOfType<EventSystem>();
        currentEvent.enabled = true;
    }

    // どにゃってぬにゃった時
    public void DecideUtinekoMake()
    {
        UtinekoMakeSceneManager manager = GameObject.FindObjectOfType<UtinekoMakeSceneManager>();
        manager.SaveUtinekoData();
        UtinekoManager utinekoManager = GameObject.FindObjectOfType<UtinekoManager>();
        // The cost is taken by adding its negative, after the cat data has already been saved.
        PurchasableCurrencyManager.instance.AddCurrency(-utinekoManager.makeRequireDonyatubou);
        WhiteOutStart();
    }

    public void ImageDecideUtinekoMake()
    {
        UtinekoMakeSceneManager manager = GameObject.FindObjectOfType<UtinekoMakeSceneManager>();
        manager.SaveUtinekoData();
        // An image change spends one image-change ticket instead of currency.
        OtherItemDataManager.Instance.AddItemData(OtherItemData.OTHER_ITEM_KIND.OTHER_ITEM_IMAGE_TICKET, -1,true);
        WhiteOutStart();
    }
    /// <summary>
    /// ホワイトアウト完了時の処理
    /// </summary>
    void FadeEndWhiteOut()
    {
        UtinekoMakeSceneManager manager = GameObject.FindObjectOfType<UtinekoMakeSceneManager>();
        manager.EndPanelOpen();
    }

    private void WhiteOutStart()
    {
        // FadeEndWhiteOut is passed as the callback of StartWhiteFade, using the manager's
        // fadeTime.
        FadeManager.instance.StartWhiteFade(GameObject.FindObjectOfType<UtinekoMakeSceneManager>().fadeTime, FadeEndWhiteOut);
    }

    // 通貨が足りているかの確
    public void CanBuyCheck()
    {
        UtinekoManager utinekoManager = GameObject.FindObjectOfType<UtinekoManager>();
        UtinekoMakeSceneManager manager = GameObject.FindObjectOfType<UtinekoMakeSceneManager>();

        // ねこ生成に必要な通過があるかどうか
        if (PurchasableCurrencyManager.instance.currencyCount < utinekoManager.makeRequireDonyatubou)
        {
            manager.MakeDonyatuEmptyPanel();
        }
        else
        {
            this.GetComponent<OpenPanelButton>().CallMakeNoticePanel();
        }
    }

    public void CanImageChangeCheck()
    {
        // Image changes skip the currency check, so this always opens the notice panel.
        this.GetComponent<OpenPanelButton>().CallMakeNoticePanel();
    }
}
