/// <summary>
/// One row of GameData.level_list: a stage's map length in pages, its enemy tower's HP, and the
/// enemies it sends in turn, as EnemyCall codes ("A1_2": normal enemy 1 after 2 seconds).
/// </summary>
public class StageData
{
	public int LV;
	public int sceneLength;
	public int towerHP;
	public string[] enemyCall;
}
