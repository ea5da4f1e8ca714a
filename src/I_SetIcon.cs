/*
 * Attaches to an object but does nothing, since Start and Update are empty.
 */
using UnityEngine ;

public class I_SetIcon : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
}
