/*
 * Button that begins loading the k_team scene asynchronously when released.
 */
using UnityEngine;

public class B_MyTeam : RSButton2D {

    public override void touchUpButton()
    {
        Application.LoadLevelAsync("k_team");
    }
}
