/*
 * Selecting a cat button stores its number in PlayerDataManager and switches the main scene to the
 * equipment-selection state. It then refreshes the displayed cat sprite and clears the cloth name.
 */
using UnityEngine;

public class UtinekoButton : MonoBehaviour {
    public int _utunekoNo;
    [SerializeField]
    string _nametextObjPoint;
    GameObject renameButton;
   
    public void PushButton()
    {
        this.SetUtinekoNo();
        MainSceneManager main = GameObject.FindObjectOfType<MainSceneManager>();
        main.ChangeMainState(new SelectUtinekoEquipmentState());
        UtinekoButtonMaker maker = GameObject.FindObjectOfType<UtinekoButtonMaker>();   
        maker.ChangeNekoSprite(this.gameObject);
        NowUtinekoInfoChanger nowUtinekoInfo = GameObject.FindObjectOfType<NowUtinekoInfoChanger>();
        nowUtinekoInfo.ChangeSprite();
        nowUtinekoInfo.ChangeClothNameText(string.Empty);
        // The rename object is looked up by its serialized name on each press; Find only returns
        // active objects, so it yields null once the object is hidden.
        renameButton = GameObject.Find(_nametextObjPoint);
        //着せ替えの間に選び直したときはもう隠れている
        if (renameButton != null) renameButton.SetActive(false);
    }

    private void SetUtinekoNo()
    {   
        PlayerDataManager.Instance.SetUtinekoNo(_utunekoNo);           
    }
}
