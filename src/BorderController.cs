/*
 * Destroys any object that collides with this object.
 */
using UnityEngine;

public class BorderController : MonoBehaviour
{
	void Start ()
	{
	}

	void Update()
	{
	}
	
	//detect collisions with your border objects
	void OnCollisionEnter(Collision col)
	{
		Destroy (col.gameObject);
	}
}
