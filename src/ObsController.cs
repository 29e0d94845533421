/*
 * Makes a bumper reverse the character. It flips CharController.up on any trigger contact, plays
 * the bounce sound and shows a pressed sprite for 0.1 s.
 */
using UnityEngine;

public class ObsController : MonoBehaviour {

	public AudioClip bounce;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter()
	{
		GameObject.Find ("audioOb").GetComponent<AudioSource> ().clip = bounce;

		GameObject.Find ("audioOb").GetComponent<AudioSource> ().Play ();

		//Set character back



		bool up = GameObject.Find ("char").GetComponent<CharController> ().up;
		if (up) {
			up = false;
		} else {
			up = true;
		}

		GameObject.Find ("char").GetComponent<CharController> ().up = up;

		// The bumper named o1 shows the up-press art and any other shows the down-press art.
		if (name == "o1") {
			GetComponent <UISprite> ().spriteName = "pongPressUp";
		} else {
			GetComponent <UISprite> ().spriteName = "pongPressDown";
		}


		// ChangeBack restores the resting sprite after 0.1 s.
		Invoke ("ChangeBack", 0.1f);

	}

	void ChangeBack()
	{
		GetComponent <UISprite> ().spriteName = "pong";
	}

	void animate(){

	}
}
