/*
 * Enables one randomly chosen child Image and hides the rest, at Start and, if ChangeImages is
 * set, whenever more than TimeToChange_Sec seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomImageLoader : MonoBehaviour
{

    public bool ChangeImages;
    public float TimeToChange_Sec;
    private float _deltaTime = 0;

    // Use this for initialization
    void Start()
    {
        ChangeImage();
    }

    // Update is called once per frame
    void Update()
    {
        if (!ChangeImages)
            return;
        if (_deltaTime > TimeToChange_Sec)
        {
            _deltaTime = 0f;
            ChangeImage();
        }
        _deltaTime += Time.deltaTime;
    }

    private void ChangeImage()
    {
        // The integer Random.Range excludes its maximum, so rnd is always a valid child index; the
        // same child can be picked again.
        var rnd = Random.Range(0, this.transform.childCount);
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).GetComponent<Image>().enabled = i == rnd;
        }
    }
}
