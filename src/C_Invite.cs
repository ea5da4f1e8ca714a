/*
 * Tapping loads the i_message scene asynchronously when fbForm.isFB is set, and otherwise spawns
 * the message object at depth 10.
 */
using UnityEngine;

public class C_Invite : RSButton2D
{
    public GameObject message;
    public override void Start()
    {

    }

    public override void touchUpButton()
    {
        if (GameLoader.instance.fbForm.isFB)
        {//facebook
            Application.LoadLevelAsync("i_message");
        }
        else
        {
            Instantiate(message, new Vector3(0,0,10), Quaternion.identity);
        }
    }
}
