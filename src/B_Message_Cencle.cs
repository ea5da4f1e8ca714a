/*
 * Button that sets its sound to sound_but_no on start and destroys the assigned message when
 * released.
 */
using UnityEngine;

public class B_Message_Cencle : RSButton2D {

    public GameObject message;
    // Use this for initialization
    public override void Start () {
        soundName = "sound_but_no";
    }

    public override void touchUpButton()
    {
        Destroy(message);
    }
}
