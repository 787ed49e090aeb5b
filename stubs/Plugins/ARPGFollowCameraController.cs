// Stand-in for the outside third-person camera script: stays a set distance behind the target.
using UnityEngine;

public class ARPGFollowCameraController : MonoBehaviour
{
    public Transform target;
    public float startingDistance = 10f;

    void LateUpdate()
    {
        if (target == null) return;
        transform.position = target.position - target.forward * startingDistance;
        transform.LookAt(target);
    }
}
