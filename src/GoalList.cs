/*
 * Plain serializable containers for goal entries and their wrapping list, with no logic of their
 * own.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class GoalData
{
    public string goalCode;
	public string goalContentTc;
	public string goalContentEn;
	public int    newBonusValue;
	public int    status;
}

[System.Serializable]
public class GoalList
{
	public List<GoalData> goalList;
}
