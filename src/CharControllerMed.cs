/*
 * Drives the character in medium mode with fixed bounds of -0.35 and 0.65 and the default step.
 * Start requests an ad and schedules moveChar, and Update turns the character around at the
 * bounds. The public up flag holds the direction that taps and bounces flip. An enemy hit saves
 * bestMed, score and coins, counts toward an ad and loads scene 3.
 */
using UnityEngine;


public class CharControllerMed : MonoBehaviour {

	public bool up;

	//Sounds
	public AudioClip death;


	private int gameMode;

	//Movement Values
	float movement = 0.015f;
	float time = 0.0125f;

	// Use this for initialization
	void Start ()
	{
		gameMode = PlayerPrefs.GetInt ("gameMode");

	
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += failed;
		AdMobAndroidManager.interstitialReceivedAdEvent += succes;

		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");

		// There are 80 steps a second at 0.015 each, so the character moves 1.2 units a second.
		InvokeRepeating ("moveChar", 0.5f, time);

		GetComponent <UISprite> ().spriteName = PlayerPrefs.GetString ("actChar") + "Front";

	}

	void Update ()
	{

		//touching the top or bottom of the game when jumping/falling
		if (transform.position.y > 0.65f) {
			up = false;

			// Snapping to 0.6, just under the 0.65 bound, stops the check from repeating next
			// frame.
			transform.position = new Vector3 (0, 0.6f, 0);
			Debug.Log ("o1");

		}

		if (transform.position.y < -0.35f) {
			up = true;

			// Likewise, the -0.35 bound snaps to -0.3.
			transform.position = new Vector3 (0, -0.3f, 0);
			Debug.Log ("o2");
		}


	}

	//Moving character function
	void moveChar(){

		//Going up
		if (up) {
			// The sprite faces back while rising; the down emitters run while rising and the up
			// emitters while falling.
			GetComponent <UISprite> ().spriteName = PlayerPrefs.GetString ("actChar") + "Back";

			transform.FindChild ("downSub").gameObject.GetComponent<ParticleSystem> ().enableEmission = true;
			transform.FindChild ("downMain").gameObject.GetComponent<ParticleSystem> ().enableEmission = true;

			transform.FindChild ("upSub").gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
			transform.FindChild ("upMain").gameObject.GetComponent<ParticleSystem> ().enableEmission = false;



			transform.position = new Vector3(transform.position.x,transform.position.y + movement,0);
		} else {
			GetComponent <UISprite> ().spriteName = PlayerPrefs.GetString ("actChar") + "Front";

			transform.FindChild ("downSub").gameObject.GetComponent<ParticleSystem> ().enableEmission = false;
			transform.FindChild ("downMain").gameObject.GetComponent<ParticleSystem> ().enableEmission = false;

			transform.FindChild ("upSub").gameObject.GetComponent<ParticleSystem> ().enableEmission = true;
			transform.FindChild ("upMain").gameObject.GetComponent<ParticleSystem> ().enableEmission = true;

			transform.position = new Vector3(transform.position.x,transform.position.y - movement,0);
		}
	}

	//When character and enemies collide
	void OnTriggerEnter(Collider col){
		// Enemy clones keep the prefab name, so matching the substring catches all of them.
		if (col.name.Contains ("enem")) {

			GameObject.Find ("audio").GetComponent<AudioSource>().clip = death;

			GameObject.Find ("audio").GetComponent<AudioSource> ().Play ();

			//play splish animation
			int score = int.Parse(GameObject.Find ("score").GetComponent<UILabel> ().text);
			// int.Parse throws if a label is not a plain integer.
			int coins = int.Parse(GameObject.Find ("coins").GetComponent<UILabel> ().text);

			GameObject.Find ("splish").GetComponent<Animator> ().Play ("splish");
			GameObject.Find ("splish").transform.position = transform.position;


			// Only the medium best is kept here; a missing key reads as 0.
			if (PlayerPrefs.GetInt ("bestMed") < score) {
				PlayerPrefs.SetInt ("bestMed", score);

			}
			PlayerPrefs.SetInt ("score", score);
			PlayerPrefs.SetInt ("scoreCounted", 0);
			PlayerPrefs.SetInt ("coins", coins);

			// With a zero step the character stays still until the scene switch.
			movement = 0;


			//Ad counter!
			if (PlayerPrefs.GetInt ("adCount") == 4) {
				AdMobAndroid.displayInterstital ();

				PlayerPrefs.SetInt ("adCount", 0);
			} else {
				PlayerPrefs.SetInt ("adCount", PlayerPrefs.GetInt ("adCount") + 1);
			}

			// Invoke with zero delay still defers the scene load past this callback.
			Invoke ("Destroy", 0);
		}

	}

	//Destroy the character object
	void Destroy()
	{
		Application.LoadLevel (3);
		// This one-argument Destroy is the engine's, not this method.
		Destroy (gameObject);
	}

	void OnDestroy(){
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= failed;
		AdMobAndroidManager.interstitialReceivedAdEvent -= succes;
	}

	//Cant Load Ad
	void failed(string err)
	{
		// Retries the request after a failed load.
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
	}

	//Loaded Ad
	void succes()
	{

	}
}
