/*
 * Together with Button_right, turns pointer presses into HeroMove.setMove calls. Each button
 * exposes isDown, so releasing one can fall back to the other if it is still held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Button_left : Button {
	public bool isDown;

	private Button_right rightButton;
	private HeroMove heroCon;

	void Start () {
		rightButton = GameObject.Find ("Button_right").GetComponent<Button_right>();
		heroCon = GameObject.Find ("HearMoveCon").GetComponent<HeroMove>();
		isDown = false;
	}

	public override void OnPointerDown (PointerEventData eventData)
	{
		base.OnPointerDown(eventData);

		isDown = true;

		heroCon.setMove (true, true);

	}
	
	public override void OnPointerUp (PointerEventData eventData)
	{
		base.OnPointerUp (eventData);

		isDown = false;
		//检查是否另一个按钮被按住
		checkUpBut ();
	}

	private void checkUpBut(){
		// If the right button is still held, repeat the (false, true) call it makes on press;
		// otherwise send (true, false).
		if (rightButton.isDown) {
			heroCon.setMove (false, true);
		} else {
			heroCon.setMove (true, false);
		}
	}
}
