/*
 * Health bar whose HP setter scales the fill sprite horizontally to HP / maxHP, clamped to the
 * range 0 to 1. Example: maxHP 200 and HP 50 give an x scale of 0.25.
 */
using UnityEngine;

public class RobotBlood : MonoBehaviour {
	//最大数量
	public SpriteRenderer hpSprite;
	[HideInInspector]
	public int maxHP;

	private int _hp;

	public int HP {
		get {
			return _hp;
		}
		set {
			_hp = value;
			updataHpSprite (_hp);
		}
	}


	// Use this for initialization
	void Start () {
		
	}

	public void updataHpSprite(int _hp){
		float fill;
		if (_hp < 0) {
			fill = 0;
		} else if (_hp <= maxHP) {
			fill = (float)_hp/(float)maxHP;
		} else {
			fill = 1;
		}
		hpSprite.transform.localScale = new Vector3 (fill, 1, 1);
		// Exactly full health hides both sprites through zero alpha; any other value, including
		// one above maxHP, shows them.
		if (_hp == maxHP) {
			GetComponent<SpriteRenderer>().color = new Color(1, 1, 1,0);
			hpSprite.color = new Color(1, 1, 1,0);
		} else {
			GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			hpSprite.color = new Color(1,1,1,1);
		}
	}
}
