/*
 * After the base touch handling, destroys this button's parent object.
 */
using UnityEngine;

public class GoalOkButton : RSButton2D {

    public override void touchUpButton()
    {
        base.touchUpButton();
        Destroy(gameObject.transform.parent.gameObject);
    }

}
