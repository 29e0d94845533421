using UnityEngine;

public class showAchievements : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	/// <summary>
	/// Opens the achievements screen through Unity's Social API.
	/// </summary>
	void OnClick(){
		Social.ShowAchievementsUI ();
	}
}
