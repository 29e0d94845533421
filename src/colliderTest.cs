/*
 * Logs the name of every object that enters this trigger.
 */
using UnityEngine;

public class colliderTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider col){
		Debug.Log (col.gameObject.name);
	}
}
