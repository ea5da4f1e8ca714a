using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle's prefabs and sprites. At the start it gives the chosen skills their buttons and
/// brings in the chosen rune.
/// </summary>
public class A_Resources : MonoBehaviour {

	public static A_Resources instance;

	public GameObject firework;
	/// <summary>
	/// Indexed by skill number minus one, as SkillButton reads them.
	/// </summary>
	public GameObject[] skillObjs;
	public Sprite[] skillButImage;
	/// <summary>
	/// Indexed by the rune's Item value minus one.
	/// </summary>
	public GameObject[] runeObjs;
	/// <summary>
	/// Indexed by type number minus one: enemies and bosses by EnemyCall.typeSN, allies by
	/// SoldierType.
	/// </summary>
	public GameObject[] enRobots;
	public GameObject[] bossRobots;
	public GameObject[] weRobots;
	/// <summary>
	/// coinB, coinT, reel and rune drops, in that order.
	/// </summary>
	public GameObject[] dropObjs;
	public SkillButton[] skillButtons;

	void Awake(){
		instance = this;
	}

	void Start () {
		CurrentStageData stage = GameLoader.instance.currentStage;
		List<int> skills = stage.SelectedSkill;
		// Buttons past the number of chosen skills are not shown.
		for (int i = 0; i < skillButtons.Length; i++) {
			if (i < skills.Count) {
				skillButtons[i].setSkill (skills[i]);
			} else {
				skillButtons[i].gameObject.SetActive (false);
			}
		}
		if (stage.selectedRune != Item.None) {
			Instantiate (runeObjs[(int)stage.selectedRune - 1]);
		}
	}
}
