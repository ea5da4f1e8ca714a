/*
 * After base handling, loads the scene named i_message synchronously.
 */
using UnityEngine;

public class NewYearInviteButton : RSButton2D
{
    public override void touchUpButton()
    {
        base.touchUpButton();
        Application.LoadLevel("i_message");
    }

}
