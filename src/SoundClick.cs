/*
 * Plays the assigned clip through the AudioSource on the object named "audio", replacing the clip
 * it held.
 */
using UnityEngine;

public class SoundClick : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	public AudioClip audio;

	void OnClick(){
		GameObject.Find ("audio").GetComponent<AudioSource>().clip = audio;
		GameObject.Find ("audio").GetComponent<AudioSource>().Play();
	}
}
