/*
 * Encrypts a string with DES under a key derived from a password by PBKDF2, using a fresh random
 * IV as the salt, and returns Base64 of the IV followed by the ciphertext. TryDecrypt reverses
 * this by reading the first 8 bytes as IV and salt, deriving the key again and decrypting the
 * rest. Both methods must agree on Iterations, the 8-byte key and that byte layout.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class DESEncryption : IEncryption {
	private const int Iterations = 1000;

	public string Encrypt(string plainText, string password) {
		if ( plainText == null ) { throw new ArgumentNullException("plainText"); }
		if ( string.IsNullOrEmpty(password) ) { throw new ArgumentNullException("password"); }

		var dcsp = new DESCryptoServiceProvider();
		//DCSPのIVは初期化ベクトル
		dcsp.GenerateIV();

		const int keySize = 8;
		// Because the IV doubles as salt, each call derives a different key from the same
		// password.
		var key
			= new Rfc2898DeriveBytes(password,  dcsp.IV,  Iterations).GetBytes(keySize);

		using ( var dest = new MemoryStream() ) {
			using ( var cs = new CryptoStream(dest,  dcsp.CreateEncryptor(key, dcsp.IV),  CryptoStreamMode.Write) ) {
				// Written straight to dest before any cipher bytes, so the output is the 8 raw IV
				// bytes and then the ciphertext.
				dest.Write(dcsp.IV, 0, dcsp.IV.Length);
				var src = Encoding.UTF8.GetBytes(plainText);
				cs.Write(src, 0, src.Length);
				// Pads and writes the final block so that dest holds the complete ciphertext
				// before it is read.
				cs.FlushFinalBlock();
				return Convert.ToBase64String(dest.ToArray());
			}
		}
	}

	public bool TryDecrypt(string cipherText, string password, out string plainText) {
		// Empty input returns false with an empty result instead of throwing.
		if ( string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password) ) {
			plainText = string.Empty;
			return false;
		}
		try {
			var src = Convert.FromBase64String(cipherText);
			using ( var ms = new MemoryStream(src) ) {
				var dcsp = new DESCryptoServiceProvider();
				var iv = new byte[8];
				//ここでIVのバイト列 (src配列の先頭8バイト) しか読んでない
				ms.Read(iv, 0, iv.Length);

				const int keySize = 8;
				var key = new Rfc2898DeriveBytes(password, iv, Iterations).GetBytes(keySize);

				using ( var cs = new CryptoStream(ms, dcsp.CreateDecryptor(key, iv), CryptoStreamMode.Read) ) {
					using ( var sr = new StreamReader(cs) ) {
						// The default StreamReader encoding is UTF-8, matching Encrypt.
						plainText = sr.ReadToEnd();
						return true;
					}
				}
			}
		}
		catch ( Exception e ) {
			// Malformed Base64 or any decryption error is reported by returning false.
			Console.WriteLine(e);
			plainText = string.Empty;
			return false;
		}
	}
}
