/*
 * On touch-up, calls GameLoader's StartWELROTOR01, then destroys its parent object.
 */
using UnityEngine;

public class QpRetryButtonScript : RSButton2D {

    public override void touchUpButton()
    {
        base.touchUpButton();
        GameLoader.instance.StartWELROTOR01();
        Destroy(gameObject.transform.parent.gameObject);
    }
}
