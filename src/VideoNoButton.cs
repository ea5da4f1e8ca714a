/*
 * Uses the "no" sound. On touch-up it shows the loading display, starts loading B_Main
 * asynchronously and destroys its parent.
 */
using UnityEngine;

public class VideoNoButton : RSButton2D
{
    public override void Start()
    {
        base.Start();
        soundName = "sound_but_no";
    }

	public override void touchUpButton()
	{
		base.touchUpButton();
		GameLoader.instance.ShowLoading();
		Application.LoadLevelAsync("B_Main");
        Destroy(gameObject.transform.parent.gameObject);
	}
}
