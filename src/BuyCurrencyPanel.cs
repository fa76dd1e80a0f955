/*
 * Shop panel that trades fish for other items and shows how many reward movies remain. Start looks
 * up each product's trade data by name, keeping data and productObject aligned by index, and
 * enables a product's button only when the fish count meets its requirement. CheckFishTrade finds
 * a product by name, stores it as nowTradeData and opens a confirmation panel showing the give and
 * require counts, or opens the purchase panel when fish are short. The movie counter is refreshed
 * each time the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCurrencyPanel : TradeItemPanel
{
    [SerializeField, Space(10)]
    private GameObject GetDonyatsuPanelPrefab;

    [SerializeField]
    private Text movieCountText;
    [SerializeField]
    private Button ShowMovieButton;


    [SerializeField]
    private GameObject[] productObject;

    void Start()
    {
        panelManager = FindObjectOfType<PanelManager>();

        Transform[] buttonObj = new Transform[productName.Length];
        // data, productName and productObject share one index, so productObject needs at least as
        // many entries as productName.
        data = new TradeData[productName.Length];
        
        for (int i = 0; i < productName.Length; i++)
        {
            data[i] = ItemTrader.Instance.SearchTradeItem(productName[i]);
            buttonObj[i] = productObject[i].transform;
        }


        // Button states are set here only once, when the panel starts.
        for (int i = 0; i < data.Length; i++)
        {
            //鱼足够就让可以点击
            if (FishManager.Instance.fishCount >= data[i].requireNum)
            {
                productObject[i].GetComponentInChildren<Button>().interactable = true;
            }
            else
            {
                productObject[i].GetComponentInChildren<Button>().interactable = false;
            }
        }
    }

    public void UpdateMovieCountText()
    {
        int max = AdvertisementMovieManager.instance.maxCanPlayMovie;
        // Remaining plays are max minus plays used; for example max 5 with 2 played shows "3 / 5".
        int now = max - AdvertisementMovieManager.instance.countPlayMovie;

        movieCountText.text = now + " / " + max;

        // This method only disables the button and never re-enables it.
        if (now == 0)
        {
            ShowMovieButton.interactable = false;
        }
    }
    /// <summary>
    /// Same as the parameterless overload, but the caller supplies the counts instead of the movie
    /// manager.
    /// </summary>
    public void UpdateMovieCountText(int max , int countPlay)
    {
        int now = max - countPlay;

        movieCountText.text = now + " / " + max;

        if (now == 0)
        {
            ShowMovieButton.interactable = false;
        }
    }

    void OnEnable()
    {
        UpdateMovieCountText();
    }

    public void CreateGetDonyatsuPanel()
    {
        PanelManager panelManager = FindObjectOfType<PanelManager>();
        panelManager.MakeNoticePanel(GetDonyatsuPanelPrefab);
    }

    /// <summary>确认交易的画面 将确认交易画面中的消耗的物品数量以及获得的物品数量填入到生成的面板上</summary>
    /// <param name="requireNum">消费グ数量</param>
    /// <param name="giveNum">获得物品数量</param>
    protected override void SetActiveCheckTrade(int requireNum, int giveNum)
    {
        // The new confirmation panel becomes panelManager.nowOpenPanel, so its Text components can
        // be read right after it is made.
        panelManager.MakeNoticePanel(checkTradePanel);

        //パネルのテキストコンポーネント取得
        Text[] tradeObj = panelManager.nowOpenPanel.GetComponentsInChildren<Text>();

        // Relies on the prefab's Text order: the first Text shows the amount gained and the second
        // the cost.
        tradeObj[0].text = "× " + giveNum.ToString();//獲得オブジェクト
        tradeObj[1].text = "× " + requireNum.ToString();//必要数オブジェクト
    }

    //引数として与えたプロダクト名のデータを元に交易
    public void CheckFishTrade(string productName)
    {

        // The loop does not stop at a match, so every entry whose name matches is handled.
        for (int i = 0; i < data.Length; ++i)
        {
            if (data[i].itemName == productName)
            {
                if (FishManager.Instance.fishCount >= data[i].requireNum)
                {
                    // nowTradeData is set only when the fish count covers the cost.
                    nowTradeData = data[i];
                    SetActiveCheckTrade(data[i].requireNum, nowTradeData.giveItemNum);
                }
                else
                {
                    Debug.Log("鱼不够!!");
                    panelManager.MakeNoticePanel(purchasePanel);
                }
            }
        }
    }
}
