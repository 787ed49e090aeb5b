/*
 * Runs the car selection screen and the switch into driving. Start orders the Player-tagged cars
 * by x, measures the active one to get a camera distance, and calls pause_game so play opens in
 * selection mode. StartGame ends that mode: it shows the control GUI, enables sounds and control,
 * passes the car to CamManager and starts MyGame's session.
 */
using UnityEngine;
using System;
using System.Net;

public class CarChange : MonoBehaviour {
	
	GameObject[] objects;
	public string URL="http://game-server.example/";
	int activeObjectIdx = 0;
	public Transform CtrlGUI;

	public float cameraDistance = 15;
	public Vector3 cameraOffset = new Vector3(0,15,0);

	public Font font;
	public Texture tire_img;
	public Texture play;
	public Texture resume;
    public Texture farman_d;
	public Texture farman_h;
	public Texture music_on;
	public Texture music_off;
	public Texture sound_on;
	public Texture sound_off;
    public Texture EndGame_txc;
    public Texture ExitTexture;
    public Texture leaderboardBtn;

    public Texture color_Cheng;

    public Texture back;

    public Texture rate;
	public Texture pause_tex;
    public Texture color1,color2,color3,color4,color5,color6,color7,color8;

	public bool gameplay_started=false;
	
	GameObject activeObject;
	bool selectScreen = true;

	float size;
    private bool color;

    public Texture game_btn_txt;
    private Texture ctrl_btn_txt;
    private Texture music_btn_txt;
    private Texture sound_btn_txt;

    /// <summary>
    /// Returns true when a read stream to a fixed web address opens, and false on any exception;
    /// the call blocks until the request succeeds or fails.
    /// </summary>
    public static bool CheckForInternetConnection()
    {
        try
        {
            using (var client = new WebClient())
            using (var stream = client.OpenRead("http://www.google.com"))
            {
                return true;
            }
        }
        catch
        {
            return false;
        }
    }
	
	// Use this for initialization
	void Start () {
		
		// Sorting by x gives objects an order that does not depend on FindGameObjectsWithTag; at
		// least one Player-tagged object must exist or objects[0] throws.
		objects = GameObject.FindGameObjectsWithTag("Player");

		Array.Sort(objects, delegate(GameObject go1, GameObject go2) {
			return go1.transform.position.x.CompareTo(go2.transform.position.x);
		});

		SetActiveObject(objects[activeObjectIdx]);
        game_btn_txt = play;
        ctrl_btn_txt = farman_h;
        music_btn_txt = music_on;
        sound_btn_txt = sound_on;
		pause_game();
	}
	
	/// <summary>
	/// While selecting, the camera sits size units back along its own view direction from the car,
	/// then is shifted by cameraOffset; e.g. a car at (10,0,0), forward (0,0,1), size 4 and offset
	/// (0,15,0) give (10,15,-4).
	/// </summary>
	void Update () 
    {
		//handling car select screen:
		if (selectScreen) {
						//assigning new position to our camera:
						Camera.main.transform.position = objects[activeObjectIdx].transform.position + (-Camera.main.transform.forward * (size)) + cameraOffset;
				}
	}
	/// <summary>
	/// Enters selection mode: the active car can't be driven, the AudioSource of each of the three
	/// sound objects that exists is disabled, and the gameplay component's flag is cleared.
	/// </summary>
	private void pause_game(){
		selectScreen=true;
		//pause the CarController Script:
		((CarControllerV2)objects[activeObjectIdx].GetComponent<CarControllerV2>()).canControl=false;
		if(GameObject.Find("EngineSound") != null)GameObject.Find("EngineSound").GetComponent<AudioSource>().enabled=false;
		if(GameObject.Find("SkidSound") != null)GameObject.Find("SkidSound").GetComponent<AudioSource>().enabled=false;
		if(GameObject.Find("CrashSound") != null)GameObject.Find("CrashSound").GetComponent<AudioSource>().enabled=false;
		gameObject.GetComponent<gameplay>().ujYHb3v78PugiH = false;
	}

	/// <summary>
	/// Recurses through every descendant of obj, setting the enabled state of each legacy
	/// GUITexture and GUIText it finds.
	/// </summary>
	void ToggleVisibility(Transform obj,bool state)
	{
		for (var i = 0; i < obj.GetChildCount(); i++) {

			if(obj.GetChild(i).guiTexture != null) obj.GetChild(i).guiTexture.enabled = state;
			if(obj.GetChild(i).guiText!= null) obj.GetChild(i).guiText.enabled = state;

			if(obj.GetChild(i).GetChildCount() > 0)
				ToggleVisibility(obj.GetChild(i),state);
		}
	}	

	public void StartGame()
	{
        objects[activeObjectIdx].GetComponent<CarControllerV2>().dashBoard = true;
		ToggleVisibility(CtrlGUI,true);
        game_btn_txt = resume;
		Time.timeScale=1;

		// Unlike pause_game, these lookups are unchecked, so all three sound objects must exist
		// when the game starts.
		GameObject.Find("EngineSound").GetComponent<AudioSource>().enabled=true;
		GameObject.Find("SkidSound").GetComponent<AudioSource>().enabled=true;
		GameObject.Find("CrashSound").GetComponent<AudioSource>().enabled=true;
		gameplay_started=true;
		selectScreen=false;
        cameraOffset.x = 0.5f;
        cameraOffset.y = 2.2f;
        cameraOffset.z = -6.2f;
		gameObject.GetComponent<gameplay>().ujYHb3v78PugiH = true;

		((CarControllerV2)objects[activeObjectIdx].GetComponent<CarControllerV2>()).canControl=true;
		((CamManager)GetComponent<CamManager>()).enabled=true;
		// If CamManager has not started yet, its Start runs after this enable and reads the target
		// assigned here.
		GetComponent<CamManager>().target = objects[activeObjectIdx];
		GetComponent<CamManager>().dist = size;

	    GameObject.Find("Game").GetComponent<MyGame>().Game.Start();
	}	

	/// <summary>
	/// Sets size to the bounds diagonal of the largest renderer under objects[activeObjectIdx] by
	/// sorting the renderers longest first; with no renderers, size stays cameraDistance.
	/// </summary>
	void SetActiveObject(GameObject go)
	{
        size = cameraDistance;
        var childrens = objects[activeObjectIdx].GetComponentsInChildren<Renderer>();
        if (childrens.Length > 0)
        {
            Array.Sort(childrens, delegate(Renderer r1, Renderer r2)
            {
                return r2.bounds.size.magnitude.CompareTo(r1.bounds.size.magnitude);
            });
            size = childrens[0].bounds.size.magnitude;
        }
	}
}
