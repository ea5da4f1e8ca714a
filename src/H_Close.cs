/*
 * Button that loads the B_Main scene asynchronously on touch release.
 */
using UnityEngine;

public class H_Close : RSButton2D {

	public override void touchUpButton() {
		Application.LoadLevelAsync("B_Main");
	}

}
