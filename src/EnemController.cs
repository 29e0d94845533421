/*
 * Moves one enemy sideways. Start places it at an edge and schedules moveChar, and the enemy
 * destroys itself after 5 seconds.
 */
using UnityEngine;

public class EnemController : MonoBehaviour {

	float movement = 0.02f;
	float time = 0.025f;

	// Use this for initialization
	void Start () {

		int gameMode = PlayerPrefs.GetInt ("gameMode");

		if (gameMode == 3) {

			// In Ninja the speed is 0.03 per 0.025 s, 1.2 units a second, against 0.8 otherwise.
			movement = 0.03f;
		}

		InvokeRepeating ("moveChar", 0.5f, time);

		//Spawning position

		int ud = Random.Range (0, 2);
		float y = 0;

		if (ud == 0) {
			y = 0.8f;
		} else {
			y = -0.8f;
		}




		if (name.Contains ("left")) {
			// This overrides the spawn position: "left" enemies start at x 0.8 and travel toward
			// negative x, so crossing 1.6 units takes 2 s at 0.8 a second.
			transform.position = new Vector3 (0.8f, Random.Range(0.5f, -0.4f), 0);
		} else {
			transform.position = new Vector3 (-0.8f, Random.Range(0.5f, -0.4f), 0);
		}

		// Five seconds covers the 0.5 s start delay plus the full crossing.
		Invoke ("Destroy", 5);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void moveChar(){
		if (name.Contains ("left")) {
			transform.position = new Vector3 (transform.position.x - movement, transform.position.y, 0);
		} else {
			transform.position = new Vector3 (transform.position.x + movement, transform.position.y, 0);
		}
	}

	void OnTriggerEnter(){

	}

	void Destroy()
	{
		Destroy (gameObject);
	}

}
