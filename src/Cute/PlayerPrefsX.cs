using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Cute
{
	/// <summary>
	/// PlayerPrefs with encrypted values. Keys stay plain PlayerPrefs keys; each value is encrypted
	/// with the password passed in. A missing key gives the default passed in (null for an object).
	/// The setters don't call PlayerPrefs.Save.
	/// </summary>
	public static class PlayerPrefsX
	{
		static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

		public static void SetEncriptString(string key, string value, string password)
		{
			PlayerPrefs.SetString(key, Encrypt(value ?? "", password));
		}

		public static string GetEncriptString(string key, string password, string defaultValue = "")
		{
			return PlayerPrefs.HasKey(key) ? Decrypt(PlayerPrefs.GetString(key), password) : defaultValue;
		}

		public static void SetEncriptInt(string key, int value, string password)
		{
			SetEncriptString(key, value.ToString(CultureInfo.InvariantCulture), password);
		}

		public static int GetEncriptInt(string key, string password, int defaultValue = 0)
		{
			return PlayerPrefs.HasKey(key) ? int.Parse(GetEncriptString(key, password), CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetEncriptLong(string key, long value, string password)
		{
			SetEncriptString(key, value.ToString(CultureInfo.InvariantCulture), password);
		}

		public static long GetEncriptLong(string key, string password, long defaultValue = 0)
		{
			return PlayerPrefs.HasKey(key) ? long.Parse(GetEncriptString(key, password), CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetEncriptFloat(string key, float value, string password)
		{
			SetEncriptString(key, value.ToString("R", CultureInfo.InvariantCulture), password);
		}

		public static float GetEncriptFloat(string key, string password, float defaultValue = 0f)
		{
			return PlayerPrefs.HasKey(key) ? float.Parse(GetEncriptString(key, password), CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetEncriptObject<T>(string key, T value, string password)
		{
			SetEncriptString(key, JsonSerializer.Serialize(value, jsonOptions), password);
		}

		public static T GetEncriptObject<T>(string key, string password)
		{
			return PlayerPrefs.HasKey(key) ? JsonSerializer.Deserialize<T>(GetEncriptString(key, password), jsonOptions) : default(T);
		}

		static byte[] Key(string password)
		{
			using (SHA256 sha = SHA256.Create()) {
				return sha.ComputeHash(Encoding.UTF8.GetBytes(password));
			}
		}

		static string Encrypt(string plain, string password)
		{
			using (Aes aes = Aes.Create()) {
				aes.Key = Key(password);
				aes.GenerateIV();
				using (MemoryStream ms = new MemoryStream()) {
					ms.Write(aes.IV, 0, aes.IV.Length);
					using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write)) {
						byte[] data = Encoding.UTF8.GetBytes(plain);
						cs.Write(data, 0, data.Length);
					}
					return Convert.ToBase64String(ms.ToArray());
				}
			}
		}

		static string Decrypt(string cipher, string password)
		{
			byte[] all = Convert.FromBase64String(cipher);
			using (Aes aes = Aes.Create()) {
				aes.Key = Key(password);
				byte[] iv = new byte[16];
				Array.Copy(all, iv, 16);
				aes.IV = iv;
				using (MemoryStream ms = new MemoryStream(all, 16, all.Length - 16))
				using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
				using (StreamReader reader = new StreamReader(cs, Encoding.UTF8)) {
					return reader.ReadToEnd();
				}
			}
		}
	}
}
