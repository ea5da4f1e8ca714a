/*
 * Login button that, on release, records the login type as "fb" on MenuHandler and opens the start
 * menu.
 */
using UnityEngine;

public class FacebookLogin : RSButton2D  {

    private bool canStart = true;
    
    // Use this for initialization
    public override void Start () {
        base.Start();
    }
    
    public override void touchUpButton () {
        base.touchUpButton();
        MenuHandler.instance.loginType = "fb";
        MenuHandler.instance.showStartMenu();
    }

    public void StopAnimation() {
        GetComponent<Animator>().enabled = false;
    }
}
