/*
 * Keeps one persistent instance that indexes the cat part components found under its child
 * objects, both by part name and by image layer, and loads the meow sound table from a text asset.
 * Awake builds both indexes once, in order: SetUp and then LoadMewSoundDictionary. Any later copy
 * destroys itself before it touches the dictionaries. Lookups by name return null for unknown
 * keys. Sprites are built on demand from asset bundle textures.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

/// <summary>
/// 猫パーツのデータ管理クラス
/// </summary>
public class UtinekoDataManager : MonoBehaviour
{
    /// <summary>
    /// The first instance to run Awake claims this slot, and every later copy is destroyed.
    /// </summary>
    private static UtinekoDataManager instance = null;                                        //シングルトンにしておく
    private bool isSetUp;

    public static UtinekoDataManager Instance
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// Index i of this array becomes IMAGE_LAYER value i in SetUp. The order must therefore follow
    /// the enum order. A child object whose name is not listed here is skipped.
    /// </summary>
    [SerializeField] private string[] strUtinekoLayerID;                                      //ヒエラルキー順と一致させる。

    [SerializeField] private string _strMewSoundFileName;                                       //ミャオ音csv
    /// <summary>
    /// Keyed by the part GameObject's name across all layers. Dictionary.Add throws if two parts
    /// share a name.
    /// </summary>
    private Dictionary<string, UtinekoPartsData> dat;                                           //各パーツのデータクラスをもつ

    private Dictionary<string, UtinekoVoiceData> _utinekoMewSoundDic;                                  //猫ボイスdict音名,voiceData型

    private Dictionary<NUtinekoImage.IMAGE_LAYER, List<UtinekoPartsData>> utinekoSpriteAsImageLayer; //色、パターン、口、目毎に分けて管理

    //シングルトン作成
    private void Awake()
    {
        
        // A duplicate returns before any initialisation, so the dictionaries of the surviving
        // instance are never rebuilt or overwritten.
        if (instance != null)
        {
            Destroy(this.gameObject);                                                           //既にstatic変数instanceがセットされていたらこのオブジェクトを削除する
            return;
        }

        instance = this;

        DontDestroyOnLoad(this.gameObject);                                                     //このゲームオブジェクトが消されないように指定
        dat = new Dictionary<string, UtinekoPartsData>();
        _utinekoMewSoundDic = new Dictionary<string, UtinekoVoiceData>();

        utinekoSpriteAsImageLayer = new Dictionary<NUtinekoImage.IMAGE_LAYER, List<UtinekoPartsData>>();
        SetUp();
        LoadMewSoundDictionary();
    }

    private void Start()
    {
    }

    //ヒエラルキー順をパーツの種類ごとに分ける
    public void SetUp()
    {
        // The guard keeps a second call from adding the same keys again, which Dictionary.Add
        // would reject. The flag is set once any child has been visited.
        if (!isSetUp)
        {
            foreach (Transform child in transform)
            {
                GameObject layerType = child.gameObject;
                // The child's name is matched against the layer IDs. The index of the match is
                // what gets cast to the layer enum.
                for (int i = 0; i < strUtinekoLayerID.Length; i++)
                {
                    if (strUtinekoLayerID[i].Equals(layerType.name))
                    {
                        List<UtinekoPartsData> utinekoParts = new List<UtinekoPartsData>();
                        for (int j = 0; j < child.childCount; j++)
                        {
                            UtinekoPartsData partsData = child.GetChild(j).GetComponent<UtinekoPartsData>();
                            // Children that carry no UtinekoPartsData are left out of both the
                            // layer list and the name lookup.
                            if (partsData != null && partsData.gameObject != null)
					        {
                                utinekoParts.Add(partsData);
                                dat.Add(child.GetChild(j).gameObject.name, partsData);//比較して探す
                            }
                        }
                        // Each layer name may appear only once among the children; a second match
                        // with the same index would make this Add throw.
                        utinekoSpriteAsImageLayer.Add((NUtinekoImage.IMAGE_LAYER)i, utinekoParts);
                        break;
                    }
                }
                isSetUp = true;
            }
        }
    }

    //ミャオ辞典作成
    private void LoadMewSoundDictionary()
    {
        TextAsset mewSoundData = (TextAsset)AssetBundleManager.instance.LoadAsset("text", _strMewSoundFileName);
        string soundText = mewSoundData.text;
        // Lines are split on CRLF only. Every line must then hold at least five comma fields, or
        // the indexing below throws.
        string[] soundTextsLines = soundText.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);

        string[] currentLineData;
        int columnNumber = 0;

        for (int i = 0; i < soundTextsLines.Length; i++)
        {
            currentLineData = soundTextsLines[i].Split(',');

            // Reset for every line, so each row's fields are always read from columns 0 to 4.
            columnNumber = 0;
            UtinekoVoiceData voiceData = new UtinekoVoiceData();

            //ボタン名,ボイス名,ボタンスプライト名,アイコンスプライト名,アセットバンドル名
            voiceData.Key = currentLineData[columnNumber];
            voiceData.VoiceName = currentLineData[columnNumber + 1];
            voiceData.ButtonSprite = currentLineData[columnNumber + 2];
            voiceData.IconSprite = currentLineData[columnNumber + 3];
            voiceData.LoadAssetBundleName = currentLineData[columnNumber + 4];
                 
            // The first column is the key. A repeated key throws here.
            _utinekoMewSoundDic.Add(currentLineData[columnNumber],voiceData);
            columnNumber++;
        }
    }

    //猫パーツ名から持っているデータを返す
    public UtinekoPartsData GetUtinekoSpriteData(string key)
    {
        // Unknown names, including the empty string that a missing save entry yields, give null.
        if (dat.ContainsKey(key))
        {
            return dat[key];
        }
        return null;
    }
    //猫ボイス名から持っているデータを返す
    public UtinekoVoiceData GetUtinekoVoiceData(string key)
    {
        if (_utinekoMewSoundDic.ContainsKey(key))
        {
            return _utinekoMewSoundDic[key];
        }
        return null;
    }
   

    //引数のImageLayer毎にパーツの名前リストを返す
    public List<UtinekoPartsData> GetUtinekoSpriteDataList(NUtinekoImage.IMAGE_LAYER layer)
    {
       // A copy is returned so callers can reorder or trim it without changing the cached list. A
       // layer that SetUp never filled throws KeyNotFoundException.
        return new List<UtinekoPartsData>(utinekoSpriteAsImageLayer[layer]);
    }

    //猫ボイスデータを返す
    public Dictionary<string, UtinekoVoiceData> GetUtinekoVoiceDataDictionary()
    {
        // Unlike the layer lists, this hands out the live dictionary itself.
        return _utinekoMewSoundDic;
    }

    public Sprite GetSpriteAsset(string LoadAssetBundleName, string textureName)
    {
        Sprite sprite;
        // The sprite covers the whole texture, with its pivot at the bottom-left corner
        // (Vector2.zero).
        Texture2D texture = (Texture2D)AssetBundleManager.instance.LoadAsset(LoadAssetBundleName, textureName);
        sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        sprite.name = textureName;

        return sprite;
    }

    //猫のシルエットに紐づいた色と模様の生成
    public string ColorAndPatternGeneration()
    {
        string patternAndColor = string.Empty;
        // The scene manager is looked up on every call. For example, "silhouette02" gives "_s02",
        // and any other silhouette name leaves the empty string.
        UtinekoMakeSceneManager utinekoMakeSceneManager = UnityEngine.Object.FindObjectOfType<UtinekoMakeSceneManager>();

        if (utinekoMakeSceneManager.SaveSilhouette == "silhouette01")
        {
            patternAndColor = "_s01";
        }
        if (utinekoMakeSceneManager.SaveSilhouette == "silhouette02")
        {
            patternAndColor = "_s02";
        }
        if (utinekoMakeSceneManager.SaveSilhouette == "silhouette03")
        {
            patternAndColor = "_s03";
        }
        return patternAndColor;
    }

}
