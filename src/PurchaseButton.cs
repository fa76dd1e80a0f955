/*
 * Opens the purchase confirmation panel with this button's currency amount, yen price and item
 * key.
 */
using UnityEngine;

public class PurchaseButton : MonoBehaviour
{

	[SerializeField]
	string purchaseKey; //購入できるアイテムの名前

	[SerializeField]
	int donyatsuCount; //ドンヤツの数

	[SerializeField]
	int requireYen; //必要な金額


	//押された処理
	public void PushButton()
	{
		//課金パネルを出す
		PanelManager panelManager = FindObjectOfType<PanelManager>();
		panelManager.MakeCheckDonyatsuPanel(donyatsuCount, requireYen, purchaseKey);
	}
}
