/*
 * Puts this object's renderer on the Foreground sorting layer when the scene starts.
 */
using UnityEngine;

public class setForeground : MonoBehaviour {

	//Sets the animations to play on top of other things
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Renderer>().sortingLayerName = "Foreground";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
