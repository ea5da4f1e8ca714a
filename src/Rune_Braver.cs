/*
 * Finds the hero by the name "Hero" and raises its att by half its original att, shown by an
 * attack-up rune icon.
 */
using UnityEngine;

public class Rune_Braver : MonoBehaviour {
    public Sprite icon_att_up;
	// Use this for initialization
	void Start () {
        GameObject heroObj = GameObject.Find("Hero");
        HeroController heroCon = heroObj.GetComponent<HeroController>();
        // Integer division: an original_att of 15 adds 7.
        heroCon.att += heroCon.original_att/2;
        heroCon.runeIcon.sprite = this.icon_att_up;
    }
}
