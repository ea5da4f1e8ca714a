/*
 * Stores a hero's type and level for protobuf and Unity serialization, keeping the level only as a
 * string encrypted through AES256Coder with PlayerData.AESKey. Each stat getter decrypts the level
 * again and passes type and level to Generator.
 */
using UnityEngine;
using System;
using ProtoBuf;

[Serializable()]
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
[SerializePrivateVariables]
public class HeroData
{
    [ProtoMember(1)]
    private HeroType heroType;
    [ProtoMember(2)]
    private string heroLevel;

    public HeroData()
    {
    }

    public HeroData(int type)
    {
        heroType = (HeroType)type;
        // Assigned through the property so that the stored field holds the encrypted string.
        HeroLevel = 1;
    }

    public int GetHeroType
    {
        get { return heroType.GetHashCode(); }
    }

    public int HeroLevel
    {
        get {
            // An unset or undecryptable level reads as 1, so a corrupted save falls back to 1
            // instead of throwing.
            if (string.IsNullOrEmpty(heroLevel)) return 1;
            int result;
            try {
                result = int.Parse(AES256Coder.AES256Decrypt(PlayerData.AESKey, heroLevel));
            }
            catch (Exception) {
                Debug.Log("英雄等級解密失敗");
                result = 1;
            }
            return result;
        }
        set { heroLevel = AES256Coder.AES256Encrypt(PlayerData.AESKey, value.ToString()); }
    }

    public int ATK
    {
        get { return Generator.GenerateHeroATK(GetHeroType, HeroLevel); }
    }

    public int HP
    {
        get { return Generator.GenerateHeroHP(GetHeroType, HeroLevel); }
    }

    public int Speed
    {
        get { return Generator.GenerateHeroSpeed(GetHeroType, HeroLevel); }
    }

    public int Recovery
    {
        get { return Generator.GenerateHeroRecovery(GetHeroType, HeroLevel); }
    }
    public float CDTime
    {
        get { return Generator.GenerateHeroAttackCD(GetHeroType, HeroLevel); }
    }
}
