/// <summary>
/// One row of GameData.enemy_list; enemyNo starts with "A" for a normal enemy, "B" for a boss.
/// Its stats, the coins it drops, and the percent chance of a T-coin, reel or rune drop beside them.
/// </summary>
public class EnemyValue
{
	public string enemyNo;
	public int enemyTypeNo;
	public int HP;
	public int ATT;
	public int Speed;
	public double CD;
	public int attRange;
	public int coinB;
	public int coinT;
	public int dropRate;
}
