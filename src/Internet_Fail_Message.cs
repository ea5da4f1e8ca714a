/*
 * Destroys the message object on touch-up. Start and touchUpButton skip the base versions.
 */
using UnityEngine;

public class Internet_Fail_Message :RSButton2D{
	public GameObject message;
	
	public override void Start()
	{
	}
	
	public override void touchUpButton()
	{
		Destroy(message);
	}

}
