/*
 * Cancel button that sets the no sound and destroys its assigned message object.
 */
using UnityEngine;

public class C_Buy_Message_Cancle : RSButton2D {
	
	public GameObject message;

    public override void Start(){
		soundName = "sound_but_no";
	}
	public override void touchUpButton( )
    {
        Destroy(message);
    }
}
