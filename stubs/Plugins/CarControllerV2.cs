// Stand-in for the outside car controller script the game drives: throttle, steering, speed and a speed label.
using UnityEngine;

public class CarControllerV2 : MonoBehaviour
{
    public bool canControl;
    public bool dashBoard;
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
    public bool canBurnout;
    public float EngineTorque = 20f;   // used as an acceleration, m/s²
    public float maxSpeed = 150f;      // km/h
    public float RPMMultiply = 1f;
    public float turnRate = 60f;       // degrees per second at full steer

    public static float MyVolumeController = 1f;

    Rigidbody body;
    Rigidbody Body { get { if (body == null) body = GetComponent<Rigidbody>(); return body; } }

    // km/h
    public float Speed { get { return Body == null ? 0f : Body.velocity.magnitude * 3.6f; } }

    public int return_speed() { return (int)Speed; }

    void Update()
    {
        var audio = GetComponent<AudioSource>();
        if (audio != null) audio.volume = MyVolumeController;
    }

    void FixedUpdate()
    {
        if (!canControl || Body == null) return;
        float dt = Time.deltaTime;

        float throttle = Input.GetAxis("Vertical");
        Vector3 v = Body.velocity + transform.forward * (throttle * EngineTorque * RPMMultiply * dt);

        float steer = useAccelerometerForSteer ? Input.acceleration.x : Input.GetAxis("Horizontal");
        if (steer != 0f)
        {
            // Moving backwards when the velocity points more than 90° away from forward.
            bool backwards = Vector3.Dot(v, transform.forward) < 0f;
            transform.rotation = transform.rotation * Quaternion.Euler(0f, steer * turnRate * dt, 0f);
            v = transform.forward * (backwards ? -v.magnitude : v.magnitude);
        }

        float cap = maxSpeed / 3.6f;
        if (v.magnitude > cap) v = v.normalized * cap;
        Body.velocity = v;
    }

    void OnGUI()
    {
        if (dashBoard) GUI.Label(new Rect(10, 10, 200, 30), return_speed() + " km/h");
    }
}
