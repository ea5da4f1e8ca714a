/// <summary>
/// One row of GameData.bear_upgrade: the hero's stats at a level.
/// </summary>
public class HeroValue
{
	public int level;
	public int ATK;
	public int HP;
	public int Speed;
	public int Recovery;
	public double CDTime;
}
