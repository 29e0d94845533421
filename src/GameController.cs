using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the gameplay scene. Each tap flips the up flag on the char's CharController, plays the
/// change sound and, one time in four, the active animal's voice. A coroutine spawns enemies at a
/// steadily faster rate.
/// </summary>
public class GameController : MonoBehaviour {

	public AudioClip cat;
	public AudioClip crab;
	public AudioClip croco;
	public AudioClip dolphin;
	public AudioClip duck;
	public AudioClip frog;
	public AudioClip koala;
	public AudioClip ninja;
	public AudioClip octopus;
	public AudioClip penguin;
	public AudioClip pig;
	public AudioClip platypus;
	public AudioClip puffer;
	public AudioClip snail;
	public AudioClip whale;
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

		// Shows the saved coin bank so that coins collected this run add onto it.
		GameObject.Find ("coins").GetComponent<UILabel> ().text = PlayerPrefs.GetInt("coins").ToString();
	}
	
	// Update is called once per frame
	void Update () {

		//if they click
		if (Input.GetMouseButtonDown (0)) {

			// Integer Range excludes its upper bound, so 0 to 3 and a 1-in-4 chance.
			int rand = Random.Range (0, 4);
			if (rand == 3) {
				checkSound ();

			}

			GameObject.Find ("audio").GetComponent<AudioSource>().clip = change;

			GameObject.Find ("audio").GetComponent<AudioSource> ().Play ();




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
			// The wait shrinks by 0.004 per wave: the first is 1 s, and after 100 waves it is 0.6
			// s; it stops shrinking at 0.2 s.
			yield return new WaitForSeconds (time);

			//first or second enemy
			int enem = Random.Range (0, 2);

			//up or down
			float y = Random.Range (0.4f, -0.3f);

			int side = Random.Range (0, 2);

			//X position
			float x = 0;

			if (side == 0) {
				x = 0.8f;
			} else {
				x = -0.8f;
			}

			// Left prefabs spawn at x 0.8 and right ones at -0.8; EnemController then sets its own
			// position anyway.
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

	//Checks which sound to play when you touch, gameplay
	void checkSound(){

		AudioSource audio = GameObject.Find ("audioChar").GetComponent<AudioSource> ();
		// The saved character name picks the clip; a name that matches none leaves the previous
		// clip in place.
		string actChar = PlayerPrefs.GetString ("actChar");

		if (actChar == "cat") {
			audio.clip = cat;
		} if (actChar == "crab") {
			audio.clip = crab;
		} if (actChar == "croco") {
			audio.clip = croco;
		} if (actChar == "dolphin") {
			audio.clip = dolphin;
		} if (actChar == "duck") {
			audio.clip = duck;
		} if (actChar == "frog") {
			audio.clip = frog;
		} if (actChar == "koala") {
			audio.clip = koala;
		} if (actChar == "ninja") {
			audio.clip = ninja;
		} if (actChar == "octopus") {
			audio.clip = octopus;
		} if (actChar == "penguin") {
			audio.clip = penguin;
		} if (actChar == "pig") {
			audio.clip = pig;
		} if (actChar == "platypus") {
			audio.clip = platypus;
		} if (actChar == "puffer") {
			audio.clip = puffer;
		} if (actChar == "snail") {
			audio.clip = snail;
		} if (actChar == "whale") {
			audio.clip = whale;
		}

			audio.Play ();


	}

}
