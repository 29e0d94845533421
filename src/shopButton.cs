/*
 * A shop entry whose enabled "price" child label marks the character as not yet bought. On a click
 * for a locked character, the price is parsed and, if affordable, coins are deducted, the
 * character is selected and marked owned, and the unlocked count rises. An owned character is
 * simply selected. Afterwards the coin label is refreshed and achievements are reported.
 */
using UnityEngine;

public class shopButton : MonoBehaviour {

	// Use this for initialization
	void Start () {	
		GameObject.Find ("actCoins").GetComponent<UILabel>().text = PlayerPrefs.GetInt("coins").ToString();
	}
	
	// Update is called once per frame
	void Update () {	
	}

	void OnClick(){
		if (transform.FindChild ("price").GetComponent<UILabel>().enabled){
			// int.Parse throws if the label text is not a whole number.
			int coins = int.Parse(transform.FindChild("price").GetComponent<UILabel>().text);
			int prefCoins = PlayerPrefs.GetInt ("coins");
			// With a price of 250 and 300 stored coins, 50 coins remain.
			if (coins <= prefCoins){
				PlayerPrefs.SetInt("coins", prefCoins-coins);
				// The active character is stored lowercased.
				PlayerPrefs.SetString("actChar",GameObject.Find ("name").GetComponent<UILabel>().text.ToLower());
				GameObject.Find ("price").GetComponent<UILabel>().enabled = false;
				GameObject.Find ("coin").GetComponent<UITexture>().enabled = false;
				GameObject.Find("select").GetComponent<UILabel>().enabled = true;

				// The owned flag is keyed by the label's exact text, so it must match the
				// uppercase keys CheckAchievements reads.
				PlayerPrefs.SetInt(GameObject.Find ("name").GetComponent<UILabel>().text, 1);
				// Counts purchases and drives the milestone achievements.
				PlayerPrefs.SetInt("unlocked", PlayerPrefs.GetInt ("unlocked") + 1);
			}
			else{
				//No Money!
			}
		}
		else{
			PlayerPrefs.SetString("actChar",GameObject.Find ("name").GetComponent<UILabel>().text.ToLower());
		}
		GameObject.Find ("actCoins").GetComponent<UILabel>().text = PlayerPrefs.GetInt("coins").ToString();

		CheckAchievements();
	}

	/// <summary>
	/// Every click reports all owned characters again. Milestones use equality, so each one is
	/// reported only while the count is exactly 1, 5, 10 or 13.
	/// </summary>
	void CheckAchievements(){
		if(PlayerPrefs.GetInt ("CAT")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_CAT");
		}
		if(PlayerPrefs.GetInt ("CRAB")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_CRAB");
		}
		if(PlayerPrefs.GetInt ("CROCO")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_CROCO");
		}
		if(PlayerPrefs.GetInt ("DOLPHIN")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_DOLPHIN");
		}
		if(PlayerPrefs.GetInt ("KOALA")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_KOALA");
		}
		if(PlayerPrefs.GetInt ("NINJA")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_NINJA");
		}
		if(PlayerPrefs.GetInt ("OCTOPUS")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_OCTOPUS");
		}
		if(PlayerPrefs.GetInt ("PENGUIN")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_PENGUIN");
		}
		if(PlayerPrefs.GetInt ("PIG")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_PIG");
		}
		if(PlayerPrefs.GetInt ("PLATYPUS")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_PLATYPUS");
		}
		if(PlayerPrefs.GetInt ("PUFFER")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_PUFFER");
		}
		if(PlayerPrefs.GetInt ("SNAIL")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_SNAIL");
		}
		if(PlayerPrefs.GetInt ("WHALE")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_WHALE");
		}
		if(PlayerPrefs.GetInt ("unlocked")==1){
			Unlock ("YOUR_ACHIEVEMENT_ID_UNLOCKED_1");
		}
		if(PlayerPrefs.GetInt ("unlocked")==5){
			Unlock ("YOUR_ACHIEVEMENT_ID_UNLOCKED_5");
		}
		if(PlayerPrefs.GetInt ("unlocked")==10){
			Unlock ("YOUR_ACHIEVEMENT_ID_UNLOCKED_10");
		}
		if(PlayerPrefs.GetInt ("unlocked")==13){
			Unlock ("YOUR_ACHIEVEMENT_ID_UNLOCKED_13");
		}
		
	}

	void Unlock(string id){
		// Reports 100% progress and ignores the success result.
		Social.ReportProgress(id, 100.0, (bool success) => {
		});
	}
}
