// Stand-in for the outside orbit-camera script: circles the target, steered by the mouse axes.
using UnityEngine;

public class MouseOrbit : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float xSpeed = 250f;
    public float ySpeed = 120f;

    float x, y;

    void LateUpdate()
    {
        if (target == null) return;
        x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
        y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
        Quaternion rotation = Quaternion.Euler(y, x, 0f);
        transform.rotation = rotation;
        transform.position = rotation * new Vector3(0f, 0f, -distance) + target.position;
    }
}
