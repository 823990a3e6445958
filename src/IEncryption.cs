/// <summary>
/// Encrypts a text with a password, and gives it back with the same password.
/// </summary>
public interface IEncryption {
	string Encrypt(string plainText, string password);

	bool TryDecrypt(string cipherText, string password, out string plainText);
}
