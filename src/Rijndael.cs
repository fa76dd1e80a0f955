/*
 * Encrypts and decrypts strings with a Rijndael cipher that is configured once in Awake, turning
 * UTF-8 text into Base64 ciphertext and back again. Both methods take the key and IV as strings
 * and build a fresh transform per call from the shared RijndaelManaged instance, so Awake must
 * have run before either method is used.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 文字列をRijndaelで暗号化
/// </summary>
public class Rijndael : MonoBehaviour
{
    private RijndaelManaged myRijndael;
   

    private void Awake()
    {
        myRijndael = new RijndaelManaged();
        myRijndael.Padding = PaddingMode.PKCS7;
        myRijndael.Mode = CipherMode.CBC;
        // With KeySize and BlockSize both 256, the UTF-8 bytes of sKey and sIv must each be
        // exactly 32 bytes long, or CreateEncryptor and CreateDecryptor throw.
        myRijndael.KeySize = 256;
        myRijndael.BlockSize = 256;
    }

    public string Encrypt(string sKey, string sIv, string text)
    {
        // 任意の文字列を定義
        string s原文 = text;

        // 対称アルゴリズムにキーを作成
        byte[] key = new byte[0];
        byte[] iv = new byte[0];
        key = Encoding.UTF8.GetBytes(sKey);
        iv = Encoding.UTF8.GetBytes(sIv);

        // 暗号化された文字列を作成
        ICryptoTransform encryptor = myRijndael.CreateEncryptor(key, iv);
        MemoryStream msEncrypt = new MemoryStream();
        CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
        byte[] data = Encoding.UTF8.GetBytes(s原文);

        // 指定されたバイト配列をフラッシュ
        csEncrypt.Write(data, 0, data.Length);
        // FlushFinalBlock writes the last PKCS7-padded block, and reading msEncrypt before this
        // call would miss that tail; for example, 5 bytes of text come out as one 32-byte block.
        csEncrypt.FlushFinalBlock();

        byte[] encrypted = msEncrypt.ToArray();
        // ストリーム (中のメモリストリームも) と変換を破棄
        csEncrypt.Dispose();
        encryptor.Dispose();

        // 暗号化した文字列を表示
        return Convert.ToBase64String(encrypted);
    }

    public string Decrypt(string sKey, string sIv, string text)
    {
        string s暗号文 = text;
        byte[] key = new byte[0];
        byte[] iv = new byte[0];
        key = Encoding.UTF8.GetBytes(sKey);
        iv = Encoding.UTF8.GetBytes(sIv);

        // 暗号化された文字列
        // 複合化する
        ICryptoTransform decryptor = myRijndael.CreateDecryptor(key, iv);
        // メモリへの読み書き
        byte[] encrypted = Convert.FromBase64String(s暗号文);
        // The buffer is sized to the ciphertext length because removing padding can only shrink
        // the output.
        byte[] data = new byte[encrypted.Length];
        MemoryStream msDecrypt = new MemoryStream(encrypted);
        CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
        // メモリの読み書きを開始
        int total = 0;
        int read;
        // Read may return fewer bytes than requested, so this loops until the buffer is full or
        // Read returns 0 at the end of the stream; total then holds the real plaintext length used
        // below.
        while (total < data.Length && (read = csDecrypt.Read(data, total, data.Length - total)) > 0)
        {
            total += read;
        }
        csDecrypt.Dispose();
        decryptor.Dispose();

        // 複合化した文字列を表示
        return Encoding.UTF8.GetString(data, 0, total);
    }
}
