/// <summary>
/// One row of GameData.level_list: a stage's map length in pages and its enemy tower's HP.
/// </summary>
public class StageData
{
	public int LV;
	public int sceneLength;
	public int towerHP;
}
