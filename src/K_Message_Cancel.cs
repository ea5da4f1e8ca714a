/*
 * Releasing the button moves the message to (20, 0, 20); the sound name is set to sound_but_no.
 */
using UnityEngine;

public class K_Message_Cancel : RSButton2D {
    public GameObject message;

    public override void Start()
    {
        soundName = "sound_but_no";
    }
    public override void touchUpButton()
    {
        message.transform.position = new Vector3(20, 0, 20);
    }
}
