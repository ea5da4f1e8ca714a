/*
 * Opens an external web page in the system browser when released.
 */
using UnityEngine;

public class K_TeamIntroduction : RSButton2D {
	public override void Start () {
	
	}

	public override void touchUpButton() {
		Application.OpenURL("http://game.portal.example/frontsite/news/contentAction.do?method=doCms&menuid=91302");
	}
}
