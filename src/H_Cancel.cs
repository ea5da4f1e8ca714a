/*
 * Sets soundName to sound_but_no in Start, and on touch release destroys the assigned message_Obj,
 * which closes that dialog.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;


public class H_Cancel : RSButton2D {
	
	public GameObject message_Obj;

	public override void Start() {
		soundName = "sound_but_no";
	}

	public override void touchUpButton() {
		Destroy(message_Obj);
	}

}
