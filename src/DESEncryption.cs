/*
 * Encrypts text with DES under a password-derived key. Each call draws a random IV, uses it as the
 * PBKDF2 salt, and prepends it to the ciphertext before Base64 encoding. TryDecrypt takes the
 * first 8 bytes back as the IV and salt, rederives the same key, and reports failure as false with
 * empty output.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class DESEncryption : IEncryption {
	private const int Iterations = 1000; 
	public DESEncryption(){}
	
	public string Encrypt(string plainText, string password)
	{
		if (plainText == null)     throw new ArgumentNullException("plainText");
		if (String.IsNullOrEmpty(password))    throw new ArgumentNullException("password");
		
		var algorithm = new DESCryptoServiceProvider(); 
		
		algorithm.GenerateIV(); 
		
		var generatedPassword = new Rfc2898DeriveBytes(password, algorithm.IV, Iterations); 
		
		var key = generatedPassword.GetBytes(8); 
		
		
		using (var memoryStream = new MemoryStream()) 
		{ 
			using (var encryptor = new CryptoStream(memoryStream, algorithm.CreateEncryptor(key, algorithm.IV), CryptoStreamMode.Write)) 
			{ 
				// This is written straight to the underlying stream before any encrypted bytes, so
				// the IV forms the first 8 bytes of the output.
				memoryStream.Write(algorithm.IV, 0, algorithm.IV.Length); 
				
				byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText); 
				encryptor.Write(plainTextBytes, 0, plainTextBytes.Length); 
				// Pads and emits the last block. A 5-byte text becomes 8 IV bytes plus 8 cipher
				// bytes, which is 24 Base64 characters.
				encryptor.FlushFinalBlock(); 
				
				return Convert.ToBase64String(memoryStream.ToArray()); 
			} 
		} 
	}
	
	public bool TryDecrypt(string cipherText, string password, out string plainText)
	{
		if (String.IsNullOrEmpty(cipherText) || String.IsNullOrEmpty(password))
		{
			plainText = String.Empty;
			return false;
		}
		
		try
		{
			// Invalid Base64, bad padding from a wrong password, and similar errors land in the
			// catch below.
			var buffer = Convert.FromBase64String(cipherText);
			
			using (var memoryStream = new MemoryStream(buffer))
			{
				var algorithm = new DESCryptoServiceProvider();
				var iv = new byte[8];
				memoryStream.Read(iv, 0, iv.Length);
				
				var generatedPassword = new Rfc2898DeriveBytes(password, iv, Iterations);
				var key = generatedPassword.GetBytes(8);
				using (var decryptor = new CryptoStream( memoryStream, algorithm.CreateDecryptor(key, iv), CryptoStreamMode.Read)) 
				using (var streamReader = new StreamReader(decryptor))
				{
					plainText = streamReader.ReadToEnd();
					return true;
				}
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex);
			plainText = String.Empty;
			return false;
		}
	}
	
}
