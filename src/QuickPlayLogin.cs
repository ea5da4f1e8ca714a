using UnityEngine;

public class QuickPlayLogin : RSButton2D  {

    /// <summary>
    /// Records the login type as "qp" before opening the start menu, the quick-play twin of
    /// FacebookLogin.
    /// </summary>
    public override void touchUpButton () {
        base.touchUpButton();
        MenuHandler.instance.loginType = "qp";
        MenuHandler.instance.showStartMenu();
    }
}
