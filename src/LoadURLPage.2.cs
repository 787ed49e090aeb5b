using UnityEngine;
using UnityEngine.UI;

public class LoadURLPage : MonoBehaviour
{
    /// <summary>
    /// Hands the given url to the platform, which opens it outside the game.
    /// </summary>
    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
