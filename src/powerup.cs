/*
 * Applies turbo to the Player car while the game's TurboMode is on, and counts pickups. Once the
 * game starts, Update caches the car's burnout flag, engine torque and max speed. On each later
 * frame it either turns burnout on, raises torque and max speed 30 percent above those cached
 * values and shows the exhaust particles, or restores the cached values. RPMMultiply eases between
 * 1 and 1.3 over about 1.67 seconds in each direction.
 */
using UnityEngine;
using MyGamePlayNameSpace;

public class powerup : MonoBehaviour {
    public Texture texture_fire;
    private bool _canBurnOut;
    private float _engineTorque;
    private float _maxSpeed;
    private bool _started;
    private CarControllerV2 carController;

    private static float _turboAccelerationTime = 1 / 0.6f;
    private float _turboStartTime = 0;
    private float _turboEndTime = 0;

    private GameObject turboEffect;

    public int timeLimit = 10;
    
	

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!_started && GameObject.Find("Game").GetComponent<MyGame>().GameIsStarted)
        {
			turboEffect = GameObject.FindGameObjectWithTag("TurboExhaust");
            carController = GameObject.FindGameObjectWithTag("Player").GetComponent<CarControllerV2>();
		    _canBurnOut = carController.canBurnout;
		    _engineTorque = carController.EngineTorque;
		    _maxSpeed = carController.maxSpeed;
            _started = true;
		}

        if (_started)
        {
            var powerUpIsActive = GetGamePlay().TurboMode;

            if (powerUpIsActive)
            {
				carController.canBurnout = true;
				// Scaling the cached base rather than the current value keeps repeated frames from
				// compounding.
				carController.EngineTorque = _engineTorque * 1.3f;
				carController.maxSpeed = _maxSpeed * 1.3f;

                _turboStartTime += Time.deltaTime;
                _turboEndTime = 0;
				// For example, 0.5 seconds into turbo, 0.5 / 1.667 = 0.3, which gives RPMMultiply
				// 1.09.
				carController.RPMMultiply = Mathf.Lerp(1, 1.3f, Mathf.Min(_turboStartTime, _turboAccelerationTime) / _turboAccelerationTime);

				turboEffect.GetComponent<ParticleRenderer>().enabled = true;
			}
            else
            {
				carController.canBurnout = _canBurnOut;
				carController.EngineTorque = _engineTorque;
				carController.maxSpeed = _maxSpeed;
				carController.RPMMultiply = 1;
                _turboStartTime = 0;
                _turboEndTime += Time.deltaTime;
                carController.RPMMultiply = Mathf.Lerp(1.3f, 1, Mathf.Min(_turboEndTime, _turboAccelerationTime) / _turboAccelerationTime);

				turboEffect.GetComponent<ParticleRenderer>().enabled = false;
            }
		}
	
	}
	
	void OnTriggerEnter(Collider other) {
        GetGamePlay().TurboCount++;
		
		GetComponent<MeshRenderer>().enabled = false;
		// Hiding the mesh and disabling the collider lets each pickup count only once.
		collider.enabled = false;
	}
	
	MyGamePlay GetGamePlay()
	{
		GameObject game = GameObject.Find("Game");
		return game.GetComponent<MyGame>().Game;
	}
	
	void OnGUI()
    {          
    }
}
