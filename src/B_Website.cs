/*
 * Button that opens a fixed web address through Application.OpenURL when released.
 */
using UnityEngine;

public class B_Website : RSButton2D {

    public override void touchUpButton()
    {
        
        Application.OpenURL("http://www.game-portal.example");
    }
}
