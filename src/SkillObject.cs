using UnityEngine;

[System.Serializable]
/// <summary>
/// 技能的儲存用物件
/// </summary>
public class SkillObject {

	/// <summary>
	/// Plain serializable pair of skill and its coin cost.
	/// </summary>
	public int skillIndex;//技能類型
	public int cost;//花費

}
