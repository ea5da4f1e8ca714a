using UnityEngine;

/// <summary>
/// Marker component for the open-link button; the clicks are handled in F_Time.
/// </summary>
public class F_Forword_But : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
