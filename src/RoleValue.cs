/// <summary>
/// One row of GameData.role_list: a soldier type's base stats and its lotto tier and weight.
/// </summary>
public class RoleValue
{
	public int typeId;
	public string roleType;
	public int lottoLV;
	public int lottoSample;
	public int HP;
	public int ATT;
	public int Speed;
	public double CD;
	public int attRange;
	public int hurtRange;
	public int attType;
	public int cost;
	public int callCD;
	public int sellCoinB;
	public int upCost;

	/// <summary>
	/// Coins to raise a soldier from this level to the next.
	/// </summary>
	public int upgradeCost(int level)
	{
		return upCost * level;
	}
}
