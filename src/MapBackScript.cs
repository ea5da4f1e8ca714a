/*
 * Returns to the B_Main scene when the button is released.
 */
using UnityEngine;

public class MapBackScript : RSButton2D {

	public override void touchUpButton() {
		Application.LoadLevel("B_Main");
	}
}
