/*
 * Handles actions on the pre-run screen. GoRunGame first requires stamina and no fade in progress.
 * It then builds the neko parameters from the current equipment and the selected items, and takes
 * the item total from fish. Finally it spends one stamina, resets item use, starts the run BGM and
 * loads FreeRun. The other methods reset the price total, cancel every ItemButton, or refresh the
 * item button makers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainButton : MonoBehaviour{

//	設定ボタンの処理
//	装備切替処理
	RunReadyManager runReadyManager;
	
	void Start()
	{
		runReadyManager = FindObjectOfType<RunReadyManager>();
	}

	bool IsUseItem (int ItemID)
	{
		bool flag = false;
		// isUse is indexed by item id, so ItemID must lie within that array.
		if(runReadyManager.isUse[ItemID])
		{
			flag = true;
			return flag;
		}
		return flag;
	}

	public void SetNekoParamFlag()
	{
		var equipmentData = EquipmentDataManager.Instance.GetNowEquipmentData();
		var obj = equipmentData.gameObject;
		EquipmentManager.instance.ConvertNekoParamEquipment( obj );

		//ここにバリア装備を判別して、走り方を変更する
		var nekoParam = EquipmentManager.instance.NekoParam;
		nekoParam.RideAnim = equipmentData.GetAnimatorRun();
		var nekoAnimator = equipmentData.GetAnimatorRunSub();
		if( nekoAnimator != null )
		{
			nekoParam.RideAnimSub = nekoAnimator;
		}

		// Each index is cast both to an item kind and to a SKILL_LIST entry, so the first item
		// kinds must share the skill list's order. Skills already valid from equipment stay as
		// they are. Any other skill becomes valid only if its item is selected.
		for(int i = 0; i < (int)ItemData.ITEM_KIND.ITEM_EQUIPMENT_KIND_MAX; i++)
		{
			if(!nekoParam.IsValidSkill((NSkillAndParameter.SKILL_LIST)i))
			{
				nekoParam.SetValidStateSkill((NSkillAndParameter.SKILL_LIST)i, IsUseItem(i));
			}
		}
		//レベルアップ装備のは別でやる
		//パーフェクトガードとレベルアップのところだけ加算させる
		if(runReadyManager.isUse[(int)ItemData.ITEM_KIND.ITEM_GUARD])
		{
			int param = (int)nekoParam.GetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_PERFECT_GUARD);
			nekoParam.SetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_PERFECT_GUARD, param + 1);
		}
	}

	public void TotalItemPriceInit()
	{
		runReadyManager.totalItemPrice = 0;
	}

	//アイテム値段決定
	public void TotalItemPriceDecide()
	{
		// Spending is an AddFish call with a negative amount.
		FishManager.Instance.AddFish(-runReadyManager.totalItemPrice);
	}
	public void BackItem() 
	{
		ItemButton[] itemButtons = FindObjectsOfType<ItemButton>();

		//使用アイテムを全てキャンセル
		foreach(var item in itemButtons)
		{
			item.BackItem();
		}
	}

	public void UpdateItemButton()
	{
		var itemButtonMaker = FindObjectsOfType<ItemButtonMaker>();
		for(int i = 0; i < itemButtonMaker.Length; i++)
		{
			itemButtonMaker[i].UpdateButton();
		}
	}

	public void GoRunGame()
	{
		//もしスタミナが0だったら
		if(StaminaManager.instance.staminaCount <= 0)
		{
			PanelManager panelManager = FindObjectOfType<PanelManager>();
			panelManager.MakeHeartEmptyPanel();

			return;
		}

		//トランジション中は処理をしない
		if(FadeManager.instance.isFading)
		{
			return;
		}

		Debug.Log("フリーランに遷移します");
		// Parameters are built and the price deducted before the total is zeroed and the item use
		// state is reset.
		SetNekoParamFlag();
		TotalItemPriceDecide();
		runReadyManager.totalItemPrice = 0;
		//スタミナを消費
		StaminaManager.instance.AddStamina(-1);
		ItemDataManager.Instance.ResetItemUseState();

		//BGMを始める
		SoundChangeManager.Instance.ChangeBGM( SoundChangeManager.BGM_KIND.RUN_START_01, false );

		GameManager.instance.returnMainMode = GameManager.RETURN_MAIN_MODE.MAIN;
		GameManager.instance.LoadScene("FreeRun", 0.3f);
	}

	/// <summary>
	/// Coroutine that waits 0.8 seconds and then starts the same run BGM that GoRunGame starts
	/// directly.
	/// </summary>
	IEnumerator PlayRunStartBGM()
	{
        yield return new WaitForSeconds( 0.8f );
		//BGMを始める
		SoundChangeManager.Instance.ChangeBGM( SoundChangeManager.BGM_KIND.RUN_START_01, false );
	}
}
