/*
 * Drives the buy/activate button for the car the CarChooser on the "Cars" object is showing.
 * SelectMode picks a sprite and a click action from whether that car is bought and whether it is
 * the profile's car, and Buy_Active runs that action. Buying goes through Profile and then
 * activates the car, and each activation re-runs SelectMode so the button shows the new state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BuyButtonStyle : MonoBehaviour
{
    public Sprite BuyMode;
    public Sprite ActivatedMode;
    public Sprite ActiveMode;

    /// <summary>
    /// Stays null until SelectMode runs in Start, so a click before that does nothing.
    /// </summary>
    private Action _buy_ActiveCar = null;

    void Start()
    {
        SelectMode();
    }

    public void Buy_Active()
    {
        if (_buy_ActiveCar != null)
            _buy_ActiveCar();
    }

    public void SelectMode()
    {
        var carsContainer = GameObject.Find("Cars");
        var chooser = carsContainer.GetComponent<CarChooser>();
        bool bought = chooser.CurrentCarBought;
        bool current = chooser.CurrentCarActivated;

        Image image = GetComponent<Image>();

        // The three conditions cannot overlap, so exactly one sprite and action is chosen for
        // every bought/current combination.
        if (!bought)
        {
            image.sprite = BuyMode;
            _buy_ActiveCar = BuyCar;
        }
        if (bought&& current)
        {
            image.sprite = ActivatedMode;
            _buy_ActiveCar = ActiveCar;
        }
        if (bought && !current)
        {
            image.sprite = ActiveMode;
            _buy_ActiveCar = ActiveCar;
        }
    }

    void BuyCar()
    {
        var chooser = GameObject.Find("Cars").GetComponent<CarChooser>();
        int index = chooser.CurrentCarIndex;
        int price = chooser.CurrentCarPrice;

        // A price whose hash fails comes back as int.MaxValue, so this branch sends the player to
        // the coin shop instead of buying.
        if (price > Profile.GetCoins())
        {
			loadnewscene obj = new loadnewscene ();
			obj.LoadNextLevel("shopcoin");
            return;
        }

        Profile.BuyCar(index, price);

        ActiveCar();
    }

    void ActiveCar()
    {
        var carsContainer = GameObject.Find("Cars");
        carsContainer.GetComponent<CarChooser>().SetActiveCar();
        SelectMode();
    }
}
