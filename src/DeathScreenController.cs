/*
 * Builds the death screen from the values the character saved. Start first adds this run's score
 * to the lifetime total once, then reports achievements and the leaderboard, and then fills the
 * labels and tints the background by mode. The order matters because CheckAchievements reads the
 * updated total.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class DeathScreenController : MonoBehaviour {


	Color32 easyColor = new Color32(70,255,54,255);
	Color32 medColor = new Color32(255,121,0,255);
	Color32 hardColor = new Color32(255,53,53,255);

	// Use this for initialization
	void Start () {

		// This runs before CheckAchievements so that the thresholds count this run, and only on the
		// first visit after a death, so coming back from the shop does not add the run again.
		if (PlayerPrefs.GetInt ("scoreCounted") == 0) {
			PlayerPrefs.SetInt ("overallCoins", PlayerPrefs.GetInt ("overallCoins") + PlayerPrefs.GetInt ("score"));
			PlayerPrefs.SetInt ("scoreCounted", 1);
		}

		CheckAchievements ();

		GameObject.Find ("char").GetComponent<UISprite> ().spriteName = PlayerPrefs.GetString ("actChar") + "Back";

		int gameMode = PlayerPrefs.GetInt ("gameMode");

		string getBest = string.Empty;

		if (gameMode == 1) {
			getBest = "best";
		} if (gameMode == 2) {
			getBest = "bestMed";
		} if (gameMode == 3) {
			getBest = "bestHard";
		}
			

		UITexture bg = GameObject.Find ("bg").GetComponent<UITexture> ();

		// Green, orange and red mark easy, medium and hard.
		if (gameMode == 1) {
			bg.color = easyColor;
		}
		if (gameMode == 2) {
			bg.color = medColor;
		}
		if (gameMode == 3) {
			bg.color = hardColor;
		}


		// Best comes from the key chosen above, score is this run, and total is the coin bank.
		GameObject.Find ("best").GetComponent<UILabel>().text = PlayerPrefs.GetInt (getBest).ToString ();
		GameObject.Find ("score").GetComponent<UILabel>().text = PlayerPrefs.GetInt ("score").ToString ();
		GameObject.Find ("total").GetComponent<UILabel>().text = PlayerPrefs.GetInt ("coins").ToString ();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//Check if any achievements were gotten this round
	void  CheckAchievements(){

		//############################### OVERALL COINS ####################################################

		int tempCoins = PlayerPrefs.GetInt ("overallCoins");
		// Each test is "at least" a threshold: 520 unlocks 100 and 500, and every qualifying tier
		// is reported again on each death.
		if (tempCoins > 99) {
			Unlock ("ACHIEVEMENT_ID_COINS_100");
		}
		if (tempCoins > 499) {
			Unlock ("ACHIEVEMENT_ID_COINS_500");
		}
		if (tempCoins > 999) {
			Unlock ("ACHIEVEMENT_ID_COINS_1000");
		}
		if (tempCoins > 4999) {
			Unlock ("ACHIEVEMENT_ID_COINS_5000");
		}
		if (tempCoins > 9999) {
			Unlock ("ACHIEVEMENT_ID_COINS_10000");
		}
		if (tempCoins > 49999) {
			Unlock ("ACHIEVEMENT_ID_COINS_50000");
		}


		//############################### HIGH SCORE ####################################################
		if (PlayerPrefs.GetInt ("gameMode") == 1) {
			// This reports the stored best for the current mode, not the run's score.
			Social.ReportScore(PlayerPrefs.GetInt ("best"), "LEADERBOARD_ID_EASY", success => {  });
		} else if (PlayerPrefs.GetInt ("gameMode") == 2) {
			Social.ReportScore(PlayerPrefs.GetInt ("bestMed"), "LEADERBOARD_ID_MED", success => {  });
		} else if (PlayerPrefs.GetInt ("gameMode") == 3) {
			Social.ReportScore(PlayerPrefs.GetInt ("bestHard"), "LEADERBOARD_ID_HARD", success => {  });
		}

	}

	//Actually unlocks achievement
	void Unlock(string id) {
		// A progress of 100 marks the achievement as complete; the result callback is ignored.
		Social.ReportProgress(id, 100.0, success => { });
	}

}
