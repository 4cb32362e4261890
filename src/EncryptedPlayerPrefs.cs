/*
 * Stores strings and ints in PlayerPrefs under the hex SHA-256 of the key name, with values
 * AES-CBC encrypted and Base64 encoded. The AES key is a SHA-256 hash, so it is 32 bytes. Each
 * value's IV is the MD5 of its key name, whose 16 bytes match the AES block size. Ints are stored
 * as decimal text.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs with hashed keys and AES-encrypted values, so neither reads as plain text in the
/// prefs file.
/// </summary>
public static class EncryptedPlayerPrefs
{
	private static readonly byte[] _key = SHA256.HashData(Encoding.UTF8.GetBytes("egg_player_prefs"));

	public static string GetString(string key, string defaultValue)
	{
		// A missing key returns the default without any decryption. A stored value that is not
		// valid Base64, or that has bad padding, throws instead.
		if (!HasKey(key)) return defaultValue;
		using (Aes aes = Aes.Create())
		{
			aes.Key = _key;
			byte[] value = aes.DecryptCbc(Convert.FromBase64String(PlayerPrefs.GetString(hash(key))), MD5.HashData(Encoding.UTF8.GetBytes(key)));
			return Encoding.UTF8.GetString(value);
		}
	}

	public static void SetString(string key, string value)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = _key;
			byte[] encrypted = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), MD5.HashData(Encoding.UTF8.GetBytes(key)));
			PlayerPrefs.SetString(hash(key), Convert.ToBase64String(encrypted));
		}
	}

	public static int GetInt(string key, int defaultValue)
	{
		string value = GetString(key, null);
		// Text that is not an int makes int.Parse throw.
		return value == null ? defaultValue : int.Parse(value);
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(hash(key));
	}

	private static string hash(string key)
	{
		return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key)));
	}
}
