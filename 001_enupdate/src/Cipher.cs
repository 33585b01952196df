/*
 * Derives a Triple DES key and IV from a fixed string constant and wraps text in matching encrypt
 * and decrypt transforms. Encrypt turns ASCII text into Base64 ciphertext and Decrypt reverses it.
 * The transforms live in static fields, so every construction replaces them for all instances, and
 * a Cipher must be constructed before either method is called.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

class Cipher
{
    private const string copyRight = "CIPHER_KEY_PLACEHOLDER_0123456789ABCDEFGHIJ";

    //暗号化変換そのもの
    private static ICryptoTransform _encryptor;

    //復号化変換そのもの
    private static ICryptoTransform _decryptor;

    /// <summary>
    /// インスタンスの初期化
    /// </summary>
    public Cipher()
    {
        TripleDESCryptoServiceProvider tDES = new TripleDESCryptoServiceProvider();
        int bKeySize = tDES.Key.Length;
        int bIVSize = tDES.IV.Length;
        // The key is the first KeySize characters of the constant and the IV starts at character
        // 5, so the two overlap; ASCII gives one byte per character, so the byte counts match the
        // sizes the provider reports.
        byte[] bKey = Encoding.ASCII.GetBytes(copyRight.Substring(0, bKeySize));
        byte[] bIV = Encoding.ASCII.GetBytes(copyRight.Substring(5, bIVSize));
        _encryptor = tDES.CreateEncryptor(bKey, bIV);
        _decryptor = tDES.CreateDecryptor(bKey, bIV);
    }

    /// <summary>
    /// 暗号化
    /// </summary>
    /// <param name="buf">暗号化するデータ</param>
    /// <returns>暗号化されたデータ</returns>
    public String Encrypt(String buf)
    {
        MemoryStream ms = new MemoryStream();
        CryptoStream cryptStream = new CryptoStream(ms, _encryptor, CryptoStreamMode.Write);
        byte[] dataBy = Encoding.ASCII.GetBytes(buf);
        cryptStream.Write(dataBy, 0, dataBy.Length);
        // FlushFinalBlock writes the padded last block, so ToArray must come after it to get the
        // whole ciphertext.
        cryptStream.FlushFinalBlock();
        byte[] bufBy = ms.ToArray();
        cryptStream.Close();
        ms.Close();
        return Convert.ToBase64String(bufBy);
    }

    /// <summary>
    /// 復号化
    /// </summary>
    /// <param name="buf">復号化するデータ</param>
    /// <returns>復号化されたデータ</returns>
    public String Decrypt(String buf)
    {
        String retVal;
        try{
            byte[] bufBy = Convert.FromBase64String(buf);
            MemoryStream ms = new MemoryStream(bufBy);
            CryptoStream cryptStream = new CryptoStream(ms, _decryptor, CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cryptStream, Encoding.ASCII);
            retVal = sr.ReadToEnd();
            sr.Close();
            cryptStream.Close();
            ms.Close();
        } catch {
            // On any failure, such as input that is not Base64 or does not decrypt with this key,
            // the input string is returned unchanged.
            retVal = buf;
        }
        return retVal;
    }
}
