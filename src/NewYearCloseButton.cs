/*
 * Sets the "no" sound after base.Start, replacing any value set there, and destroys its parent on
 * touch-up.
 */
using UnityEngine;

public class NewYearCloseButton : RSButton2D
{
    public override void Start()
    {
        base.Start();
        soundName = "sound_but_no";
    }

    public override void touchUpButton()
    {
        base.touchUpButton();
        Destroy(gameObject.transform.parent.gameObject);
    }

}
