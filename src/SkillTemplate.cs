using UnityEngine;

/// <summary>
/// id 和 cost，為了給人看
/// </summary>
public class SkillTemplate {
	public int id;
	public int cost;
	public SkillTemplate(int id, int cost)
	{
		this.id = id;
		this.cost = cost;
	}
}
