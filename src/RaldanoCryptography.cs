/*
 * Stores strings in PlayerPrefs in encrypted form and reads them back. SetString encodes the text
 * as UTF-8, encrypts it with AES and saves it as Base64; GetString reverses those steps. Both
 * build the cipher from the same Common key and IV. The Common strings must encode to valid AES
 * key and IV lengths.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// 暗号化 PlayerPrefs. AES-128-CBC, key Common.ENCRYPT_str, IV Common.DECRYPT_str, stored as Base64.
/// </summary>
public class RaldanoCryptography
{
	static Aes create()
	{
		Aes aes = Aes.Create();
		aes.Key = Encoding.UTF8.GetBytes(Common.ENCRYPT_str);
		aes.IV = Encoding.UTF8.GetBytes(Common.DECRYPT_str);
		return aes;
	}

	public static void SetString(string key, string value)
	{
		using (Aes aes = create())
		{
			byte[] data = Encoding.UTF8.GetBytes(value);
			PlayerPrefs.SetString(key, Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length)));
		}
		// Written to disk right away, not only when the app quits.
		PlayerPrefs.Save();
	}

	/// <summary>ない時は defaultValue.</summary>
	public static string GetString(string key, string defaultValue = "")
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}
		using (Aes aes = create())
		{
			// A stored value that is not valid Base64, or was not written by SetString, throws
			// here instead of returning defaultValue.
			byte[] data = Convert.FromBase64String(PlayerPrefs.GetString(key));
			return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}
}
