using UnityEngine;

public class DestroySelf : MonoBehaviour {

	public float time = 5;
	// Use this for initialization
	void Start () {
		// Destroys the object after the set number of seconds, 5 by default.
		Destroy (gameObject, time);
	}
}
