using System.Collections.Generic;

/// <summary>
/// Answers every balance question from the GameData downloaded at login.
/// </summary>
public static class Generator
{
	private static GameData gameData;

	public static void SetGameData(GameData data)
	{
		gameData = data;
	}

	public static bool fbFansSwitch
	{
		get { return gameData.fbFansSwitch; }
	}

	public static StartUp GetStartUp()
	{
		return gameData.startup;
	}

	public static Store GetStoreParameters()
	{
		return gameData.store;
	}

	public static StageData LoadStageData(int stage)
	{
		return gameData.GetStageData(stage);
	}

	public static RoleValue GenerateSoldierValue(int type)
	{
		return gameData.GetRoleValue(type);
	}

	public static EnemyValue GenerateEnemyValue(bool boss, int type)
	{
		return gameData.GetEnemyValue(boss, type);
	}

	public static List<RoleValue> GetLottoRoles(int lv)
	{
		return gameData.GetLottoRoles(lv);
	}

	public static UpgradeCost GenerateEnvirUpgradeCost(int level)
	{
		return gameData.GetUpgradeCost(level);
	}

	/// <summary>
	/// tag is an envirName of envir_upgrade_2: "eng_gen_spd", "battle_eng_req", "eng_max", "tower_hp", "tower_att".
	/// </summary>
	public static int GenerateEnvirValue(string tag, int level)
	{
		return gameData.GetEnvirValue(tag).GetValue(level);
	}

	public static int GenerateEnvirEngGenSpd(int level)
	{
		return GenerateEnvirValue("eng_gen_spd", level);
	}

	public static int GenerateEnvirBattleEngReq(int level)
	{
		return GenerateEnvirValue("battle_eng_req", level);
	}

	// Every hero kind levels by the same bear_upgrade rows, so type is not looked at.
	public static int GenerateHeroATK(int type, int level)
	{
		return gameData.GetHeroData(level).ATK;
	}

	public static int GenerateHeroHP(int type, int level)
	{
		return gameData.GetHeroData(level).HP;
	}

	public static int GenerateHeroSpeed(int type, int level)
	{
		return gameData.GetHeroData(level).Speed;
	}

	public static int GenerateHeroRecovery(int type, int level)
	{
		return gameData.GetHeroData(level).Recovery;
	}

	public static float GenerateHeroAttackCD(int type, int level)
	{
		return (float)gameData.GetHeroData(level).CDTime;
	}
}
