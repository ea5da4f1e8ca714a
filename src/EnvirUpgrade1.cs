/// <summary>
/// One row of GameData.envir_upgrade_1: the price of an environment upgrade at each level 1..10,
/// paid in CostType ("coin_b" or "coin_t"); 0 where another row sets the price.
/// </summary>
public class EnvirUpgrade1
{
	public string CostType;
	public int[] cost;

	public int GetCost(int level)
	{
		return cost[level - 1];
	}
}
