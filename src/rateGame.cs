using UnityEngine;

public class rateGame : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	/// <summary>
	/// Opens the game's store page through an Android market URI.
	/// </summary>
	void OnClick(){
		Application.OpenURL ("market://details?id=com.seldario.splishypong");
	}
}
