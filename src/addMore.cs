/*
 * Every handler here is empty, so clicking does nothing.
 */
using UnityEngine;

public class addMore : MonoBehaviour {

	void Awake(){
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}

	void OnClick(){
	}
}
