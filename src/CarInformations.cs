/*
 * Each frame copies the name, power and speed of the car currently chosen by the CarChooser on the
 * Cars object into the Text components of the objects named Car Name, Car Power and Car Speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarInformations : MonoBehaviour {

    // Update is called once per frame
    void Update () {

        var car = GetCar();

		GameObject.Find("Car Name").GetComponent<Text>().text  = car.CarName;
        GameObject.Find("Car Power").GetComponent<Text>().text = car.Power.ToString();
        GameObject.Find("Car Speed").GetComponent<Text>().text = car.Speed.ToString();
	}

    private Car GetCar()
    {
        return GameObject.Find("Cars").GetComponent<CarChooser>().CurrentCar;
    }

    private int GetCarIndex()
    {
        return GameObject.Find("Cars").GetComponent<CarChooser>().CurrentCarIndex;
    }
}
