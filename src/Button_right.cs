/*
 * Mirror of Button_left: a press sends setMove(false, true), and a release checks the left
 * button's isDown to decide what to send next.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Button_right : Button {

	public bool isDown;
	
	private Button_left leftButton;
	private HeroMove heroCon;

	void Start () {
		leftButton = GameObject.Find ("Button_left").GetComponent<Button_left>();
		heroCon = GameObject.Find ("HearMoveCon").GetComponent<HeroMove>();
		isDown = false;
	}
	
	public override void OnPointerDown (PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		
		isDown = true;

		heroCon.setMove (false, true);

	}
	
	public override void OnPointerUp (PointerEventData eventData)
	{
		base.OnPointerUp (eventData);
		
		isDown = false;
		//检查是否另一个按钮被按住
		checkUpBut ();
	}
	
	private void checkUpBut(){
		// If the left button is still held, repeat its press call (true, true); otherwise send
		// (false, false).
		if (leftButton.isDown) {
			heroCon.setMove (true, true);
		} else {
			heroCon.setMove (false, false);
		}
	}
}
