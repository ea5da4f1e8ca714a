/*
 * After base handling, asks GameLoader to check the login goal, then destroys the parent object.
 */
using UnityEngine;

public class LoginBonusOkButton : RSButton2D {
	
	public override void touchUpButton()
	{
        base.touchUpButton();
        GameLoader.instance.CheckLoginGoal();
        Destroy(gameObject.transform.parent.gameObject);
    }
}
