/*
 * Close button that loads the B_Main scene asynchronously from touchUpButton.
 */
using UnityEngine;

public class F_Close : RSButton2D {
	public AudioSource bmg_Shop;

    public override void Start()
    {
        this.soundName = "sound_but_no";
    }

	public override void touchUpButton()
	{
		Application.LoadLevelAsync ("B_Main");
	}
}
