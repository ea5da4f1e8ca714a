/*
 * Runs a callback given through SetAction, then destroys its parent object.
 */
using UnityEngine;

public class RetryButtonScript : RSButton2D
{
    public delegate void ButtonAction();
    public ButtonAction callback;

    public override void touchUpButton()
    {
        base.touchUpButton();
        // The callback is invoked without a null check, so SetAction must be called before the
        // button is released.
        callback();
        Destroy(gameObject.transform.parent.gameObject);
    }

    public void SetAction(ButtonAction act)
    {
        callback = act;
    }

    
}
