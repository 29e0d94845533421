/*
 * Routes a click by the object's name. "start" loads a scene chosen by the stored gameMode (1 to
 * 2, 2 to 5, 3 to 6), "shop" loads 4 and "shopBack" loads 3.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	void OnClick(){
		if (gameObject.name == "start"){
			// An unset mode reads as 0, so no scene loads.
			int mode = PlayerPrefs.GetInt("gameMode");
			if (mode == 1){
				Application.LoadLevel (2);
			}
			if (mode == 2){
				Application.LoadLevel (5);
			}
			if (mode == 3){
				Application.LoadLevel (6);
			}
		}

		if (gameObject.name == "shop"){
			Application.LoadLevel (4);
		}

		if (gameObject.name == "shopBack"){
			Application.LoadLevel (3);
		}
	}
}
