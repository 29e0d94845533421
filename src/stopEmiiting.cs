/*
 * Turns the particle system's emission off in Awake, before any Start runs, so it stays silent
 * until another script enables it.
 */
using UnityEngine;

public class stopEmiiting : MonoBehaviour {

	//Stop the particles emitting on awake
	// Use this for initialization
	void Awake () {
		GetComponent<ParticleSystem> ().enableEmission = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
