/*
 * Protobuf-serialized record of one treasure, keyed by a serial number, with type, id, open and
 * read flags and a creation time.
 */
using UnityEngine;
using System;

[Serializable]
[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public class Treasure
{
    [ProtoBuf.ProtoMember(1)]
    public int sn;

    [ProtoBuf.ProtoMember(2)]
    public int type;

    [ProtoBuf.ProtoMember(3)]
    public int id;

    [ProtoBuf.ProtoMember(4)]
    public bool isOpen;

    [ProtoBuf.ProtoMember(5)]
    public bool isRead;

    [ProtoBuf.ProtoMember(6)]
    public DateTime createTime;

    public Treasure()
    {
    }

    /// <summary>
    /// Takes its serial number from PlayerData.ItemSN and stamps local time; new treasures start
    /// unopened and unread.
    /// </summary>
    public Treasure(int type, int id)
    {
        sn = PlayerData.ItemSN;
        this.type = type;
        this.id = id;
        isOpen = false;
        isRead = false;
        createTime = DateTime.Now;
    }
}
