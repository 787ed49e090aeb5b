/*
 * Stores strings in PlayerPrefs under the uppercase-hex MD5 of the key name, with values encrypted
 * by DESEncryption under a caller-supplied password. Reads hash the key the same way before
 * looking up and decrypting, and HasKey tests only the hashed name. The plain key is never
 * written, so entries are reachable only through these methods.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.Linq;

public static class SecurePlayerPrefs
{
    // SetString
    public static void SetString(string key, string value, string password)
    {
        // Create encryptor
        DESEncryption encryption = new DESEncryption();
        
		// The same hashing must be used by GetString and HasKey, or entries would not be found.
		string md5Key = GenerateMD5 (key);
		// Encrypt
		string encrypted = encryption.Encrypt(value, password);

		// Save
		PlayerPrefs.SetString(md5Key, encrypted);
    }
    
    // GetString
    public static string GetString(string key, string password)
    {
		// Find key
		string md5Key = GenerateMD5 (key);
        // A missing key yields an empty string, without decrypting.
        if (PlayerPrefs.HasKey(md5Key))
        {
            // Create encryptor
            DESEncryption encryption = new DESEncryption();
            
            // Load
            string encrypted = PlayerPrefs.GetString(md5Key);
            
            // Decrypt
            string decrypted;
            encryption.TryDecrypt(encrypted, password, out decrypted);
            
            return decrypted;
        }
        
        // Default

        return string.Empty;
    }
    
    // GetString
    public static string GetString(string key, string defaultValue, string password)
    {
        // The default is used only when the hashed key is absent; a present entry is decrypted
        // even if the password differs.
        if (HasKey(key))
        {
            return GetString(key, password);
        }
        else
        {
            return defaultValue;
        }
    }
    
    // HasKey
    public static bool HasKey(string key)
    {
        string md5Key = GenerateMD5(key);

        bool hasKey = PlayerPrefs.HasKey(md5Key);
        
        return hasKey;
    }

    // Generate MD5 for key
    private static string GenerateMD5(string text)
    {
        MD5 md5 = MD5.Create();
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        byte[] hash = md5.ComputeHash(bytes);
        
        // Create Hex
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // "X2" gives two uppercase digits per byte, e.g. 10 becomes "0A", so keys are always
            // 32 characters.
            builder.Append(hash[i].ToString("X2"));
        }
        
        return builder.ToString();
    }
}
