using UnityEngine;
using UnityEngine.UI;

public class LogoesLoader : MonoBehaviour {

   
    public Sprite[] Logoes;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Logoes is indexed by the chosen car, so it needs one entry per car; an index past its
	    // end throws.
	    var index = GameObject.Find("Cars").GetComponent<CarChooser>().CurrentCarIndex;
        if(index >= Logoes.Length)
            throw new UnityException("Index is greather than logoes count!!!");
        GetComponent<Image>().sprite = Logoes[index];
	}
}
