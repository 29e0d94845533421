/*
 * Animates water by loading textures water0 to water15 from Resources every 0.1 s, a 16-frame loop
 * lasting 1.6 s.
 */
using UnityEngine;

public class WaterController : MonoBehaviour {

	int count = 0;

	// Use this for initialization
	void Start () {
		
		InvokeRepeating ("animate", 0f, 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void animate(){

		// Frame 15 is shown before the count wraps to 0.
		if (count != 15) {
			GetComponent<UITexture> ().mainTexture = Resources.Load("water/water"+count) as Texture;
		count++;
		} else {
			GetComponent<UITexture> ().mainTexture = Resources.Load("water/water"+count) as Texture;
			count = 0;
		}
	}


}
