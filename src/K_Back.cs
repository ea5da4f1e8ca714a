/*
 * Releasing the button loads the B_Main scene asynchronously.
 */
using UnityEngine;

public class K_Back : RSButton2D {
    public GameObject shop;

    public override void touchUpButton()
    {
        Application.LoadLevelAsync("B_Main");
    }
}
