/*
 * A cancel button that uses the sound_but_no sound and destroys its message object when released.
 */
using UnityEngine;

public class I_Message_Cancel : RSButton2D {
	
	public GameObject message_Obj;
	
	// Use this for initialization
	
	public override void Start(){
		soundName = "sound_but_no";
	}
	
	public override void touchUpButton(){
		
		Destroy(message_Obj);
	}
}
