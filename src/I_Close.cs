/*
 * Sets soundName to sound_but_no in Start and loads the B_Main scene asynchronously on touch
 * release.
 */
using UnityEngine;

public class I_Close : RSButton2D {
	
	public override void Start() {
		soundName = "sound_but_no";
	}
	
	public override void touchUpButton() {
		Application.LoadLevelAsync("B_Main");
	}
	
}
