using UnityEngine;

public class DontKillMe : MonoBehaviour {

    
    /// <summary>
    /// Keeps this object across scene loads, then disables the component because it has no
    /// per-frame work.
    /// </summary>
    void Start () 
    {
        DontDestroyOnLoad(gameObject);
        enabled = false;
    }
}
