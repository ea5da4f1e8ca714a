using UnityEngine;

/// <summary>
/// Steps forward skill -&gt; rune -&gt; friends -&gt; battle, BackButtonScript's counterpart. The
/// battle takes an onigiri (GameLoader.ConsumeInStage), so without one it shows CostNotEnough.
/// </summary>
public class NextButtonScript : RSButton2D {

	public GameObject skill;
	public GameObject rune;
	public GameObject friends;

	override
	public void touchUpButton()
	{
		base.touchUpButton();

		if (skill.activeInHierarchy)
		{
			skill.SetActive(false);
			rune.SetActive(true);
		}
		else if (rune.activeInHierarchy)
		{
			rune.SetActive(false);
			friends.SetActive(true);
		}
		else if (friends.activeInHierarchy)
		{
			if (GameLoader.instance.saveData.Onigiri < 1)
				GameLoader.instance.CostNotEnough(2);
			else
				Application.LoadLevel("A_Battlefield");
		}
	}
}
