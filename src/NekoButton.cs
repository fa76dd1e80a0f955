/*
 * Selects a neko from its button. The press stores nekoId in PlayerDataManager and switches the
 * main scene to the equipment state. It then refreshes the neko sprites and the profile panel,
 * each found with FindObjectOfType.
 */
using UnityEngine;

public class NekoButton : MonoBehaviour 
{
	RunReadyManager runReadyManager;
	MainSceneManager mainSceneManager;
	public NekoData.NekoId nekoId;
	void Awake()
	{
		// Cached in Awake, so PushButton needs both managers in the scene.
		runReadyManager = FindObjectOfType<RunReadyManager>();
		mainSceneManager = FindObjectOfType<MainSceneManager>();
	}

	public void CheckSelectNeko()
	{
		// Matches against the player's stored neko.
		if( nekoId == PlayerDataManager.Instance.nekoId )
		{
			SetButtonTransform();
		}
	}

	public void PushButton()
	{
		SetButtonID();
		SetButtonTransform();
		
		//ネコ選択状態を装備画面に変更
		mainSceneManager.ChangeMainState(new NMainScene.SelectEquipmentState());

        
		FindObjectOfType<NekoButtonMaker>().ChangeNekoSprite( gameObject );
		FindObjectOfType<NowEquipmentNekoSpriteChanger>().ChangeSprite();
		NekoProfilePanel nekoProfilePanel = FindObjectOfType<NekoProfilePanel>();
		nekoProfilePanel.PanelUpdate();
	}

	public void SetButtonID()
	{
		PlayerDataManager.Instance.SetSelectNeko( nekoId );
	}

	/// <summary>
	/// The body is empty, so calls to it change nothing.
	/// </summary>
	public void SetButtonTransform()
	{

	}
}
