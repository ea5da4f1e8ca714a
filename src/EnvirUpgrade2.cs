/// <summary>
/// One row of GameData.envir_upgrade_2: what an environment upgrade gives at each level 1..10.
/// </summary>
public class EnvirUpgrade2
{
	public string envirName;
	public int[] value;

	/// <summary>
	/// Past the top level there is no next value, so it reads 0.
	/// </summary>
	public int GetValue(int level)
	{
		return level > value.Length ? 0 : value[level - 1];
	}
}
