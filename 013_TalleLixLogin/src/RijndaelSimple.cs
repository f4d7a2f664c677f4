using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TalleLix.Login
{
	/// <summary>
	/// Rijndael (CBC) encryption with a key derived from a pass phrase and salt (PasswordDeriveBytes);
	/// the same signatures as TeamServer.Data.EncryptionClass.Encrypt/Decrypt. LoginForm keeps the
	/// remembered password with it in synch.bin.
	/// </summary>
	public class RijndaelSimple
	{
		/// <summary>
		/// Encrypts the UTF-8 bytes of plainText. The salt and the init vector (16 characters) are
		/// taken as ASCII; hashAlgorithm is "SHA1" or "MD5"; keySize is 128, 192 or 256 bits.
		/// </summary>
		public static byte[] Encrypt(string plainText, string passPhrase, string saltValue, string hashAlgorithm,
			int passwordIterations, string initVector, int keySize)
		{
			byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
			using (ICryptoTransform encryptor = CreateRijndael().CreateEncryptor(
				GetKey(passPhrase, saltValue, hashAlgorithm, passwordIterations, keySize), Encoding.ASCII.GetBytes(initVector)))
			using (MemoryStream memoryStream = new MemoryStream())
			{
				using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
				{
					cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
					cryptoStream.FlushFinalBlock();
				}
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// Decrypts what Encrypt made with the same arguments; throws CryptographicException when the
		/// arguments differ.
		/// </summary>
		public static string Decrypt(byte[] cipherTextBytes, string passPhrase, string saltValue, string hashAlgorithm,
			int passwordIterations, string initVector, int keySize)
		{
			using (ICryptoTransform decryptor = CreateRijndael().CreateDecryptor(
				GetKey(passPhrase, saltValue, hashAlgorithm, passwordIterations, keySize), Encoding.ASCII.GetBytes(initVector)))
			using (CryptoStream cryptoStream = new CryptoStream(new MemoryStream(cipherTextBytes), decryptor, CryptoStreamMode.Read))
			using (StreamReader reader = new StreamReader(cryptoStream, Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}

		private static byte[] GetKey(string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, int keySize)
		{
			PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, Encoding.ASCII.GetBytes(saltValue),
				hashAlgorithm, passwordIterations);
			return password.GetBytes(keySize / 8);
		}

		private static RijndaelManaged CreateRijndael()
		{
			RijndaelManaged symmetricKey = new RijndaelManaged();
			symmetricKey.Mode = CipherMode.CBC;
			return symmetricKey;
		}
	}
}
