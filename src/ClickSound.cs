/*
 * Plays this object's AudioSource once for each new press: on iOS and Android it checks the first
 * touch entering Began, and in the Windows editor the left mouse button going down.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickSound : MonoBehaviour
{
    RuntimePlatform platform = Application.platform;
    void Update()
    {
        if (platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
                playClick();
        }
        else if (platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0) == true)
                playClick();
        }
    }

    void playClick()
    {
        gameObject.GetComponent<AudioSource>().Play();
    }

}
