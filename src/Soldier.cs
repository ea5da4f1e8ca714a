/*
 * Represents one owned soldier, serialized with protobuf as a type, an encrypted level string and
 * a serial number. Level is stored AES-encrypted with PlayerData.AESKey and decrypted on every
 * read, falling back to 1 when the string is empty or decryption or parsing throws. Most stats are
 * looked up from Generator.GenerateSoldierValue by type on each access, with HP and ATK scaled by
 * level.
 */
using System;
using UnityEngine;
using System.Net.NetworkInformation;

[Serializable]
[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
[SerializePrivateVariables]
public class Soldier
{
    [ProtoBuf.ProtoMember(1)]
    private int type;
    [ProtoBuf.ProtoMember(2)]
    private string level;
    [ProtoBuf.ProtoMember(3)]
    private int serialNumber;
    /// <summary>
    /// Leaves level null, so Level reads as 1 until it is set.
    /// </summary>
    public Soldier() {}
	public Soldier(int type)
	{
	    this.type = type;
		// Takes its serial number from PlayerData.GlobleSN.
		serialNumber = PlayerData.GlobleSN;
	    Level = 1;
	}

    /// <summary>
    /// Unlike the one-argument constructor, this one assigns no serial number, so SN stays 0.
    /// </summary>
    public Soldier(int type, int level)
    {
        this.type = type;
        Level = level;
    }

    public int SoldierType
    {
        get { return type; }
    }

    public int Level
    {
        get
        {
            if (string.IsNullOrEmpty(level))
            {
                return 1;
            }
            else
            {
                int result;
                try
                {
                    result = int.Parse(AES256Coder.AES256Decrypt(PlayerData.AESKey, level));
                }
                catch (Exception)
                {
                    Debug.Log("小兵等級解密失敗");
                    result = 1;
                }
                return result;
            }
        }
        // Each write re-encrypts the value with the key PlayerData.AESKey holds at that moment.
        set { level = AES256Coder.AES256Encrypt(PlayerData.AESKey, value.ToString()); }
    }

    public int SN { get { return serialNumber; } }

    public String RoleType { get { return Generator.GenerateSoldierValue(type).roleType; } }

    public int AttRange { get { return Generator.GenerateSoldierValue(type).attRange; } }

    public int hurtRange { get { return Generator.GenerateSoldierValue(type).hurtRange; } }

    public int attType { get { return Generator.GenerateSoldierValue(type).attType; } }

    public int Cost { get { return Generator.GenerateSoldierValue(type).cost; } }

    public int SummonCD { get { return Generator.GenerateSoldierValue(type).callCD; } }

    /// <summary>
    /// Each level above 1 adds half the base value: base HP 100 at level 3 gives (1 + 2 * 0.5) *
    /// 100 = 200.
    /// </summary>
    public int HP { get { return Mathf.RoundToInt((float)((1 + (Level - 1) * 0.5) * Generator.GenerateSoldierValue(type).HP)); } }

    public int ATK { get { return Mathf.RoundToInt((float)((1 + (Level - 1) * 0.5) * Generator.GenerateSoldierValue(type).ATT)); } }

    public int Speed { get { return Generator.GenerateSoldierValue(type).Speed; } }

    public float CD { get { return (float)Generator.GenerateSoldierValue(type).CD; }}

    public int SellCoin { get { return Generator.GenerateSoldierValue(type).sellCoinB; } }

    public int LevelUpCost { get { return Generator.GenerateSoldierValue(type).upgradeCost(Level); } }
}
