using System;
using System.Text;
using System.Data;
using System.Data.Common;

using System.Security.Cryptography;
using System.IO;

namespace TeamServer.Data
{
	/// <summary>
	/// Encryption/Decryption utility class	
	/// </summary>
	public class EncryptionClass
	{
		internal const string Default_PassPhrase = "PASSPHRASE_PLACEHOLDER";
		internal const string Default_SaltValue = "SALT_PLACEHOLDER";
		internal const string Default_InitVector = "IV_PLACEHOLDER16";
		internal const string HashAlgorithm_SHA1 = "SHA1";
		internal const string HashAlgorithm_MD5 = "MD5";
		internal const int Default_KeySize = 256;

		public string PassPhrase;
		public string SaltValue;

		private string hashAlgorithm;
		public string HashAlgorithm
		{
			get{return hashAlgorithm;}
			set
			{
				if(string.Compare(value, HashAlgorithm_MD5, true) == 0)
				{					
					hashAlgorithm = HashAlgorithm_MD5;
					return;
				}
				if(string.Compare(value, HashAlgorithm_SHA1, true) == 0)
				{					
					hashAlgorithm = HashAlgorithm_SHA1;
					return;
				}
				throw new Exception(string.Format("Hash algorithm only accept values {0} and {1}", HashAlgorithm_SHA1, HashAlgorithm_MD5));
			}
		}

		public string InitVector;

		private int keySize;
		public int KeySize
		{
			get{return keySize;}
			set
			{
				switch(value)
				{
					case 128:
					case 192:
					case 256:
						keySize = value;
						return;
				}
				throw new Exception("Key size may only accept values 128, 192 and 256");
			}
		}

		public EncryptionClass()
		{
			initDefaults();
		}

		private void initDefaults()
		{
			PassPhrase = Default_PassPhrase;
			SaltValue = Default_SaltValue;
			HashAlgorithm = HashAlgorithm_SHA1;
			InitVector = Default_InitVector;
			KeySize = Default_KeySize;
		}

		/// <summary>
		/// Encrypts plain text.
		/// </summary>
		/// <param name="plainText">
		/// Plaintext value to be encrypted.
		/// </param>
		/// <param name="passwordIterations">
		/// Number of iterations used to generate password.
		/// </param>
		/// <returns>
		/// Ciphertext
		/// </returns>
		public byte[] Encrypt(string plainText, 
			int passwordIterations)
		{
			return Encrypt(plainText, PassPhrase, SaltValue, HashAlgorithm, passwordIterations, InitVector, KeySize);
		}

		/// <summary>
		/// Decrypts cipher text.
		/// </summary>
		/// <param name="cipherTextBytes">
		/// Ciphertext value to be decrypted.
		/// </param>
		/// <param name="passwordIterations">
		/// Number of iterations used to generate password.
		/// </param>
		/// <returns>
		/// Decrypted plainText
		/// </returns>
		public string Decrypt(byte[] cipherTextBytes,
			int passwordIterations)
		{			
			return Decrypt(cipherTextBytes, PassPhrase, SaltValue, HashAlgorithm, passwordIterations, InitVector, KeySize);
		}

		/// <summary>
		/// Encrypts specified plaintext using Rijndael symmetric key algorithm
		/// and returns the encrypted bytes.
		/// </summary>
		/// <param name="plainText">
		/// Plaintext value to be encrypted.
		/// </param>
		/// <param name="passPhrase">
		/// Passphrase from which a pseudo-random password will be derived. The
		/// derived password will be used to generate the encryption key.
		/// Passphrase can be any string.
		/// </param>
		/// <param name="saltValue">
		/// Salt value used along with passphrase to generate password. Salt can
		/// be any string.
		/// </param>
		/// <param name="hashAlgorithm">
		/// Hash algorithm used to generate password. Allowed values are: "MD5" and
		/// "SHA1". SHA1 hashes are a bit slower, but more secure than MD5 hashes.
		/// </param>
		/// <param name="passwordIterations">
		/// Number of iterations used to generate password. One or two iterations
		/// should be enough.
		/// </param>
		/// <param name="initVector">
		/// Initialization vector (or IV). This value is required to encrypt the
		/// first block of plaintext data. For RijndaelManaged class IV must be 
		/// exactly 16 ASCII characters long.
		/// </param>
		/// <param name="keySize">
		/// Size of encryption key in bits. Allowed values are: 128, 192, and 256. 
		/// Longer keys are more secure than shorter keys.
		/// </param>
		/// <returns>
		/// Encrypted value as a byte array.
		/// </returns>
		public static byte[] Encrypt(string plainText, 
			string passPhrase,
			string saltValue,
			string hashAlgorithm,
			int passwordIterations,
			string initVector,
			int keySize)
		{
			// Convert strings into byte arrays.
			// Let us assume that strings only contain ASCII codes.
			// If strings include Unicode characters, use Unicode, UTF7, or UTF8 
			// encoding.
			byte[] initVectorBytes = System.Text.Encoding.ASCII.GetBytes(initVector);
			byte[] saltValueBytes  = System.Text.Encoding.ASCII.GetBytes(saltValue);

			// Convert our plaintext into a byte array.
			// Let us assume that plaintext contains UTF8-encoded characters.
			byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);

			// First, we must create a password, from which the key will be derived.
			// This password will be generated from the specified passphrase and 
			// salt value. The password will be created using the specified hash 
			// algorithm. Password creation can be done in several iterations.
			PasswordDeriveBytes password = new PasswordDeriveBytes(
				passPhrase, 
				saltValueBytes, 
				hashAlgorithm, 
				passwordIterations);

			// Use the password to generate pseudo-random bytes for the encryption
			// key. Specify the size of the key in bytes (instead of bits).
			byte[] keyBytes = password.GetBytes(keySize / 8);

			// Create uninitialized Rijndael encryption object.
			RijndaelManaged symmetricKey = new RijndaelManaged();

			// It is reasonable to set encryption mode to Cipher Block Chaining
			// (CBC). Use default options for other symmetric key parameters.
			symmetricKey.Mode = CipherMode.CBC;		

			// Generate encryptor from the existing key bytes and initialization 
			// vector. 
			ICryptoTransform encryptor = symmetricKey.CreateEncryptor(
				keyBytes, 
				initVectorBytes);

			// Define memory stream which will be used to hold encrypted data.
			MemoryStream memoryStream = new MemoryStream();		

			// Define cryptographic stream (always use Write mode for encryption).
			CryptoStream cryptoStream = new CryptoStream(memoryStream, 
				encryptor,
				CryptoStreamMode.Write);
			// Start encrypting.
			cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);

			// Finish encrypting.
			cryptoStream.FlushFinalBlock();

			// Convert our encrypted data from a memory stream into a byte array.
			byte[] cipherTextBytes = memoryStream.ToArray();

			// Close both streams.
			memoryStream.Close();
			cryptoStream.Close();

			// Return encrypted bytes.
			return cipherTextBytes;
		}

		/// <summary>
		/// Decrypts specified ciphertext using Rijndael symmetric key algorithm.
		/// </summary>
		/// <param name="cipherTextBytes">
		/// Ciphertext value to be decrypted. 
		/// </param>
		/// <param name="passPhrase">
		/// Passphrase from which a pseudo-random password will be derived. The
		/// derived password will be used to generate the encryption key.
		/// Passphrase can be any string. In this example we assume that this
		/// passphrase is an ASCII string.
		/// </param>
		/// <param name="saltValue">
		/// Salt value used along with passphrase to generate password. Salt can
		/// be any string. In this example we assume that salt is an ASCII string.
		/// </param>
		/// <param name="hashAlgorithm">
		/// Hash algorithm used to generate password. Allowed values are: "MD5" and
		/// "SHA1". SHA1 hashes are a bit slower, but more secure than MD5 hashes.
		/// </param>
		/// <param name="passwordIterations">
		/// Number of iterations used to generate password. One or two iterations
		/// should be enough.
		/// </param>
		/// <param name="initVector">
		/// Initialization vector (or IV). This value is required to encrypt the
		/// first block of plaintext data. For RijndaelManaged class IV must be
		/// exactly 16 ASCII characters long.
		/// </param>
		/// <param name="keySize">
		/// Size of encryption key in bits. Allowed values are: 128, 192, and 256.
		/// Longer keys are more secure than shorter keys.
		/// </param>
		/// <returns>
		/// Decrypted string value.
		/// </returns>
		public static string Decrypt(byte[] cipherTextBytes, 
			string passPhrase,
			string saltValue,
			string hashAlgorithm,
			int passwordIterations,
			string initVector,
			int keySize)					 
		{
			// Convert strings defining encryption key characteristics into byte
			// arrays. Let us assume that strings only contain ASCII codes.
			// If strings include Unicode characters, use Unicode, UTF7, or UTF8
			// encoding.
			byte[] initVectorBytes = System.Text.Encoding.ASCII.GetBytes(initVector);
			byte[] saltValueBytes  = System.Text.Encoding.ASCII.GetBytes(saltValue);

			// First, we must create a password, from which the key will be 
			// derived. This password will be generated from the specified 
			// passphrase and salt value. The password will be created using
			// the specified hash algorithm. Password creation can be done in
			// several iterations.
			PasswordDeriveBytes password = new PasswordDeriveBytes(
				passPhrase, 
				saltValueBytes, 
				hashAlgorithm, 
				passwordIterations);

			// Use the password to generate pseudo-random bytes for the encryption
			// key. Specify the size of the key in bytes (instead of bits).
			byte[] keyBytes = password.GetBytes(keySize / 8);

			// Create uninitialized Rijndael encryption object.
			RijndaelManaged symmetricKey = new RijndaelManaged();

			// It is reasonable to set encryption mode to Cipher Block Chaining
			// (CBC). Use default options for other symmetric key parameters.
			symmetricKey.Mode = CipherMode.CBC;

			// Generate decryptor from the existing key bytes and initialization 
			// vector. Key size will be defined based on the number of the key 
			// bytes.
			ICryptoTransform decryptor = symmetricKey.CreateDecryptor(
				keyBytes, 
				initVectorBytes);

			// Define memory stream which holds the encrypted data.
			MemoryStream		memoryStream = new MemoryStream(cipherTextBytes);

			// Define cryptographic stream (always use Read mode for decryption).
			CryptoStream cryptoStream = new CryptoStream(memoryStream, 
				decryptor,
				CryptoStreamMode.Read);

			// Since at this point we don't know what the size of decrypted data
			// will be, allocate the buffer long enough to hold ciphertext;
			// plaintext is never longer than ciphertext.
			byte[] plainTextBytes = new byte[cipherTextBytes.Length];

			// Start decrypting.
			int decryptedByteCount = cryptoStream.Read(plainTextBytes, 
				0, 
				plainTextBytes.Length);

			// Close both streams.
			memoryStream.Close();
			cryptoStream.Close();

			// Convert decrypted data into a string. 
			// Let us assume that the original plaintext string was UTF8-encoded.
			string plainText = System.Text.Encoding.UTF8.GetString(plainTextBytes, 
				0, 
				decryptedByteCount);

			// Return decrypted string.   
			return plainText;
		}
	}
}
