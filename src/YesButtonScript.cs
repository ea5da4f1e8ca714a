/*
 * Starts the game through GameLoader and then hides this button's parent object.
 */
using UnityEngine;

public class YesButtonScript : RSButton2D
{
    public override void touchUpButton()
    {
        base.touchUpButton();

        GameLoader.instance.StartWELROTOR01();

        transform.parent.gameObject.SetActive(false);
    }
}
