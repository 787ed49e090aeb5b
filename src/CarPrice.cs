/*
 * Shows the price of the car being shown in a Text, or nothing once that car is bought.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarPrice : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        RefreshPrice();
    }

    public void RefreshPrice()
    {
        var carsContainer = GameObject.Find("Cars");
        bool bought = carsContainer.GetComponent<CarChooser>().CurrentCarBought;
        int price = GetCarPrice();


        // A price that fails its hash check shows as int.MaxValue.
        GetComponent<Text>().text = bought ? string.Empty : price.ToString();
    }
    int GetCarPrice()
    {
        return GameObject.Find("Cars").GetComponent<CarChooser>().CurrentCarPrice;
    }
}
