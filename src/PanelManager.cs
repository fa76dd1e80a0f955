/*
 * Keeps a stack of open UI panels as a chain linked through MenuPanel next and prev fields. Each
 * Make method creates a prefab under the normal or notice parent, records it as the deepest panel
 * when none was open, links it after the current top, then disables the top-right button, swaps
 * the top-left sprite in the main scene and updates the banner. destroyPanel removes the top
 * panel, while destroyTradePanel unlinks the single trade panel wherever it sits in the chain. A
 * banner is shown only while the top panel has an EtcPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelManager : MonoBehaviour
{
    public enum SCENE_STATE
    {
        MAIN,
        CAPSULE,
        RESULT,
        UTINEKO_MAKE,
        CLOTH_SHOP
    };

    /// <summary>
    /// Decides which scenes let the top-right button be switched and whether the top-left sprite
    /// changes.
    /// </summary>
    [SerializeField]
    private SCENE_STATE state;

    /// <summary>
    /// Top of the chain; null when no panel is open.
    /// </summary>
    private GameObject _nowOpenPanel = null;
    /// <summary>
    /// Bottom of the chain, set only when a panel opens onto an empty chain.
    /// </summary>
    private GameObject _mostDeepPanel = null;

    [SerializeField]
    private GameObject parentObject = null;
    [SerializeField]
    private GameObject noticePanelParent = null;

    [SerializeField, Space(10)]
    private GameObject leftTopButton = null;
    [SerializeField]
    private GameObject rightTopButton = null;
    [SerializeField]
    private Sprite leftTopButtonChangeSprite;

    [SerializeField]
    private GameObject fishEmptyPanelPrefab;
    [SerializeField]
    private GameObject OneGetExplainPrefab;
    [SerializeField]
    private GameObject GetDonyatsuPrefab;
    [SerializeField]
    private GameObject heartEmptyPrefab;
    [SerializeField]
    private GameObject checkBuyDonyatsuPrefab;

    /// <summary>
    /// At most one trade panel exists at a time.
    /// </summary>
    [SerializeField]
    private GameObject tradePanel;

    public GameObject nowOpenPanel
    {
        get
        {
            return _nowOpenPanel;
        }
    }

    //プレハブを生成してパネルに設定
    public void MakePanel(GameObject prefab)
    {
        GameObject makePanel = Instantiate(prefab);
        makePanel.transform.SetParent(parentObject.transform, false);

        // An empty chain means the new panel is also the bottom.
        if (_nowOpenPanel == null)
        {
            _mostDeepPanel = makePanel;
        }

        PanelDateSet(makePanel);

        ButtonUpdateToOpen();
        BannarUpdate();
    }

    public void MakeNoticePanel(GameObject prefab)
    {
        GameObject makePanel = Instantiate(prefab);
        makePanel.transform.SetParent(noticePanelParent.transform, false);

        if (_nowOpenPanel == null)
        {
            _mostDeepPanel = makePanel;
        }

        PanelDateSet(makePanel);

        ButtonUpdateToOpen();
        BannarUpdate();
    }

    public void MakeTradePanel(GameObject prefab)
    {
        // Any existing trade panel is removed before the new one is linked, so the chain never
        // holds two.
        if (tradePanel != null) destroyTradePanel();

        GameObject makePanel = Instantiate(prefab);
        makePanel.transform.SetParent(parentObject.transform, false);

        if (_nowOpenPanel == null)
        {
            _mostDeepPanel = makePanel;
        }

        tradePanel = makePanel;

        PanelDateSet(makePanel);

        ButtonUpdateToOpen();
        BannarUpdate();
    }

    //ネクスト・プリヴを作る
    private void PanelDateSet(GameObject obj)
    {
        // The new panel's MenuPanel is linked after the current top and then becomes the top; the
        // first panel in the chain gets a null prev.
        MenuPanel instanceMeneuData = obj.GetComponent<MenuPanel>();
        if (_nowOpenPanel != null)
        {
            MenuPanel lastMenuData = _nowOpenPanel.GetComponent<MenuPanel>();
            lastMenuData.next = instanceMeneuData;
            instanceMeneuData.prev = lastMenuData;
        }
        else
        {
            instanceMeneuData.prev = null;
        }
        if (instanceMeneuData == null)
        {
            Debug.Log("nextPanelがありません");
        }
        _nowOpenPanel = obj;
    }

    public void destroyPanel()
    {
        GameObject obj = _nowOpenPanel;
        MenuPanel instanceMenuData = obj.GetComponent<MenuPanel>();
        // A null prev means this was the only panel, so the chain becomes empty; otherwise the
        // previous panel becomes the top.
        if (instanceMenuData.prev == null)
        {
            _nowOpenPanel = null;
        }
        else
        {
            _nowOpenPanel = instanceMenuData.prev.gameObject;
        }
        Destroy(obj);
        obj = null;

        ButtonUpdateToClose();
        BannarUpdate();
    }

    public void destroyTradePanel()
    {
        GameObject obj = tradePanel;
        MenuPanel instanceMenuData = obj.GetComponent<MenuPanel>();

        // With no link on either side, the trade panel was alone, so both ends are cleared.
        if (instanceMenuData.prev == null && instanceMenuData.next == null)
        {
            //必要素数が１つの時
            _nowOpenPanel = null;
            _mostDeepPanel = null;
        }
        else if (_mostDeepPanel == tradePanel)
        {
            //もしトレードパネルは最深部に開いていたら処理
            _mostDeepPanel = instanceMenuData.next.gameObject;
            instanceMenuData.next.prev = instanceMenuData.prev;
        }
        else if (_nowOpenPanel == tradePanel)
        {
            //もしトレードパネルは最上部なら処理
            _nowOpenPanel = instanceMenuData.prev.gameObject;
            instanceMenuData.prev.next = instanceMenuData.next;
        }
        else
        {
            //どちらでもなければ、ふつーに処理
            if (instanceMenuData.prev != null)
            {
                // In the middle, the two neighbours are linked to each other.
                instanceMenuData.prev.next = instanceMenuData.next;
            }
            if (instanceMenuData.next != null)
            {
                instanceMenuData.next.prev = instanceMenuData.prev;
            }
        }

        Destroy(tradePanel);
        // Cleared so that MakeTradePanel does not try to destroy it again.
        tradePanel = null;

        ButtonUpdateToClose();
        BannarUpdate();
    }

    //パネルが開かれているかどうかチェック
    public bool PanelOpenCheck()
    {
        bool flag = false;
        //パネルが開かれているなら
        if (_nowOpenPanel != null)
        {
            flag = true;
        }
        return flag;
    }

    //右上のボタンを状態に応じて切り替える
    private void RightTopButtonChange(bool val)
    {
        // Only MAIN, CAPSULE and UTINEKO_MAKE switch the button; RESULT and CLOTH_SHOP leave it
        // unchanged.
        switch (state)
        {
            case SCENE_STATE.MAIN:
            case SCENE_STATE.CAPSULE:
            case SCENE_STATE.UTINEKO_MAKE:
                rightTopButton.GetComponent<Button>().interactable = val;
                Debug.Log("菜单键Interactable[" + val + "]");
                break;
            // 现在只有在这三个界面菜单设置的键才可以点！
        }
    }
    public void ButtonUpdateToOpen()
    {
        RightTopButtonChange(false);

        if (state == SCENE_STATE.MAIN)
        {
            leftTopButton.GetComponent<Image>().sprite = leftTopButtonChangeSprite;
        }
    }
    public void ButtonUpdateToClose()
    {
        // Buttons are restored only once every panel is closed, and the top-right button stays
        // disabled during the capsule toy and equipment tutorial steps.
        if (PanelOpenCheck() == false)
        {
            if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.CAPSULE_TOY_START && 
                GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.EQUIPMENT)
            {
                RightTopButtonChange(true);
            }
            if (state == SCENE_STATE.MAIN)
            {
                leftTopButton.GetComponent<MainModeChangeButton>().SpriteUpdate();
            }
        }
    }

    IEnumerator OnRightTopButton()
    {
        // Re-enables the top-right button after a 0.1 second wait.
        yield return new WaitForSeconds(0.1f);

        Debug.Log("菜单键Interactable[ON]");
        Button button = rightTopButton.GetComponent<Button>();
        button.interactable = true;
    }

    //魚なくても日替わりクーポン特別スペシャル☆グッド☆リラックス…を買うときに出せる奴
    public void MakeFishEmptyPanel()
    {
        MakeNoticePanel(fishEmptyPanelPrefab);
    }

    public void MakeOneGetExplainPanel(PresentObject parent)
    {

        // Same steps as MakeNoticePanel, then the present is handed to the new panel's
        // OneGetExplainPanel.
        GameObject makePanel = Instantiate(OneGetExplainPrefab);
        makePanel.transform.SetParent(noticePanelParent.transform, false);

        if (_nowOpenPanel == null)
        {
            _mostDeepPanel = makePanel;
        }

        PanelDateSet(makePanel);

        ButtonUpdateToOpen();
        BannarUpdate();

        makePanel.GetComponent<OneGetExplainPanel>().SetPresentData(parent);

    }

    public void MakeDonyatsuPanel()
    {
        MakeNoticePanel(GetDonyatsuPrefab);
    }

    public void MakeHeartEmptyPanel()
    {
        MakeNoticePanel(heartEmptyPrefab);
    }

    public void MakeCheckDonyatsuPanel(int donyatsuCount, int requireYen, string purchaseKey)
    {
        MakeNoticePanel(checkBuyDonyatsuPrefab);

        // Right after MakeNoticePanel the new panel is the top, so _nowOpenPanel is the purchase
        // check panel.
        _nowOpenPanel.GetComponent<CheckBuyDonyatsuPanel>().SetUpPanel(donyatsuCount, requireYen, purchaseKey);
    }

    private void BannarUpdate()
    {
        if (CheckShowBanner())
        {
            Debug.Log("打开banner");
            AdfurikunManager.instance.ShowBannerAd(0);
        }
        else
        {
            Debug.Log("关闭banner");
            AdfurikunManager.instance.HideBannerAd(0);
        }
    }

    private bool CheckShowBanner()
    {
        // The banner shows only while a panel is open and the top one has an EtcPanel component;
        // otherwise it is hidden.
        if (_nowOpenPanel == null) return false;
        if (_nowOpenPanel.GetComponent<EtcPanel>() == null) return false;

        return true;
    }
}
