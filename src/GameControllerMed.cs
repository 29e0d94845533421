using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Medium-mode game loop. A tap plays the change sound on audioChar and flips the up flag on the
/// char's CharController. A coroutine spawns one of four enemy prefabs at an edge at an
/// ever-shorter interval.
/// </summary>
public class GameControllerMed : MonoBehaviour {




	public AudioClip change;
	//Enemies
	public Transform enem1left;
	public Transform enem2left;

	public Transform enem1right;
	public Transform enem2right;

	//speed of waves
	float time = 1f;

	// Use this for initialization
	void Start () {

		//Start the enemy coroutine
		StartCoroutine (createEnem ());

		// Loads the saved coin bank so that new coins accumulate onto it.
		GameObject.Find ("coins").GetComponent<UILabel> ().text = PlayerPrefs.GetInt("coins").ToString();
	}

	// Update is called once per frame
	void Update () {

		//if they click
		if (Input.GetMouseButtonDown (0)) {


			GameObject.Find ("audioChar").GetComponent<AudioSource>().clip = change;

			GameObject.Find ("audioChar").GetComponent<AudioSource> ().Play ();




			//Get whether the character is at the top or bottom
			bool up = GameObject.Find ("char").GetComponent<CharController> ().up;

			//Change
			if (up) {
				up = false;
			} else {
				up = true;
			}

			//Set it
			GameObject.Find ("char").GetComponent<CharController> ().up = up;

		}

	}


	//Enemy creating function
	IEnumerator createEnem(){

		//Infinte "loop" that waits 'time' every time it is called
		while (true) {
			// Starting at 1 s and dropping 0.004 each wave, the wait reaches 0.5 s after 125
			// waves and stops shrinking at 0.2 s.
			yield return new WaitForSeconds (time);

			//first or second enemy
			int enem = Random.Range (0, 2);

			//up or down
			float y = Random.Range (0.4f, -0.3f);

			int side = Random.Range (0, 2);

			//X position
			float x = 0;

			// Heads decide the side: x 0.8 with a left prefab, otherwise -0.8 with a right one.
			if (side == 0) {
				x = 0.8f;
			} else {
				x = -0.8f;
			}

			// Only one of the four conditions is true per wave, so exactly one enemy spawns.
			if (enem == 0 && side == 0) {
				Instantiate(enem1left, new Vector3(x,y,0), transform.rotation);

			} if (enem == 0 && side == 1) {
				Instantiate(enem1right, new Vector3(x,y,0), transform.rotation);

			} if (enem == 1 && side == 0) {
				Instantiate(enem2left, new Vector3(x,y,0), transform.rotation);

			} if (enem == 1 && side == 1) {
				Instantiate(enem2right, new Vector3(x,y,0), transform.rotation);

			} 

			//Decrease the time it waits next loop, more enemies -> faster game
			if (time > 0.2f) {
				time = time - 0.004f;
			}
		}


	}
}
