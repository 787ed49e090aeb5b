using UnityEngine;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Sits beside the component it guards: IsValid is true when Code equals the ToString() of another
/// component on the same object (CoinsManager gives the MD5 of its own setting).
/// </summary>
public class GenerateMD5Code : MonoBehaviour
{
    public string Code;

    public bool IsValid
    {
        get { return GetComponents<Component>().Any(c => c != this && c.ToString() == Code); }
    }

    public static string Md5Sum(string strToEncrypt)
    {
        byte[] hashBytes = new MD5CryptoServiceProvider().ComputeHash(new UTF8Encoding().GetBytes(strToEncrypt));

        // Lowercase hex, two digits a byte, as in Car, Map and Profile.
        string hashString = "";
        for (int i = 0; i < hashBytes.Length; i++)
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        return hashString;
    }
}
