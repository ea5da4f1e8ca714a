using System;
using System.IO;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// Keeps the save in persistentDataPath/<id>.sav with a copy in <id>_bak.sav, as GameLoader keeps
/// its news file; id is the signed-in player's (GameLoader.instance.fbForm.id).
/// </summary>
public static class DataLoader
{
	private static string FilePath(string suffix)
	{
		return Application.persistentDataPath + "/" + GameLoader.instance.fbForm.id + suffix;
	}

	public static PlayerData NewGame(string aesKey, string inviteCode)
	{
		PlayerData.AESKey = aesKey;
		PlayerData data = new PlayerData(Generator.GetStartUp());
		SaveData(data);
		return data;
	}

	/// <summary>
	/// Reads the save, or its backup when the save is damaged; with no save it starts a new game.
	/// </summary>
	public static PlayerData LoadSaveData(string aesKey, string inviteCode)
	{
		if (!File.Exists(FilePath(".sav")))
		{
			return NewGame(aesKey, inviteCode);
		}
		PlayerData.AESKey = aesKey;
		try
		{
			return Read(FilePath(".sav"));
		}
		catch (Exception e)
		{
			Debug.Log("Load bak File: " + e.Message);
			return Read(FilePath("_bak.sav"));
		}
	}

	private static PlayerData Read(string path)
	{
		using (Stream s = File.OpenRead(path))
		{
			return Serializer.Deserialize<PlayerData>(s);
		}
	}

	public static void SaveData(PlayerData data)
	{
		using (Stream s = File.Create(FilePath(".sav")))
		{
			Serializer.Serialize(s, data);
		}
		File.Copy(FilePath(".sav"), FilePath("_bak.sav"), true);
	}
}
