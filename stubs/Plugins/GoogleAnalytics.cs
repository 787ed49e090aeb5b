// Stand-in for the analytics service: logging a screen only prints its name.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake() { instance = this; }

    public void LogScreen(string name) { print("Screen: " + name); }
}
