/*
 * Cancel button that destroys the assigned message object when released; its Start override is
 * empty.
 */
using UnityEngine;

public class B_Updreade_Cancel : RSButton2D {
    public GameObject message;
    // Use this for initialization
    public override void Start()
    {
    }

    public override void touchUpButton()
    {
        Destroy(message);
    }
}
