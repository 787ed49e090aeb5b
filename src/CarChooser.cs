/*
 * Lets the player step through the cars that are children of this object, either all of them or
 * only those Profile lists as bought, and shows the chosen one by broadcasting to the Car
 * components. _cars holds the selectable child indices, _currentCarIndex the position in that
 * list, and _currentCar the child index itself. The properties read the shown car, its price and
 * its bought or active state through that child index.
 */
using UnityEngine;
using System.Linq;

public class CarChooser : MonoBehaviour
{
    private int _currentCarIndex;
    private int _currentCar;
    private int[] _cars;
	//default one is false
	public bool ShowAllCars;
	public bool Unload;

    void Start()
    {
        _currentCar = Profile.GetCar();
        LoadCarIndeces();

        // IndexOf returns -1 when the profile's car is not in the list, while _currentCar still
        // holds that car.
        _currentCarIndex = System.Array.IndexOf(_cars, _currentCar);
        ShowCar();
    }

    public void NextCar()
    {
        // With three cars, position 2 wraps to 0.
        _currentCarIndex = (_currentCarIndex + 1) % _cars.Length;
        _currentCar = _cars[_currentCarIndex];
        ShowCar();
    }

    public void PreviousCar()
    {
        // Adding the length keeps the result non-negative, since C# % keeps the sign of the
        // dividend: from 0 with three cars, (0 - 1 + 3) % 3 = 2.
        _currentCarIndex = (_currentCarIndex - 1 + _cars.Length) % _cars.Length;
        _currentCar = _cars[_currentCarIndex];
        ShowCar();
    }

    public void SetActiveCar()
    {
        Profile.SetCar(_currentCar);
    }

    void LoadCarIndeces()
    {
		if (ShowAllCars) {
			_cars = new int[transform.childCount];
			for (int i = 0; i < _cars.Length; i++)
				_cars[i] = i;
		}
		else
			_cars = Profile.GetBoughtCarIndeces();
    }

    private void ShowCar()
    {
		int min = transform.childCount;
        if (_currentCar > min)
            throw new UnityException("Can't load car!!!!");
		if (Unload) {
			// Every car is switched on first so inactive ones receive the broadcast, and UnLoad
			// then turns off all but the chosen car.
			for (int i = 0; i < min; i++)
				transform.GetChild(i).gameObject.SetActive(true);
			BroadcastMessage("UnLoad", _currentCar);
		}
		else
        	BroadcastMessage("Active", _currentCar);
    }

    public int CurrentCarPrice
    {
        get
        {
            Car currentCar = transform.GetChild(_currentCar).GetComponent<Car>();
            // A price whose hash check fails returns int.MaxValue, so it can never be afforded.
            if (!currentCar.IsPriceValid())
                return int.MaxValue;
            return currentCar.Price;
        }
    }
    /// <summary>
    /// This is the child index, not the position in _cars.
    /// </summary>
    public int CurrentCarIndex
    {
        get { return _currentCar; }
    }
    public bool CurrentCarActivated
    {
        get { return _currentCar == Profile.GetCar(); }
    }
    public bool CurrentCarBought
    {
        get { return Profile.GetBoughtCarIndeces().Contains(_currentCar); }
    }
    public string CurrentCarName
    {
        get
        {
            return transform.GetChild(_currentCar).GetComponent<Car>().CarName;
        }
    }

    public Car CurrentCar
    {
        get
        {
            return transform.GetChild(_currentCar).GetComponent<Car>();
        }
    }

}
