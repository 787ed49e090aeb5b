/*
 * Holds one car's stats and shows or hides it by comparing its sibling index with a selected
 * index. IsPriceValid compares an MD5 of a key plus Price with HashCode, so a changed Price no
 * longer matches.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class Car : MonoBehaviour
{
    public int Price;
    public string CarName;
    public int Power;
    public int Speed;
    public int Velocity;
    public int Acceleration;

    public string HashCode;
    private static string SecretKey = "CAR_PRICE_SECRET_KEY";
    public void Active(int index)
    {
        // The sibling index is the car's position under its parent, the same number CarChooser
        // broadcasts as the current car.
        bool active = GetIndex() == index;
        this.renderer.enabled = active;
		// Only direct children are toggled; renderers and lights deeper in the hierarchy keep
		// their state.
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild(i).gameObject.renderer != null)
				transform.GetChild(i).gameObject.renderer.enabled= active;
			if (transform.GetChild(i).light != null)
				transform.GetChild(i).light.enabled = active;
		}

	}

    public void UnLoad(int index)
    {
        gameObject.SetActive(GetIndex() == index);
    }

    int GetIndex()
    {
        return transform.GetSiblingIndex();
    }
    private static string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, e.g. 0x0A gives "0a", so the 16-byte
            // digest gives 32 characters.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
    public bool IsPriceValid()
    {
        // The key comes before the price, so HashCode must be built from the same order.
        return Md5Sum(SecretKey + Price.ToString()) == HashCode;
    }
}
