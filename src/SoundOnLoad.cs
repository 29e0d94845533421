using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the assigned clip on the scene's shared "audio" source as soon as the scene starts.
/// </summary>
public class SoundOnLoad : MonoBehaviour {

	//Sound to play on load
	public AudioClip sound;


	// Use this for initialization
	void Start () {
		//Play sound
		GameObject.Find ("audio").GetComponent<AudioSource>().clip = sound;
		GameObject.Find ("audio").GetComponent<AudioSource> ().Play ();
	}
	
	// Update is called once per frame
	void Update () {

	}
}
