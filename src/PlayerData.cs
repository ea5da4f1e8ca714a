using System;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// The save game. Tags 1-15 fix the saved layout; keep them stable.
/// </summary>
[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class PlayerData
{
	/// <summary>
	/// The member's save key from login; soldier and hero levels are encrypted with it.
	/// </summary>
	public static string AESKey;
	private static SerializeGlobalValues globle;

	[ProtoMember(1)]
	public int Coin;
	[ProtoMember(2)]
	public int TCoin;
	[ProtoMember(3)]
	public int Onigiri;
	[ProtoMember(4)]
	public int StageProgress;
	[ProtoMember(5)]
	public int EnergyGenSpeedLevel;
	[ProtoMember(6)]
	public int EnergyMaxLevel;
	[ProtoMember(7)]
	public int ArcherTowerLevel;
	[ProtoMember(8)]
	public int TowerHPLevel;
	[ProtoMember(9)]
	private List<Soldier> soldiers = new List<Soldier>();
	/// <summary>
	/// The five party slots as soldier serial numbers; 0 is an empty slot.
	/// </summary>
	[ProtoMember(10, OverwriteList = true)]
	private int[] party = new int[5];
	/// <summary>
	/// Count of each Item, indexed by its int value.
	/// </summary>
	[ProtoMember(11, OverwriteList = true)]
	private int[] items = new int[8];
	[ProtoMember(12)]
	private List<Treasure> treasures = new List<Treasure>();
	[ProtoMember(13)]
	private List<string> fanPages = new List<string>();
	[ProtoMember(14)]
	public HeroData Hero;

	/// <summary>
	/// Each save starts its serial numbers afresh; a loaded save reads them back from tag 15.
	/// </summary>
	public PlayerData()
	{
		globle = new SerializeGlobalValues();
	}

	public PlayerData(StartUp start) : this()
	{
		Coin = start.coin_b;
		TCoin = start.coin_t;
		Onigiri = start.coin_o;
		StageProgress = EnergyGenSpeedLevel = EnergyMaxLevel = ArcherTowerLevel = TowerHPLevel = 1;
		Hero = new HeroData((int)HeroType.hero01);
	}

	[ProtoMember(15)]
	private SerializeGlobalValues Globle
	{
		get { return globle; }
		set { globle = value; }
	}

	public static int GlobleSN
	{
		get { return ++globle.globleSerialNumber; }
	}

	public static int ItemSN
	{
		get { return ++globle.itemSerialNumber; }
	}

	public int EnergyMax
	{
		get { return Generator.GenerateEnvirValue("eng_max", EnergyMaxLevel); }
	}

	public int TowerHP
	{
		get { return Generator.GenerateEnvirValue("tower_hp", TowerHPLevel); }
	}

	public List<Soldier> GetSolderList()
	{
		return soldiers;
	}

	public void SetSoldierList(List<Soldier> list)
	{
		soldiers = list;
	}

	public Soldier[] GetParty()
	{
		Soldier[] p = new Soldier[5];
		for (int i = 0; i < 5; i++)
		{
			p[i] = soldiers.Find(s => s.SN == party[i]);
		}
		return p;
	}

	public void SaveParty(Soldier[] p)
	{
		for (int i = 0; i < 5; i++)
		{
			party[i] = p[i] == null ? 0 : p[i].SN;
		}
	}

	public int GetItem(int id)
	{
		return items[id];
	}

	public void AddItem(int id)
	{
		items[id]++;
	}

	public void UseItem(int id)
	{
		items[id]--;
	}

	public List<Treasure> GetTreasureList()
	{
		return treasures;
	}

	public void AddTreasure(Treasure t)
	{
		treasures.Add(t);
	}

	public void RemoveTreasure(Treasure t)
	{
		treasures.RemoveAll(x => x.sn == t.sn);
	}

	/// <summary>
	/// Keeps the opened/read state of the treasure with t's serial number, and saves.
	/// </summary>
	public void UpdateTreasureState(Treasure t)
	{
		treasures[treasures.FindIndex(x => x.sn == t.sn)] = t;
		DataLoader.SaveData(this);
	}

	public bool CheckFanPageFinished(string id)
	{
		return fanPages.Contains(id);
	}

	public void SetFanPageId(string id)
	{
		fanPages.Add(id);
	}
}
