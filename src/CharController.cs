/*
 * Drives the player character. Start reads the saved mode, sets the step size, requests an
 * interstitial ad and schedules moveChar on a fixed timer. Update turns the character around at
 * mode-specific top and bottom bounds. The public up flag is the only direction state, and
 * GameController and ObsController flip it. On touching an enemy it writes best, score and coins
 * to PlayerPrefs for the death screen, counts deaths toward an ad and loads scene 3.
 */
using UnityEngine;

public class CharController : MonoBehaviour {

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
		// Modes 1, 2 and 3 pick the step, the bounds and the best-score key below; mode 2 keeps
		// the default step.
		gameMode = PlayerPrefs.GetInt ("gameMode"); 

		//Easy, speed = 0.015
		if (gameMode == 1) {

			movement = 0.015f;
		} 


		//Ninja, speed = 0.02
		if (gameMode == 3) {

			movement = 0.02f;
		}

	
		// The handlers are attached before the request, so a failed load reaches failed, which
		// asks again.
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += failed;
		AdMobAndroidManager.interstitialReceivedAdEvent += succes;

		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");

		// The first step comes after 0.5 s and then one every 0.0125 s, which is 80 steps a
		// second; at 0.015 per step that is 1.2 units a second, or 1.6 in Ninja.
		InvokeRepeating ("moveChar", 0.5f, time);

		GetComponent <UISprite> ().spriteName = PlayerPrefs.GetString ("actChar") + "Front";

	}

	void Update ()
	{

		float top = 0;
		float bottom = 0;



		//Easy mode:
		if (gameMode == 1) {
			bottom = -0.6f;
			top = 0.8f;

		} else if (gameMode == 2) {
			bottom = -0.35f;
			top = 0.65f;

		}  else if (gameMode == 3) {
			bottom = -0.6f;
			top = 0.8f;

		}





		//touching the top or bottom of the game when jumping/falling
		if (transform.position.y > top) {
			up = false;

			// Snapping 0.05 inside the bound (to 0.75 when top is 0.8) keeps this test from firing
			// again next frame; x is reset to 0 as well.
			transform.position = new Vector3 (0, top-0.05f, 0);
			Debug.Log ("o1");

		}

		if (transform.position.y < bottom) {
			up = true;

			// Same at the bottom: -0.6 snaps to -0.55.
			transform.position = new Vector3 (0, bottom+0.05f, 0);
			Debug.Log ("o2");
		}
			

	}

	//Moving character function
	void moveChar(){

		//Going up
		if (up) {
			// Rising shows the Back sprite and lights the down emitters; falling shows Front and
			// lights the up emitters.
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
		// Enemy clones keep their prefab name plus "(Clone)", so a substring test matches them.
		if (col.name.Contains ("enem")) {
			
			GameObject.Find ("audio").GetComponent<AudioSource>().clip = death;

			GameObject.Find ("audio").GetComponent<AudioSource> ().Play ();

			//play splish animation
			int score = int.Parse(GameObject.Find ("score").GetComponent<UILabel> ().text);
			// int.Parse throws if either label holds anything but a plain integer.
			int coins = int.Parse(GameObject.Find ("coins").GetComponent<UILabel> ().text);

			GameObject.Find ("splish").GetComponent<Animator> ().Play ("splish");
			GameObject.Find ("splish").transform.position = transform.position;


			string getBest = string.Empty;

			if (gameMode == 1) {
				getBest = "best";
			} if (gameMode == 2) {
				getBest = "bestMed";
			} if (gameMode == 3) {
				getBest = "bestHard";
			}

			// A missing key reads as 0, so the first positive score in a mode is stored.
			if (PlayerPrefs.GetInt (getBest) < score) {
				PlayerPrefs.SetInt (getBest, score);

			}
			PlayerPrefs.SetInt ("score", score);
			PlayerPrefs.SetInt ("scoreCounted", 0);
			PlayerPrefs.SetInt ("coins", coins);

			// A zero step freezes the character until the scene changes.
			movement = 0;


			//Ad counter!
			if (PlayerPrefs.GetInt ("adCount") == 3) {
				AdMobAndroid.displayInterstital ();
				PlayerPrefs.SetInt ("adCount", 0);
			} else {
				PlayerPrefs.SetInt ("adCount", PlayerPrefs.GetInt ("adCount") + 1);
			}

			// Even with zero delay, Invoke runs Destroy later, after this trigger callback has
			// returned.
			Invoke ("Destroy", 0);
		}

	}

	//Destroy the character object
	void Destroy()
	{
		Application.LoadLevel (3);
		// With one argument this call resolves to the engine's Destroy, not back to this
		// parameterless method.
		Destroy (gameObject);
	}

	void OnDestroy(){
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= failed;
		AdMobAndroidManager.interstitialReceivedAdEvent -= succes;
	}

	//Cant Load Ad
	void failed(string err)
	{
		// Asks again so that an ad can be ready for the next display.
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
	}

	//Loaded Ad
	void succes()
	{

	}
}
