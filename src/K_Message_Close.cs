/*
 * Like cancel, but after moving the message to (20, 0, 20) it also calls DestroyPre on its
 * K_Soldier_Data.
 */
using UnityEngine;

public class K_Message_Close : RSButton2D {
    public GameObject message;

    public override void Start()
    {
        soundName = "sound_but_no";
    }
    public override void touchUpButton()
    {
        message.transform.position = new Vector3(20, 0, 20);
        message.GetComponent<K_Soldier_Data>().DestroyPre();
    }
}
