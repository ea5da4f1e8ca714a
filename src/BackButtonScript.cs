/*
 * Handles the back button across three panels: from friends it shows rune, from rune it shows
 * skill, and from skill it loads the Map scene.
 */
using UnityEngine;

public class BackButtonScript : RSButton2D {

	public GameObject skill;
	public GameObject rune;
	public GameObject friends;
	// Use this for initialization
	override
	public void Start () 
	{
		base.Start();
	}
	
	override
	public void touchUpButton()
	{
		base.touchUpButton();

		// Friends is checked first, so it wins if several panels are active.
		if (friends.activeInHierarchy)
		{
			skill.SetActive(false);
			rune.SetActive(true);
			friends.SetActive(false);
		}
		else if (rune.activeInHierarchy)
		{
			skill.SetActive(true);
			rune.SetActive(false);
			friends.SetActive(false);
		}
		else if (skill.activeInHierarchy)
		{
			Application.LoadLevel("Map");
		}
			
	}
}
