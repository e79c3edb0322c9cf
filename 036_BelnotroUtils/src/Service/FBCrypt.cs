using System;
using System.Security.Cryptography;
using System.Text;

namespace Belnotro.Utils.Service
{
	/// <summary>
	/// Encrypts the values the program stores in its settings file and the registry (user name,
	/// password, dates). AES with a fixed key and IV, so one text always gives the same Base64
	/// ciphertext and callers can compare ciphertexts to see whether a value changed.
	/// </summary>
	public static class FBCrypt
	{
		private static readonly byte[] sm_key;
		private static readonly byte[] sm_iv;

		static FBCrypt()
		{
			byte[] seed = Encoding.UTF8.GetBytes("Belnotro.Utils.Service.FBCrypt");
			using (SHA256 sha = SHA256.Create())
			{
				sm_key = sha.ComputeHash(seed);
			}
			using (MD5 md5 = MD5.Create())
			{
				sm_iv = md5.ComputeHash(seed);
			}
		}

		public static string Encrypt(string text)
		{
			using (Aes aes = Aes.Create())
			using (ICryptoTransform encryptor = aes.CreateEncryptor(sm_key, sm_iv))
			{
				byte[] plain = Encoding.UTF8.GetBytes(text);
				return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
			}
		}

		/// <summary>
		/// Throws FormatException or CryptographicException for text that Encrypt did not make.
		/// </summary>
		public static string Decrypt(string cipherText)
		{
			using (Aes aes = Aes.Create())
			using (ICryptoTransform decryptor = aes.CreateDecryptor(sm_key, sm_iv))
			{
				byte[] cipher = Convert.FromBase64String(cipherText);
				return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
			}
		}
	}
}
