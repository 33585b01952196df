/*
 * Encrypts ASCII text with Triple DES and returns it as Base64, and turns such Base64 back into
 * text. The constructor builds the key and IV from the constant string and stores both transforms
 * in static fields. It must therefore run before Encrypt or Decrypt, and every new instance
 * replaces the transforms that all instances share.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;


/// <summary>
/// DES暗号化/複合化
/// </summary>
class Cipher
{
	// 鍵の元になる文字列
	const string copyRight = "PLACEHOLDER-CIPHER-KEY-MATERIAL-0123456789";

	#region // シンメトリック鍵
	static ICryptoTransform _encryptor;
	#endregion

	#region // 複合化鍵
	static ICryptoTransform _decryptor;
	#endregion

	/// <summary>
	/// 暗号化/複合化
	/// </summary>
	public Cipher()
	{
		// The key is the first Key.Length characters of the constant, and the IV is IV.Length
		// characters starting at offset 5; with the provider's default 24-byte key and 8-byte IV,
		// that is characters 0–23 and 5–12.
		TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();

		// キー長を求める
		int keyLen = DES.Key.Length;
		// 初期化ベクタのサイズを取得する
		int ivLen = DES.IV.Length;
		// キーを設定する
		byte[] key = ASCIIEncoding.ASCII.GetBytes(copyRight.Substring(0, keyLen));
		// 初期ベクタを設定する
		byte[] IV = ASCIIEncoding.ASCII.GetBytes(copyRight.Substring(5, ivLen));
		// 暗号化初期化
		_encryptor = DES.CreateEncryptor(key, IV);
		// 複合化初期化
		_decryptor = DES.CreateDecryptor(key, IV);
		return;
	}

	/// <summary>
	/// 暗号化
	/// </summary>
	public string Encrypt(string buf)
	{
		// 入出力先はメモリーストリーム
		MemoryStream buffer = new MemoryStream();

		CryptoStream cs = new CryptoStream(buffer, _encryptor, CryptoStreamMode.Write);
		// Only ASCII text survives the round trip, because the ASCII encoder replaces any other
		// character before encryption.
		byte[] bin = System.Text.Encoding.ASCII.GetBytes(buf);
		cs.Write(bin, 0, bin.Length);
		// FlushFinalBlock writes the padded last block; reading the buffer before this call would
		// leave that block out.
		cs.FlushFinalBlock();
		byte[] encText = buffer.ToArray();

		cs.Close();
		buffer.Close();

		return Convert.ToBase64String(encText);
	}

	/// <summary>
	/// 複合化
	/// </summary>
	public string Decrypt(string buf)
	{
		string result;
		try
		{
			// 文字列からバイトに変更
			byte[] binary = Convert.FromBase64String(buf);
			// 複合化した文字列の長さはわからないので、メモリストリームを使って入力する
			MemoryStream ms = new MemoryStream(binary);
			// 複合化
			CryptoStream cs = new CryptoStream(ms, _decryptor, CryptoStreamMode.Read);
			StreamReader reader = new StreamReader(cs, System.Text.Encoding.ASCII);
			result = reader.ReadToEnd();

			reader.Close();
			cs.Close();
			ms.Close();
		}
		catch
		{
			// Text that is not valid Base64, or that does not decrypt, is returned unchanged, so
			// callers may pass a value that was never encrypted.
			result = buf;
		}
		return result;
	}
}
