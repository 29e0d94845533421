using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one shop entry as the carousel slides. When the entry sits at x 0, it names itself, plays
/// its sound and shows either its price or the select option. An int in PlayerPrefs keyed by the
/// entry's name records ownership, and a missing key reads as 0, meaning not bought.
/// </summary>
public class shopItem : MonoBehaviour {

	public AudioClip sound;

	public int price;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		//When item reaches centre
		if (transform.position.x == 0 && (GameObject.Find ("name").GetComponent<UILabel>().text != name)) {

			//Play sound, change title
			GameObject.Find("audio").GetComponent<AudioSource>().clip = sound;
			GameObject.Find("audio").GetComponent<AudioSource>().Play();

			GameObject.Find ("name").GetComponent<UILabel> ().text = name;

			//If item not already bought, set the price enabled

			if (PlayerPrefs.GetInt (name) == 0) {
				//Set price
				GameObject.Find ("price").GetComponent<UILabel> ().text = price.ToString ();

				//Disable the select icon
				GameObject.Find ("select").GetComponent<UILabel> ().enabled = false;
				//Enable the price icons, aswell as the actual price text
				GameObject.Find ("coin").GetComponent<UITexture> ().enabled = true;
				// An unbought item shows the coin icon and the price and hides select.
				GameObject.Find ("price").GetComponent<UILabel> ().enabled = true;

			} else {
				//Animal already bought
				//Enable select icon
				GameObject.Find ("select").GetComponent<UILabel> ().enabled = true;

				//Disable price icons and price
				GameObject.Find ("coin").GetComponent<UITexture> ().enabled = false;
				// An owned item shows select and hides the price.
				GameObject.Find ("price").GetComponent<UILabel> ().enabled = false;
			}

	}
	}
}
