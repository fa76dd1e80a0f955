/*
 * Sends form POSTs to a score server and hands the response text to a callback, and offers MD5 hex
 * and Base64 string helpers. SaveData and LoadData build the form and start the SendData coroutine
 * on the singleton component. SendData passes the literal "fail" to the callback on any request
 * error, and the body text otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class Welletec8Sever : Welletec.Singleton.SingletonMono<Welletec8Sever>
{
    private static string saveurl = "https://ranking.example/game/create.php";
    private static string loadurl = "https://ranking.example/game/read.php";

    public static string GetMD5(string msg)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        var data = Encoding.UTF8.GetBytes(msg);
        byte[] md5data = md5.ComputeHash(data, 0, data.Length);
        md5.Clear();
        string destString = string.Empty;

        // Each byte becomes two lowercase hex digits, e.g. 10 gives "0a". The 16-byte MD5 hash
        // therefore yields 32 characters, and the final PadLeft leaves it unchanged.
        for (int i = 0; i < md5data.Length; i++)
        {
            destString += Convert.ToString(md5data[i], 16).PadLeft(2, '0');
        }

        destString = destString.PadLeft(32, '0');
        return destString;
    }

    public static string Base64Encode(string message)
    {
        // 制定したエンコードに変換
        byte[] encode = Encoding.GetEncoding("utf-8").GetBytes(message);

        // Base64エンコード
        return Convert.ToBase64String(encode);
    }

    internal void SaveData(string name, long score, string json, Action<string> callback, string url = null)
    {
        if(url == null)
        {
            url = saveurl;
        }
        Debug.Log("welletec8 save data  " + name + "  " + json);
        WWWForm data = new WWWForm();
        data.AddField("name", name);
        // The score is sent as its decimal string, and json goes under the field name mjson.
        data.AddField("score", score.ToString());
        data.AddField("mjson", json);
        StartCoroutine(SendData(url, data, callback));
    }


    public void LoadData(Action<string> callback, string url = null)
    {
        if (url == null)
        {
            url = loadurl;
        }
        Debug.Log("welletec8 load data  ");
        WWWForm data = new WWWForm();
        // The server identifies the player by the id from Welletec8CoreModel.getUserId, which may
        // ask the Android activity the first time.
        data.AddField("uid", Welletec8CoreModel.getUserId());
        StartCoroutine(SendData(url, data, callback));
    }

    private IEnumerator SendData(string url, WWWForm form, Action<string> callback)
    {
        WWW postData = new WWW(url, form);
        yield return postData;

        if (postData.error != null)
        {
           // A null callback is allowed; the response is then dropped.
           if(callback != null)
            {
                callback("fail");
            }
        }
        else
        {
            if(callback != null)
            {
                callback(postData.text);
            }
        }
    }
}
