/*
 * Handles the pair of coins named coin1 and coin2. When the character touches a visible coin, the
 * coin plays its collect animation and the other coin plays its create animation, using the Med
 * clips in mode 2. The score and coin labels each go up by 1, a sound plays, and the coin total is
 * saved at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinController : MonoBehaviour {

	public AudioClip audio;

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider col)
	{
		/**
		 * Is collides with character, play coin-stay animation
		 */
		if (col.name == "char") {
			//Make sure you've not already hit this coin

			if (GetComponent<UITexture> ().color.a == 1) {

				//If is yours animation
				if (name == "coin1") {

					//Med mode
					if (PlayerPrefs.GetInt ("gameMode") == 2) {
						// Collecting one coin spawns the other, so the two alternate.
						GameObject.Find ("coin2").GetComponent<Animator> ().Play ("coin2createMed");
						GetComponent<Animator> ().Play ("coin1collectMed");
					} else {

						GameObject.Find ("coin2").GetComponent<Animator> ().Play ("coin2create");
						GetComponent<Animator> ().Play ("coin1collect");

					}

					}
				if (name == "coin2") {
					if (PlayerPrefs.GetInt ("gameMode") == 2) {
						GameObject.Find ("coin1").GetComponent<Animator> ().Play ("coin1createMed");
						GetComponent<Animator> ().Play ("coin2collectMed");

					} else {
						
						GameObject.Find ("coin1").GetComponent<Animator> ().Play ("coin1create");
						GetComponent<Animator> ().Play ("coin2collect");

					}

					}
				// The score and coins labels both rise by 1 for each coin.
				GameObject.Find ("score").GetComponent<UILabel> ().text = (int.Parse(GameObject.Find ("score").GetComponent<UILabel> ().text) + 1).ToString ();

				GameObject.Find ("coins").GetComponent<UILabel> ().text = (int.Parse(GameObject.Find ("coins").GetComponent<UILabel> ().text) + 1).ToString ();

				GameObject.Find ("audio").GetComponent<AudioSource>().clip = audio;

				GameObject.Find ("audio").GetComponent<AudioSource>().Play ();

				// Saving on every coin keeps the total in PlayerPrefs, and GameController loads it
				// into the label at the next start.
				PlayerPrefs.SetInt ("coins", int.Parse(GameObject.Find ("coins").GetComponent<UILabel> ().text));
			}
		} 
	}



}
