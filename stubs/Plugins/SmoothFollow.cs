// Stand-in for the outside follow-camera script: keeps the camera behind and above its target.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float height = 5f;
    public float Offset;

    void LateUpdate()
    {
        if (target == null) return;
        transform.position = target.position - target.forward * distance + Vector3.up * (height + Offset);
        transform.LookAt(target);
    }
}
