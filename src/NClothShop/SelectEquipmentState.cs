/*
 * Clothing shop state for picking an outfit. On entry it sets the in flag of the panel animation
 * and asks the previous state to play its equipment transition. The big bottom-right button opens
 * a purchase confirmation for the selected outfit, and the small one clears the labels and
 * switches to a new SelectRarityState. The top-left button loads the main scene unless a menu
 * panel had to be closed first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NClothShop
{
    public class SelectEquipmentState : ClothShopStateBase
    {
        public SelectEquipmentState() : base() { }

        public override void StartAnimation()
        {
            PlaySelectEquipmentAnimation();
            // Requires a previous state, because _beforeState is used here without a null check.
            manager._beforeState.PlaySelectEquipmentAnimation();
        }

        public override void SetButtonParam()
        {
            manager.leftTopButton.gameObject.SetActive(true);
            manager.rightBottomBigButton.gameObject.SetActive(true);
            manager.rightBottomSmallButton.gameObject.SetActive(true);
        }

        public override void PlaySelectRarityAnimation()
        {
            manager.SetPanelAnimationFlagOn((int)PanelType.SELECT_EQUIPMENT, paramOut);
        }

        public override void PlaySelectEquipmentAnimation()
        {
            manager.SetPanelAnimationFlagOn((int)PanelType.SELECT_EQUIPMENT, paramIn);
            //大ボタンオンにする
            Button rightBottomBigButton = manager.rightBottomBigButton;
            ChangeButton cBtn = rightBottomBigButton.GetComponent<ChangeButton>();
            // The ChangeButton component on the big button is switched on again each time this
            // in-animation plays.
            cBtn.enabled = true;

        }

        //左上ボタンを押した時の処理
        public override void LeftTopButtonListener()
        {
            if (CheckMenuPanel())
            {
                return;
            }
            //メインシーンに戻る
            GameManager.instance.LoadScene("Main", 0.3f);
        }

        //右下大ボタンを押した時の処理
        public override void RightBottomBigButtonListener()
        {
            ClothShopEquipButtonMaker clothShopEquipButtonMaker = GameObject.FindObjectOfType<ClothShopEquipButtonMaker>();
            EquipmentData eData = EquipmentDataManager.Instance.GetEquipmentData(clothShopEquipButtonMaker._selectEquipKey);
            // The confirmation panel is created first so that FindObjectOfType can locate it on
            // the next line before it receives the outfit data.
            manager.MakeCheckBuyEquipPanel();
            CheckBuyEquipPanel cBuyEquipPanel = GameObject.FindObjectOfType<CheckBuyEquipPanel>();
            cBuyEquipPanel.SetEquipment(eData);

        }

        //右下小ボタンの処理
        public override void RightBottomSmallButtonListener()
        {
            // Makes the first ChangeButton found interactable, clears the price and name, then
            // hands control to a new rarity state.
            Button btn = GameObject.FindObjectOfType<ChangeButton>().GetComponent<Button>();
            btn.interactable = true;
            ClothShopEquipmentPanel eqPanel = GameObject.FindObjectOfType<ClothShopEquipmentPanel>();
            eqPanel.InitializeText();
            manager.ChangeClothShopState(new SelectRarityState());
        }
    }
}
