using UnityEngine;

/// <summary>
/// Medium-mode enemy. It starts at an edge with a narrower height range of -0.2 to 0.4, moves
/// sideways at 0.8 units a second, and removes itself after 5 seconds.
/// </summary>
public class EnemControllerMed : MonoBehaviour {

	float movement = 0.02f;
	float time = 0.025f;

	// Use this for initialization
	void Start () {

		int gameMode = PlayerPrefs.GetInt ("gameMode");

		if (gameMode == 2) {

			movement = 0.02f;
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
			// A "left" clone starts at x 0.8 and steps toward negative x; a "right" clone does the
			// mirror.
			transform.position = new Vector3 (0.8f, Random.Range(0.4f, -0.2f), 0);
		} else {
			transform.position = new Vector3 (-0.8f, Random.Range(0.4f, -0.2f), 0);
		}

		// The 5 s lifetime exceeds the 0.5 s delay plus the roughly 2 s crossing.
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
