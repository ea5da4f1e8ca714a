/*
 * Destroys its parent object after the base touch handling.
 */
using UnityEngine;

public class OKButtonScript : RSButton2D {

    public override void touchUpButton()
    {
        base.touchUpButton();
        Destroy(gameObject.transform.parent.gameObject);
    }

}
