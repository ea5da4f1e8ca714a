/*
 * Button that loads the Map scene synchronously when released.
 */
using UnityEngine;

public class B_Strat : RSButton2D {

    public override void touchUpButton()
    {
        Application.LoadLevel("Map");
    }
}
