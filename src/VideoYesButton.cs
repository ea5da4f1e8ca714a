/*
 * Opens an external video address first, then shows the loading display, loads B_Main
 * asynchronously and destroys its parent.
 */
using UnityEngine;

public class VideoYesButton : RSButton2D
{
	public override void touchUpButton()
	{
		base.touchUpButton();
		Application.OpenURL("http://game.example/game4/m_intro.mp4");
		GameLoader.instance.ShowLoading();
		Application.LoadLevelAsync("B_Main");
        Destroy(gameObject.transform.parent.gameObject);
	}
}
