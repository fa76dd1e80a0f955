/*
 * Part button in the cat-making scene that carries its layer, key and number. Depending on which
 * handler is wired to it, it sets the silhouette, opens the element choice panel for its layer, or
 * previews its part on the cat and records it as the panel's pending selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class UtinekoStatusButton : MonoBehaviour, InterfaceButton
{
    [SerializeField] public NUtinekoImage.IMAGE_LAYER imageLayer;
    public Sprite sprite;
    public int number;
    [SerializeField] public string key = string.Empty;

    // 色選択系以外で使用

    public void PushSilhuetteButton()
    {
        UtinekoPartsData data = UtinekoDataManager.Instance.GetUtinekoSpriteData(key);
        UtinekoMakeSceneManager utinekoMakeSceneManager = GameObject.FindObjectOfType<UtinekoMakeSceneManager>();
        utinekoMakeSceneManager.SetSilhouetteNum(key);
    }

    public void PushOpenElementChoiceButton()
    {
        UtinekoMakeSceneManager manager = GameObject.FindObjectOfType<UtinekoMakeSceneManager>();
        manager.choiceElementPanel.SetActive(true);
        Animator animator = manager.choiceElementPanel.GetComponent<Animator>();
        animator.SetBool("isOpen", true); 
        ChoiceElementPanel choicePanel = manager.choiceElementPanel.GetComponent<ChoiceElementPanel>();
        // The layer is set before ElementMakerActive; UtinekoKindButtonMaker takes its layer from
        // this field when it is enabled.
        choicePanel.layer = imageLayer;
        choicePanel.ElementMakerActive();
        // それどれの要素を保存（今回の生成が目的の要素でなくてもするので）
        UtinekoImage utinekoImage = GameObject.FindObjectOfType<UtinekoImage>();
        utinekoImage.SpriteSave(imageLayer);

    }

	public void Push()
	{
        //デフォルトの画像に自身の画像を差し替える
        UtinekoPartsData utinekoSprite = UtinekoDataManager.Instance.GetUtinekoSpriteData(key);
        // The preview always uses the part's Sit01Sprite, loaded from the part's asset bundle.
        Sprite loadSprite = UtinekoDataManager.Instance.GetSpriteAsset(utinekoSprite.LoadAssetBundleName, utinekoSprite.Sit01Sprite); 
        UtinekoImage utinekoImage = GameObject.FindObjectOfType<UtinekoImage>();
        utinekoImage.SetLayerSprite(imageLayer, loadSprite);
        ChoiceElementPanel choicePanel = GameObject.FindObjectOfType<ChoiceElementPanel>();
        // The button's own icon is stocked and its key becomes the pending selection, then the
        // frame moves to this button.
        choicePanel.StockIconSprite(GetComponent<Image>().sprite);
        choicePanel.SaveStringUpdate(key);
        choicePanel.selectButtonKeyStock = key;
        choicePanel.ButtonFrameUpdate(transform);
    }

}
