/*
 * A click shows a cached Chartboost interstitial if one is available, otherwise a ready AdMob
 * interstitial, and otherwise quits at once. Closing either ad quits the app. Start subscribes the
 * handlers and preloads both ad types.
 */
using UnityEngine;
using ChartboostSDK;

public class exit : MonoBehaviour {

	bool clicked;

	// Use this for initialization
	void Start () {
		
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += failed;
		AdMobAndroidManager.interstitialDismissingScreenEvent += closed;
		Chartboost.didCloseMoreApps += CheckShow;
		Chartboost.didCloseInterstitial += closeInter;
		CBExternal.cacheInterstitial(CBLocation.Default);
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
	}
	
	void OnDestroy(){
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= failed;
		AdMobAndroidManager.interstitialDismissingScreenEvent -= closed;
		Chartboost.didCloseMoreApps -= CheckShow;
		Chartboost.didCloseInterstitial -= closeInter;
	}
	
	// Update is called once per frame
	void Update () {	
	}

	void closeInter(CBLocation loc){

		// Any default-location Chartboost interstitial closing quits, whatever showed it.
		Application.Quit();

	}

	void CheckShow(CBLocation loc){

	}

	void closed(){
		if (clicked){
			Application.Quit();
		}
	}
	
	void OnClick(){

		if(CBExternal.hasInterstitial(CBLocation.Default)) {
			CBExternal.showInterstitial(CBLocation.Default);
		}
		else if (AdMobAndroid.isInterstitalReady()){
			AdMobAndroid.displayInterstital();
			// The flag is set only on the AdMob path, so closed() quits only after this click.
			clicked = true;
		}
		else{
			Application.Quit();
		}
	
	}

	void failed(string err){
		// A failed AdMob load is requested again.
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
	}
}
