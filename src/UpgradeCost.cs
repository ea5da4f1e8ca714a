using UnityEngine;
/// <summary>
/// 技能升等會需要的花費
/// </summary>
public class UpgradeCost {
	/// <summary>
	/// Pairs a cost kind with its amount.
	/// </summary>
	public int CostType;
	public int CostValue;
}
