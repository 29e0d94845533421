/*
 * Stores the inspector-set gameMode, which Buttons reads on "start", then loads scene levelIndex.
 */
using UnityEngine;

public class modeLoader : MonoBehaviour {
	public int levelIndex;
	public int gameMode;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	void OnClick(){
		PlayerPrefs.SetInt ("gameMode",gameMode);
		Application.LoadLevel(levelIndex);
	}
}
