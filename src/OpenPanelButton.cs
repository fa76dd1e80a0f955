using UnityEngine;

/// <summary>
/// パネルを開くボタン
/// </summary>
public class OpenPanelButton : MonoBehaviour
{
    [SerializeField]
    private GameObject nextMakePanelPrefab;

    /// <summary>
    /// パネルマネージャ
    /// </summary>
    private PanelManager panelManager;

	// Use this for initialization
	void Start ()
    {
        panelManager = FindObjectOfType<PanelManager>();
	}

    /// <summary>
    /// 遷移先のパネルの呼び出し
    /// </summary>
    public void CallMakePanel()
    {
        panelManager.MakePanel(nextMakePanelPrefab);
    }

    /// <summary>
    /// 遷移先のパネルの呼び出し(アイテムトレードのみ)
    /// </summary>
    public void CallMakeTradePanel()
    {
        panelManager.MakeTradePanel(nextMakePanelPrefab);
    }

	/// <summary>
	/// 遷移先のパネルの呼び出し(宴のはじまりのみ)
	/// </summary>
	public void CallMakeNoticePanel()
	{
		panelManager.MakeNoticePanel(nextMakePanelPrefab);
	}

    /// <summary>
    /// パネルの消去
    /// </summary>
    public void CallDestroyPanel()
    {
        panelManager.destroyPanel();
    }

    private void OnDestroy()
    {
        nextMakePanelPrefab = null;
        Resources.UnloadUnusedAssets();
    }

}
