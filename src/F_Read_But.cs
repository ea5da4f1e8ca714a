using UnityEngine;

/// <summary>
/// Marker component for the read button; the clicks are handled in F_Time.
/// </summary>
public class F_Read_But : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
