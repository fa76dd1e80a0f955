/*
 * Trade list paid in the purchasable currency. At Start, each content child i is paired with
 * productName[i] and shows its give and require counts. CheckDonyatsuTrade either stores the
 * chosen trade and opens a confirmation panel or opens the purchase panel, and ExecuteTrade then
 * hands the stored trade to ItemTrader.
 */
using UnityEngine;
using UnityEngine.UI;

public class TradeItemPanel : MonoBehaviour {

	[SerializeField]
 	protected string[] productName;
	[SerializeField]
	private Transform content;

    /// <summary> 表示する位置調整 </summary>
    [SerializeField]
    private Vector3 SetContentTopPos;


	private Text[] DonyatsubouText;

    public GameObject checkTradePanel;
    public GameObject purchasePanel;

    protected TradeData[] data;

    protected TradeData nowTradeData;

    protected PanelManager panelManager;

	void Start () {
        panelManager = Object.FindObjectOfType<PanelManager>();
        
		Transform[] items = new Transform[content.childCount];
		data = new TradeData[content.childCount];

		// productName needs at least content.childCount entries, in the same order as the
		// children.
		for (int i = 0; i < content.childCount; i++)
		{
			data[i] = ItemTrader.Instance.SearchTradeItem( productName[i] );

			items [i] = content.GetChild (i);

			Text tradeCountText = items [i].Find ("Text/TradeCountText").GetComponent<Text> ();
			Text requireDonyaText = items [i].Find ("Text/RequireDonyaText").GetComponent<Text> ();


			tradeCountText.text = "× " + data [i].giveItemNum.ToString ();
			requireDonyaText.text = "× " + data [i].requireNum.ToString ();
		}
    }

    private void OnEnable()
    {
        // Resets the first child under the first RectMask2D to SetContentTopPos each time the
        // panel is shown.
        Transform content = GetComponentInChildren<RectMask2D>().transform;
        content.GetChild(0).localPosition = SetContentTopPos;

    }
    // Update is called once per frame
    void Update () {
	
	}

    public void CheckDonyatsuTrade(string productName)
    { 
		for (int i = 0; i < data.Length; i++)
		{
			if (data[i].itemName == productName)
			{
                // Equal counts pass: with 10 currency and a requirement of 10, the confirmation
                // opens.
                if(PurchasableCurrencyManager.instance.currencyCount >= data[i].requireNum)
                {
                    nowTradeData = data[i];
                    SetActiveCheckTrade(data[i].requireNum , data[i].giveItemNum);
                }
                else
                {
                    Debug.Log("甜喵棒不够!!");
                    panelManager.MakeNoticePanel(purchasePanel);
                }
			}
		}
    }
    /// <summary> 交换确认panel的表示 </summary>
    protected virtual void SetActiveCheckTrade(int requireNum,int giveNum)
	{
        panelManager.MakeNoticePanel(checkTradePanel);
		// Relies on the confirmation panel's first two Text components, in hierarchy order, being
		// the give count and the required count.
		Text[] texts = panelManager.nowOpenPanel.GetComponentsInChildren<Text> ();
		texts [0].text = "× " + giveNum.ToString ();
		texts [1].text = requireNum.ToString (); 
	}

    /// <summary> 与其它地方执行连接 </summary>
    public void ExecuteTrade()
    {
		Debug.Log( "甜喵棒" + nowTradeData.requireNum + "个将被消费");
		Debug.Log( "鱼" + nowTradeData.giveItemNum + "个已获取");
        // nowTradeData is set only by a successful CheckDonyatsuTrade, so that call must come
        // first.
        ItemTrader.Instance.TradeItem(nowTradeData.itemName);
    }
}
