/*
 * Button that spawns a copy of the message prefab at (0, 0, 20) with the button's own rotation on
 * every release.
 */
using UnityEngine;

public class B_Ohbear_Updrade : RSButton2D {
    public GameObject message;
    // Use this for initialization
    public override void Start () {
	
	}

    public override void touchUpButton()
    {
        Instantiate(message, new Vector3(0f, 0f, 20f), transform.rotation);
    }
}
