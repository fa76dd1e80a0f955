/*
 * An equipment button for the selected cat. Pressing it tells the big bottom-right ChangeButton
 * which key is chosen, then disables this button and shows its selected sprite. It also restores
 * the previously selected button and updates the equipment panel's preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class UtinekoEquipButton : MonoBehaviour {
    public string equipKey;
    ChangeButton changeButton;
    UtinekoEquipButtonMaker maker;

    /// <summary>
    /// True when this button's key matches the equipment key currently held in PlayerDataManager.
    /// </summary>
    public bool CheckSelectButton()
    {
        if (equipKey.Equals(PlayerDataManager.Instance.equipUtinekoKey))
        {
            return true;
        }
        return false;
    }
    public void PushButton()
    {
        MainSceneManager main = GameObject.FindObjectOfType<MainSceneManager>();
        // changeButton must be set before SetButtonID, which uses it, and maker must be set before
        // BeforeButtonInit, which reads it.
        changeButton = main._rightBottomBigButton.GetComponent<ChangeButton>();
        SetButtonID();
        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(equipKey);    
        this.GetComponent<Button>().enabled = false;
        maker = transform.parent.GetComponent<UtinekoEquipButtonMaker>();
      
        // Runs after this button is disabled but before maker.selectEquipKey is updated; the
        // earlier button it finds gets its normal sprite back and is re-enabled, and nothing
        // happens when there is none.
        this.BeforeButtonInit();
        this.gameObject.GetComponent<Image>().sprite = data.GetSelectButtonSprite();

        UtinekoEquipmentPanel equipmentPanel = GameObject.FindObjectOfType<UtinekoEquipmentPanel>();
        equipmentPanel.nowEquipmentObject = this.gameObject;
        maker.selectEquipKey = data.name;
        equipmentPanel.UpdateNekoSprite();
    }

    public void BeforeButtonInit()
    {
        UtinekoEquipButton button = maker.GetEquipButtonAsKey();
        if(button == null)
        {
            return;
        }
        GameObject beforeEquipButton = button.gameObject;
        string key = beforeEquipButton.GetComponent<UtinekoEquipButton>().equipKey;
        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(key);
        beforeEquipButton.GetComponent<Image>().sprite = data.GetNormalButtonSprite();
        beforeEquipButton.GetComponent<Button>().enabled = true;

    }
    public void SetButtonID()
    {
        changeButton.SetSelectUtinekoEquipKey(equipKey);
    }
}
