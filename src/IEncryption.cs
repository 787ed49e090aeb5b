/// <summary>
/// Declares password-based string encryption; decryption reports success through a boolean result.
/// </summary>
public interface IEncryption
{
	string Encrypt(string plainText, string password);
	bool TryDecrypt(string cipherText, string password, out string plainText);
}
