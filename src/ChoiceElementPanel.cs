/*
 * Drives the slide-in option panel used both to pick a part for one layer and to pick a meow.
 * Option buttons stage a choice through SaveStringUpdate, StockIconSprite and
 * selectButtonKeyStock. DecideElementChoiceButton commits the staged name and icon to
 * UtinekoMakeSceneManager and records the key as selected. CloseElementChoiceButton discards the
 * choice and, in part mode, restores the previewed layer sprite from UtinekoImage. isSeMake, set
 * by OpenVoiceChoicePanel, switches between the two modes and is cleared when the panel is
 * disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoiceElementPanel : MonoBehaviour
{
    [SerializeField]private GameObject elementMaker;

    [SerializeField]private GameObject voiceButtonMaker;

    /// <summary>
    /// The layer edited in part mode. Deciding writes into this layer's slot.
    /// </summary>
    [SerializeField] public NUtinekoImage.IMAGE_LAYER layer;

    /// <summary>
    /// Holds the staged part or voice name until Decide commits it.
    /// </summary>
    [SerializeField] private string saveStringStock = string.Empty;
    private Sprite iconSpriteStock;

    //アイコンスプライトには猫のパーツのスプライトを使いたいので、配列を使って割りふる
    [SerializeField] private Sprite[] _voiceIconSprite;

    public bool isSeMake;

    /// <summary>
    /// The selected key per layer, indexed by the layer cast to int.
    /// </summary>
    [SerializeField] public string[] selectButtonKey = new string[4];
    public string selectVoiceKey = string.Empty;
    public string selectButtonKeyStock = string.Empty;

    [SerializeField] private GameObject ChoiceButtonFrame;

    public void SetDefaultSelectKey(string[] defaultKey)
    {
        // Always four entries, so defaultKey must hold at least four.
        selectButtonKey = new string[4];
        for (int i = 0; i < selectButtonKey.Length; i++)
        {
            selectButtonKey[i] = defaultKey[i];
        }
    }

    public void SelectButtonInitialize()
    {
        for (int i = 0; i < 4; i++)
        {
            selectButtonKey[i] = string.Empty;
        }
        // Resets the selected voice to "mew01" and clears any staged key.
        selectVoiceKey = "mew01";
        selectButtonKeyStock = string.Empty;
    }

    //終了時にボイスボタンを一旦非アクティブにする(Start関数でボイスボタンを全部生成させている為）
    void OnDisable()
    {
        elementMaker.SetActive(false);
        // The voice maker is hidden only in voice mode, and clearing the flag makes the next
        // opening default to part mode.
        if (isSeMake)
        {
            voiceButtonMaker.SetActive(false);
            isSeMake = false;
        }
    }

    public void ElementMakerActive()
    {
        elementMaker.SetActive(true);
    }

    public void VoiceButtonMakerSetActive()
    {
        voiceButtonMaker.SetActive(true);
    }

    public void SaveStringUpdate(string key)
    {
        saveStringStock = key;
    }

    public void PlayCloseAnim()
    {
        Animator animator = GetComponent<Animator>();
        animator.SetBool("isOpen", false);
    }

    public void CloseElementChoiceButton()
    {
        PlayCloseAnim();

        //今開いているパネルがミャオをを選択するものだったら正しい音インデックスが
        //エレメントを指定するものだったら猫レイヤーの正しいスプライトが取得できる
        UtinekoListIconMaker utinekoListIconMaker = FindObjectOfType<UtinekoListIconMaker>();

        // In voice mode only the staged icon is dropped. In part mode the layer gets back the
        // sprite captured earlier by UtinekoImage.SpriteSave.
        if (isSeMake)
        {
            iconSpriteStock = null;
        }
        else
        {
            UtinekoImage utinekoImage = FindObjectOfType<UtinekoImage>();
            utinekoImage.SetLayerSprite(utinekoImage.layerStock, utinekoImage.spriteStock);
            iconSpriteStock = null;
        }
    }

    //開いていたパネルを閉じるように命令
    public void DecideElementChoiceButton()
    {
        Animator animator = GetComponent<Animator>();
        animator.SetBool("isOpen", false);

        UtinekoListIconMaker utinekoListIconMaker = FindObjectOfType<UtinekoListIconMaker>();
        //今開いているパネルがミャオをを選択するものだったら正しい音インデックスが
        //エレメントを指定するものだったら猫レイヤーの正しいスプライトが取得できる
        if (isSeMake)
        {
            // The name and icon are pushed before the staged icon is cleared, because
            // SetVoiceButtonSprite reads iconSpriteStock.
            SaveVoiceName();
            SetVoiceButtonSprite();
            selectVoiceKey = selectButtonKeyStock;
            iconSpriteStock = null;
        }
        else
        {
            SaveElementName();
            SetIconSprite();
            iconSpriteStock = null;
            // The staged key becomes the layer's selection only after the name and icon have been
            // committed.
            selectButtonKey[(int)layer] = selectButtonKeyStock;//layerは変えないように気をつける,stringの配列であればint型で参照できるので使った
        }
    }

    //UtinekoMakeSceneManagerから選んだパーツの名前を保存
    public void SaveElementName()
    {
        UtinekoMakeSceneManager utinekoMakeSceneManager = FindObjectOfType<UtinekoMakeSceneManager>();

        utinekoMakeSceneManager.SetUtinekoElement(saveStringStock, layer);
    }
    //ミャオ選択時の情報の保存
    public void SaveVoiceName()
    {
        UtinekoMakeSceneManager utinekoMakeSceneManager = FindObjectOfType<UtinekoMakeSceneManager>();

        utinekoMakeSceneManager.SetVoiceName(saveStringStock);
    }

    public void StockIconSprite(int number)
    {
        // The number indexes _voiceIconSprite. A value outside the array throws.
        iconSpriteStock = _voiceIconSprite[number];
    }

    public void StockIconSprite(Sprite sprite)
    {
        iconSpriteStock = sprite;
    }

    void SetVoiceButtonSprite()
    {
        UtinekoMakeSceneManager utinekoMakeSceneManager = FindObjectOfType<UtinekoMakeSceneManager>();
        utinekoMakeSceneManager.VoiceButtonIconSpriteUpdate(iconSpriteStock);
    }


    void SetIconSprite()
    {
        UtinekoMakeSceneManager utinekoMakeSceneManager = FindObjectOfType<UtinekoMakeSceneManager>();
        // A null staged icon leaves the button unchanged, because ButtonIconSpriteUpdate ignores
        // null.
        utinekoMakeSceneManager.ButtonIconSpriteUpdate(layer,iconSpriteStock);
    }

    public void SelectButtonNumberStockInitializeForVoice()
    {
        // The staged voice key starts from the current selection, so deciding without a new pick
        // keeps that selection.
        selectButtonKeyStock = selectVoiceKey;
    }

    public void ButtonFrameUpdate(Transform button)
    {
        // Moves the highlight frame to the world position of the tapped button.
        ChoiceButtonFrame.transform.position = button.position;
    }
}
