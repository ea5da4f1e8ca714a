using UnityEngine;

public class CainController : MonoBehaviour
{
	Animator coinAnim;
	// Use this for initialization

	void Start ()
	{
		coinAnim = GetComponent<Animator> ();
		
	}
	
	// Update is called once per frame

	void Update ()
	{
		// Clamps the coin so it never falls below the ground line at y = -0.53.
		Vector3 _position = transform.position;
		if (_position.y < -0.53f) {
			transform.position = new Vector3 (transform.position.x, -0.53f, transform.position.z);
		}
	}

	/// <summary>
	/// Called by name, so renaming it breaks callers that invoke it by string.
	/// </summary>
	void destroySelf ()
	{
		Destroy (gameObject);
	}

	void eat ()
	{
		coinAnim.SetTrigger ("eat");
	}
}
