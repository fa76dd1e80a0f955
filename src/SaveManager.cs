/*
 * Stores ints and strings in PlayerPrefs as Base64 ciphertext made by a Rijndael component on the
 * same GameObject, with an optional second copy under the key plus "Backup". Reads try the main
 * key first, then the backup copy when asked, then the caller's default. Writing to disk is
 * deferred: Save only raises a flag, and LateUpdate runs a single PlayerPrefs.Save per frame
 * however many requests came in. The first instance becomes a singleton that persists across
 * scenes, and later ones destroy themselves.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    //シングルトン
    public static SaveManager Instance = null;

    bool saveFlag = false;

    public bool logFlag = false;

    //Rijndaelクラスのクラスのインスタンス
    private Rijndael rijndael;

    //AES（RijndaelManaged）用カギ、初期化ベクトル
    private string sKy = "KEY_PLACEHOLDER_0123456789ABCDEF";
    private string sIV = "IV_PLACEHOLDER_0123456789ABCDEFG";

    void Awake()
    {
        //重複して存在してたら削除する
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        //DontDestroyOnLoadを指定して
        //どのシーンでも同一オブジェクトを保持し続けるようにする
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // Requires a Rijndael component on this same GameObject, because every Set and Get call
        // below goes through it.
        rijndael = this.gameObject.GetComponent<Rijndael>();
    }

    private void LateUpdate()
    {
        //セーブ要求があれば保存する
        if (saveFlag)
        {
            PlayerPrefs.Save();
            saveFlag = false;
        }
    }

    /// <summary>
    /// キー削除
    /// </summary>
    /// <param name="key"></param>
    public void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    //int型のデータを暗号化して保存する
    public void SetInt(string key, int value, bool backup = false)
    {
        // The int is stored as its decimal text, so 42 becomes "42" before encryption, and that
        // text is what GetInt parses back.
        string s = rijndael.Encrypt(sKy, sIV, "" + value);


        //作成した暗号文を、PlayerPrefsクラスを使い保存する
        PlayerPrefs.SetString(key, s);

        if (backup)
        {
            PlayerPrefs.SetString(key + "Backup", s);
        }
    }

    public int GetInt(string key, int initialize, bool backup = false)
    {
        string s;
        string gs = PlayerPrefs.GetString(key, string.Empty);

        // An empty primary entry counts as missing, and the backup copy is checked only when the
        // caller passes backup as true.
        if (gs == string.Empty && backup)
        {
            gs = PlayerPrefs.GetString(key + "Backup", string.Empty);
        }

        if (gs != string.Empty)
        {
            s = rijndael.Decrypt(sKy, sIV, gs);
        }
        else
        {
            s = "" + initialize;
        }

        // The decrypted text must be a valid int, otherwise int.Parse throws.
        return int.Parse(s);
    }

    public void SetString(string key, string str, bool backup = false)
    {
        string s = rijndael.Encrypt(sKy, sIV, str);
        PlayerPrefs.SetString(key, s);

        if (backup)
        {
            PlayerPrefs.SetString(key + "Backup", s);
        }
    }

    public string GetString(string key, string str, bool backup = false)
    {
        string s;
        string gs = PlayerPrefs.GetString(key, string.Empty);

        if (gs == string.Empty && backup)
        {
            gs = PlayerPrefs.GetString(key + "Backup", string.Empty);
        }

        if (gs != string.Empty)
        {
            s = rijndael.Decrypt(sKy, sIV, gs);
        }
        else
        {
            // When nothing is stored, the caller's default is returned as it is, without going
            // through decryption.
            s = str;
        }

        return s;
    }

    /// <summary>
    /// 暗号化前ログ
    /// </summary>
    /// <param name="key"></param>
    /// <param name="date"></param>
    /// <param name="encrypt"></param>
    private void EncryptLogPrint(string key, string date, string encrypt)
    {
        string log = string.Empty;
        log += "キー　 = " + key + "\n";
        log += "数据 = " + date + "\n";
        log += "暗号化 = " + encrypt + "\n";
    }

    /// <summary>
    /// 複合化前ログ
    /// </summary>
    /// <param name="key"></param>
    /// <param name="date"></param>
    /// <param name="decrypt"></param>
    private void DecryptLogPrint(string key, string date, string decrypt)
    {
        string log = string.Empty;
        log += "キー　 = " + key + "\n";
        log += "復号化 = " + date + "\n";
        log += "数据 = " + decrypt + "\n";
    }

    public void Save()
    {
        saveFlag = true;
    }
}
