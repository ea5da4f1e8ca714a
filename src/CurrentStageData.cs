/*
 * Tracks the choices made for one stage: selected skills with their costs, a rune and a friend,
 * plus stage data loaded in the constructor. addCost and decCost keep selectedSkill, skillCost and
 * coinCost in step, and ignore adding an already selected id or removing an unselected one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class CurrentStageData
{
	public int currentStage;
	private List<int> selectedSkill;
	public List<SkillTemplate> skillCost;
	public Item selectedRune;
	public int coinCost = 0;
	public StageData stageData;
	public FriendsListForm selectedFriend;
	
	public CurrentStageData(int stage)
	{
		this.currentStage = stage;
		stageData = Generator.LoadStageData(stage);
		selectedSkill = new List<int>();
		skillCost = new List<SkillTemplate>();
	}
	public void addCost(int skillId, int cost)
	{
		if(!selectedSkill.Contains(skillId))
		{
			skillCost.Add(new SkillTemplate(skillId, cost));
			coinCost += cost;
			selectedSkill.Add(skillId);
		}
	}
	public void decCost(int skillId, int cost)
	{
		if(selectedSkill.Contains(skillId))
		{
			// Removes the first template with this id; the cost passed in is subtracted as given,
			// not read from the template.
			skillCost.RemoveAt(skillCost.FindIndex(FindSkill(skillId)));
			coinCost -= cost;
			selectedSkill.Remove(skillId);
		}
	}
	//list的找東西用的
	private Predicate<SkillTemplate> FindSkill(int id)
	{
		return delegate(SkillTemplate obj)
		{
			return obj.id == id;
		};
	}

    public List<int> SelectedSkill
    {
        get
        {
            // Sorts the stored list in place and returns it, so callers share the same list.
            selectedSkill.Sort();
            return selectedSkill;
        }
    }
	/// <summary>
	/// 1 Coin is not enough, 2 Skill count reach
	/// </summary>
	/// <param name="cost">技能等級的花費</param>
	/// <returns></returns>
	public int canAddCost(int cost)
	{
		// Returns 1 before 2, so a coin shortage is reported even when three skills are already
		// chosen; 0 means the cost can be added.
		if(GameLoader.instance.saveData.Coin<coinCost + cost)
			return 1;
		if(selectedSkill.Count == 3)
			return 2;
		return 0;
	}
	public bool checkSelected(int skillId)
	{
		return selectedSkill.Contains(skillId);
	}
}
