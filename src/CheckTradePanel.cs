/*
 * Trade confirmation handler that forwards to the first TradeItemPanel found in the scene when the
 * panel starts.
 */
using UnityEngine;

//交易する前に確認パネルを出して、本当に交易ボタンかどうか確認する
public class CheckTradePanel : MonoBehaviour {

    private TradeItemPanel tradePanel;

    void Start()
    {
        tradePanel = FindObjectOfType<TradeItemPanel>();
    }

    public void ExecuteTrade()
    {
        tradePanel.ExecuteTrade();
    }
}
