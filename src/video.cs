/*
 * Grants coins for watching a rewarded video. A click shows a cached Chartboost video, otherwise a
 * ready Unity Ads one, and otherwise does nothing. Chartboost completion adds the reward value it
 * reports, while the Unity Ads path adds a fixed 100. Both paths update the "total" label and show
 * a toast.
 */
using UnityEngine;
using ChartboostSDK;

public class video : MonoBehaviour {
	
	// Use this for initialization
	void Start () {	
		Chartboost.didCompleteRewardedVideo += Complete;
		CBExternal.cacheRewardedVideo(CBLocation.Default);
	}

	// Without this, each death screen shown before would grant the reward again.
	void OnDestroy(){
		Chartboost.didCompleteRewardedVideo -= Complete;
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnClick(){

		if(CBExternal.hasRewardedVideo(CBLocation.Default)) {
			CBExternal.showRewardedVideo(CBLocation.Default);
		}
		else if (UnityAdsHelper.IsReady()){
			// addCoins is handed to UnityAdsHelper as this ad's callback.
			UnityAdsHelper.ShowAd("addCoins", addCoins);
		}

	}

	void addCoins(){
		PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins")+100);
		GameObject.Find ("total").GetComponent<UILabel>().text = PlayerPrefs.GetInt("coins").ToString();
		EtceteraAndroid.showToast("You succesfully got 100 Coins!",true);
	}

	void Complete(CBLocation loc, int value){
		// Adds the amount Chartboost passes in, not a fixed 100.
		PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins")+value);
		GameObject.Find ("total").GetComponent<UILabel>().text = PlayerPrefs.GetInt("coins").ToString();
		EtceteraAndroid.showToast("You succesfully got "+value.ToString()+" Coins!",true);
		// Caching again means the next click has a video ready.
		CBExternal.cacheRewardedVideo(CBLocation.Default);
	}
}
