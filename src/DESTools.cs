using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES (CBC, PKCS7) text encryption for the payment server messages. The 8-byte key is also the
/// IV; the cipher text travels as upper-case hex, which needs no escaping in a URL.
/// </summary>
public class DESTools {

	public static string DESEnCode2(string data, string key)
	{
		using (DES des = DES.Create())
		{
			byte[] k = Encoding.UTF8.GetBytes(key);
			byte[] plain = Encoding.UTF8.GetBytes(data);
			byte[] cipher = des.CreateEncryptor(k, k).TransformFinalBlock(plain, 0, plain.Length);
			return Convert.ToHexString(cipher);
		}
	}

	/// <summary>
	/// Returns "" for anything that is not hex of a cipher made with this key.
	/// </summary>
	public static string DESDeCode2(string data, string key)
	{
		try
		{
			using (DES des = DES.Create())
			{
				byte[] k = Encoding.UTF8.GetBytes(key);
				byte[] cipher = Convert.FromHexString(Uri.UnescapeDataString(data ?? "").Trim());
				byte[] plain = des.CreateDecryptor(k, k).TransformFinalBlock(cipher, 0, cipher.Length);
				return Encoding.UTF8.GetString(plain);
			}
		}
		catch (Exception)
		{
			return "";
		}
	}
}
