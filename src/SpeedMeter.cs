using UnityEngine;
using UnityEngine.UI;

public class SpeedMeter : MonoBehaviour
{

    // Use this for initialization		
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Read every frame; needs an object tagged "Player" that carries CarControllerV2.
        this.GetComponent<Text>().text
            = GameObject.FindGameObjectWithTag("Player").GetComponent<CarControllerV2>().return_speed().ToString() + "  km/h";
    }
}
