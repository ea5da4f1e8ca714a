/*
 * Button that destroys its assigned message object on touch release, closing the success dialog.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

public class I_But_Message_Success : RSButton2D {

	public GameObject message_Obj;

	public override void Start() {
	}

	public override void touchUpButton() {
		Destroy(message_Obj);
	}

}
