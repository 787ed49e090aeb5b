/*
 * Shows help pages one at a time, each a sprite with an optional audio clip, and advances on a
 * touch or an editor mouse click. If LoadByUser is not set, the help appears only while the
 * helper_played PlayerPrefs string is empty; otherwise Awake loads MusicPlayerLayer. Debug clears
 * that key so the help shows again. After the last page, the game loads MusicPlayerLayer, or About
 * Us if LoadByUser is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour {
	//variables
	public bool Debug;
    public bool LoadByUser;
    public Sprite[] HelpPages;
    public AudioClip[] HelpAudio;

	bool ShowHelp;
	int ItemNumber=0;
	/// <summary>
	/// False means the page at ItemNumber still needs drawing, so the sprite and audio are set once
	/// per page change rather than every frame.
	/// </summary>
	bool HelpDisplayed;
	RuntimePlatform platform = Application.platform;

    private void Awake()
    {
        if (!LoadByUser)
        {
            if (Debug)
            {
                PlayerPrefs.DeleteKey("helper_played");
            }

            var helper_played = PlayerPrefs.GetString("helper_played");
            if (helper_played == null || helper_played == string.Empty)
            {
                ShowHelp = true;
                PlayerPrefs.SetString("helper_played", "ok");
            }
            else
            {
                Application.LoadLevel("MusicPlayerLayer");
            }
        }
        else
        {
            ShowHelp = true;
        }
    }

	// Use this for initialization
	void Start () {
		GameObject.Find("bgmusic").GetComponent<AudioSource>().Play() ;

	}
	// Update is called once per frame
	void Update () {
		
		if (ShowHelp && !HelpDisplayed) {
			GameObject.Find("helper_image").GetComponent<Image>().sprite = HelpPages[ItemNumber];

            // HelpAudio needs at least as many entries as HelpPages; a null entry stops the
            // previous page's clip.
            if (HelpAudio[ItemNumber] != null)
            {
                gameObject.GetComponent<AudioSource>().clip = HelpAudio[ItemNumber];
                gameObject.GetComponent<AudioSource>().Play();
            } 
            else
            {
                gameObject.GetComponent<AudioSource>().Stop();
            }

			print ("Player set with Item Number "+ItemNumber);
			HelpDisplayed=true;
		}
		
		// Only Android, iPhone and the Windows editor advance pages; other platforms ignore input.
		if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
		{
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					changePage();
				}
			}
			
		}
		else if(platform == RuntimePlatform.WindowsEditor)
		{
			if(Input.GetMouseButtonDown(0))
			{
				changePage();
			}
		}


	}
	void changePage()
	{
		ItemNumber++;
		HelpDisplayed=false;

		// E.g. with three pages, the third advance makes ItemNumber 3, which equals Length, and
		// leaves the help.
		if(ItemNumber == HelpPages.Length){
            PlayerPrefs.SetString("helper_played", "ok");
			load_game();
		}
	}

	public void load_game(){
        if (!LoadByUser)
        {
            PlayerPrefs.SetString("helper_played", "ok");
            Application.LoadLevel("MusicPlayerLayer");
        }
        else
        {
            Application.LoadLevel("About Us");
        }
	}
}
