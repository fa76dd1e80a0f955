/*
 * On-screen name keyboard. Start picks the output Text by scene name and loads three
 * character-pair dictionaries plus an NG-word checker, which are static and so loaded once for all
 * instances. Key buttons append their label up to stringMax characters. The mark buttons replace
 * the last character with its partner from a dictionary pair, and the lookup works in either
 * direction. InputEnter rejects empty or NG input. Otherwise it closes the panel and, in the Main
 * scene, saves the name together with the selected cat's part names and mew sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class KeyBoardManager : MonoBehaviour
{

    /// <summary>
    /// Only assigned when InputEnter accepts the input.
    /// </summary>
    string decideKeyString = string.Empty;
    string inputKeyString = string.Empty;

    /// <summary>
    /// Overwritten in Start by the Text found on the scene's output object.
    /// </summary>
    [SerializeField]
    private Text outputText;
    [SerializeField]
    private int stringMax = 10;

    [SerializeField]
    private GameObject _hiraPanel;
    [SerializeField]
    private GameObject _kataPanel;
    [SerializeField]
    private GameObject _abcPanel;

    [SpaceAttribute(15)]
    [SerializeField]
    private string[] saveElement = new string[4];

    //　出力させたいオブジェクトのパス　ネコ製作シーン用
    [SerializeField]
    private string _outPutObjectPathUtinekoMake;
    //　出力させたいオブジェクトのパス　メインシーン用
    [SerializeField]
    private string _outPutObjectPathMain;

    // 辞書系
    private static Dictionary<string, string> sonantDic = null;
    /// <summary>
    /// These tables are static, so every keyboard shares them. LoadDictionary fills each one only
    /// while it is still null.
    /// </summary>
    private static Dictionary<string, string> pSoundDic;
    private static Dictionary<string, string> shortSoundDic;

    private static NGWordChecker ngChecker;

    private string sceneName;
    private GameObject obj;

    //　名前テキストオブジェクト取得用
    [SerializeField]
    private string _nametextObjPoint;

    private const float FONT_MOVE_X = -90.0f;
    private const float FONT_MOVE_Y = -275.0f;

    void Start ()
    {
        sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        if( sceneName == "UtinekoMake" )
        {
            obj = GameObject.Find(_outPutObjectPathUtinekoMake);
        }else if( sceneName == "Main" )
        {
            obj = GameObject.Find(_outPutObjectPathMain);
        }

        // Only the UtinekoMake and Main scenes assign obj, so the keyboard is meant to run in one
        // of them.
        outputText = obj.GetComponent<Text>();

        outputText.text = inputKeyString;

        LoadDictionary();
    }

    //ひらがな辞書読込
    public static void LoadDictionary()
    {
        // The null checks let every Start call this freely while the asset files are read once.
        if (sonantDic == null)
        {
            sonantDic = new Dictionary<string, string>();
            ReadDictionaryFile(sonantDic, "sonantDictionary");
        }
        if (pSoundDic == null)
        {
            pSoundDic = new Dictionary<string, string>();
            ReadDictionaryFile(pSoundDic, "pSoundDictionary");
        }
        if (shortSoundDic == null)
        {
            shortSoundDic = new Dictionary<string, string>();
            ReadDictionaryFile(shortSoundDic, "shortSoundDictionary");
        }

        if(ngChecker == null)
        {
            ngChecker = new NGWordChecker();
        }
    }

    public void InputButton(Button button)
    {
        // The key's label text is what gets typed, so a label of several characters appends all of
        // them.
        Text tempText = button.GetComponentInChildren<Text>();

        string tempKeyString = inputKeyString + tempText.text;
        // Accepts lengths up to stringMax. With stringMax 10, nine characters plus "a" gives 10
        // and is kept, while ten characters plus "a" gives 11 and is dropped. KeyUpdate redraws
        // either way.
        if (tempKeyString.Length < (stringMax + 1))
        {
            inputKeyString = tempKeyString;
        }
        KeyUpdate();
    }

    private static void ReadDictionaryFile(Dictionary<string, string> dic, string textName)
    {
        // Reads a TextAsset from the "text" asset bundle. Each CRLF-separated line holds
        // comma-separated pairs.
        TextAsset textFile = (TextAsset)(AssetBundleManager.instance.LoadAsset("text", textName));
        string textData = textFile.text;

        string[] lines = textData.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);

        string[] tempWord;
        int index = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            tempWord = lines[i].Split(',');
            index = 0;
            // Walks each line two fields at a time, so "a,b,c,d" adds a→b and c→d. A trailing odd
            // field and an empty line add nothing. A key already present makes Add throw.
            for (int j = 0; j + 1 < tempWord.Length; j = j + 2)
            {
                dic.Add(tempWord[index], tempWord[index + 1]);
                index += 2;
            }
        }

        foreach (string key in dic.Keys)
            Debug.Log(key + dic[key]);
    }

    public void InputSonantMark()
    {
        if (inputKeyString.Length > 0)
        {
            // Only the last typed character is converted. If no dictionary entry matches it, the
            // string is left unchanged.
            string start = inputKeyString.Substring(inputKeyString.Length - 1);
            string decide = string.Empty;

            decide = GetDictionaryString(start, sonantDic);


            if (decide != string.Empty)
            {
                inputKeyString = inputKeyString.Remove(inputKeyString.Length - 1);
                inputKeyString = inputKeyString + decide;
                KeyUpdate();
            }
        }
    }

    public void InputPSoundMark()
    {
        if (inputKeyString.Length > 0)
        {
            string start = inputKeyString.Substring(inputKeyString.Length - 1);
            string decide = string.Empty;

            decide = GetDictionaryString(start, pSoundDic);

            if (decide != string.Empty)
            {
                inputKeyString = inputKeyString.Remove(inputKeyString.Length - 1);
                inputKeyString = inputKeyString + decide;
                KeyUpdate();
            }
        }
    }


    public void InputShortSound()
    {
        if (inputKeyString.Length > 0)
        {
            string start = inputKeyString.Substring(inputKeyString.Length - 1);
            string decide = string.Empty;

            decide = GetDictionaryString(start, shortSoundDic);


            if (decide != string.Empty)
            {
                inputKeyString = inputKeyString.Remove(inputKeyString.Length - 1);
                inputKeyString = inputKeyString + decide;
                KeyUpdate();
            }
        }
    }

    /// <summary>
    /// Linear search that matches either side of a pair, so one table converts both ways: with the
    /// entry x→y, "x" yields "y" and "y" yields "x". The first match in key order wins. An empty
    /// result means no match.
    /// </summary>
    public string GetDictionaryString(string src, Dictionary<string, string> dic)
    {
        string decide = string.Empty;
        foreach (string key in dic.Keys)
        {
            if (key.Equals(src))
            {
                decide = dic[key];
                break;
            }
            else if (dic[key].Equals(src))
            {
                decide = key;
                break;
            }
        }

        return decide;
    }



    public void InputBack()
    {
        if (inputKeyString.Length > 0)
        {
            inputKeyString = inputKeyString.Remove(inputKeyString.Length - 1);
        }
        KeyUpdate();
    }

    //テキストの決定
    public void InputEnter()
    {
        // Empty input is handled like an NG word: the text is cleared, a notice panel opens and
        // nothing is saved.
        if (ngChecker.IsNgWord(inputKeyString)
            || inputKeyString.Equals(string.Empty))
        {
            Debug.LogError(inputKeyString + " is NG word");
            inputKeyString = string.Empty;
            outputText.text = inputKeyString;
            GetComponent<OpenPanelButton>().CallMakeNoticePanel();
            return;
        }

        decideKeyString = inputKeyString;
        Debug.Log(decideKeyString);

        //ネコ製作シーンに戻る
        GetComponent<OpenPanelButton>().CallDestroyPanel();

        if (sceneName == "Main")
        {
            obj = GameObject.Find(_nametextObjPoint);
            // Shifts the name text by (-90, -275) relative to where it is now, so each accepted
            // entry in Main moves it again.
            obj.transform.localPosition += new Vector3(FONT_MOVE_X, FONT_MOVE_Y, 0);

            //　ネコに設定されているデータを取得
            int utinekoNum = PlayerDataManager.Instance.selectUtinekoNo;
            UtinekoData utinekoDat = UtinekoManager.Instance.GetUtinekoData(utinekoNum);

            // Copies one part name per slot in the order of _parts.
            for (int i = 0; i < utinekoDat._parts.Count; i++)
            {
                saveElement[i] = utinekoDat._parts[i].name;
            }

            //　ネコの見た目と鳴き声はネコのデータを使用
            UtinekoManager.Instance.SaveUtinekoData(inputKeyString,
                saveElement,
                utinekoDat._mewSoundFile);
        }


    }


    public void InputKata()
    {
        // The three panels are switched so that exactly one layout is visible.
        _hiraPanel.SetActive(false);
        _kataPanel.SetActive(true);
        _abcPanel.SetActive(false);
    }

    public void InputHira()
    {
        _hiraPanel.SetActive(true);
        _kataPanel.SetActive(false);
        _abcPanel.SetActive(false);
    }

    public void InputABC()
    {
        _hiraPanel.SetActive(false);
        _kataPanel.SetActive(false);
        _abcPanel.SetActive(true);
    }

    private void KeyUpdate()
    {
        outputText.text = inputKeyString;
    }
}
