/*
 * Tapping this button does nothing; its fields are not read here.
 */
using UnityEngine;

public class C_Invite_Friend : RSButton2D
{
    public GameObject message;
    public GameObject buy_but;
    public Sprite x_coin;

    public override void touchUpButton()
    {
    }
}
