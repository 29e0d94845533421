using UnityEngine;

public class showLeaderboards : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Opens the leaderboard screen through Unity's Social API.
	/// </summary>
	void OnClick(){

		Social.ShowLeaderboardUI ();
		
	}
}
