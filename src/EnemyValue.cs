/// <summary>
/// One row of GameData.enemy_list; enemyNo starts with "A" for a normal enemy, "B" for a boss.
/// </summary>
public class EnemyValue
{
	public string enemyNo;
	public int enemyTypeNo;
}
