/*
 * Shows the cat being built as four child Image layers, one per IMAGE_LAYER in child order. Each
 * time it is enabled, it loads the default parts for the chosen silhouette, sets the layer sprites
 * and button icons, and records those parts as the selections in UtinekoMakeSceneManager and
 * ChoiceElementPanel. It also resets the voice. SpriteSave and SetLayerSprite let
 * ChoiceElementPanel undo a previewed part.
 */
using UnityEngine;
using UnityEngine.UI;

public class UtinekoImage : MonoBehaviour
{
    public GameObject[] imageLayer = new GameObject[4];

    /// <summary>
    /// Together with layerStock, this holds the state that CloseElementChoiceButton restores.
    /// </summary>
    public Sprite spriteStock;//前のスプライト
    public NUtinekoImage.IMAGE_LAYER layerStock;//前のレイヤー制作
    [SerializeField] private string[] silhouette1default = new string[3];//作成パネルで最初に出るだけのデータ
    [SerializeField] private string[] silhouette2default = new string[3];
    [SerializeField] private string[] silhouette3default = new string[3];

    public const int SILHOUETTE_MAX = 3;

    private void Initialize()
    {
        // Starts as four empty slots and is replaced by the default array of the matching
        // silhouette.
        string[] defaultSprite = new string[4];

        UtinekoMakeSceneManager utinekoMakeSceneManager = FindObjectOfType<UtinekoMakeSceneManager>();

        //選択したシルエットに応じた初期パーツを決める
        if(utinekoMakeSceneManager.SaveSilhouette == "silhouette01")
        {
            defaultSprite = silhouette1default;
        }
        if (utinekoMakeSceneManager.SaveSilhouette == "silhouette02")
        {
            defaultSprite = silhouette2default;
        }
        if (utinekoMakeSceneManager.SaveSilhouette == "silhouette03")
        {
            defaultSprite = silhouette3default;
        }

		//猫選択ボタンの要素の初期化
        utinekoMakeSceneManager.GetOpenElementChoiceButton();
 
        for (int i = 0; i < (int)NUtinekoImage.IMAGE_LAYER.NEKO_PART_ALL; ++i)
        {
            UtinekoPartsData data = UtinekoDataManager.Instance.GetUtinekoSpriteData(defaultSprite[i]);
            // The layer shows the part's Sit01Sprite and the button shows its IconSprite, both
            // loaded from the part's own bundle.
            Sprite sprite = UtinekoDataManager.Instance.GetSpriteAsset(data.LoadAssetBundleName, data.Sit01Sprite);

            Image image = imageLayer[i].GetComponent<Image>();
            image.sprite = sprite;

            Sprite iconSprite = UtinekoDataManager.Instance.GetSpriteAsset(data.LoadAssetBundleName, data.IconSprite);
            utinekoMakeSceneManager.ButtonIconSpriteUpdate((NUtinekoImage.IMAGE_LAYER)i, iconSprite);
            // Records the default part as the current selection, so saving right away stores these
            // defaults.
            utinekoMakeSceneManager.SetUtinekoElement(defaultSprite[i], (NUtinekoImage.IMAGE_LAYER)i);

        }

        ChoiceElementPanel choiceElementPanel = utinekoMakeSceneManager.choiceElementPanel.GetComponent<ChoiceElementPanel>();
        choiceElementPanel.SetDefaultSelectKey(defaultSprite);

        // The scene's voice and the panel's selected voice are set to the same key.
        utinekoMakeSceneManager.SaveVoice = choiceElementPanel.selectVoiceKey = "mew01";//デフォルトの音（ミャオ）を設定
    }

    void Awake()
    {
        //子オブジェクトを各レイヤーとして登録する
        int i = 0;
        // Awake runs before OnEnable, so the layers are registered before Initialize uses them.
        // Child order defines the layer index.
        foreach (Transform child in transform)
        {
            imageLayer[i] = child.gameObject;
            i++;
        }
	}

    void OnEnable()
    {
        Initialize();
    }

    //変更前のデータを保存
    public void SpriteSave(NUtinekoImage.IMAGE_LAYER layer)
    {
        // Captures the current sprite and its layer before a preview replaces them.
        Image image = imageLayer[(int)layer].GetComponent<Image>();
        spriteStock = image.sprite;
        layerStock = layer;
    }

    public void SetLayerSprite(NUtinekoImage.IMAGE_LAYER layer, Sprite sprite)
    {
        Image image = imageLayer[(int)layer].GetComponent<Image>();
        image.sprite = sprite;
    }
}
