/*
 * Protobuf-serialized record holding one key string and two serial counters under member numbers 1
 * to 3.
 */
using UnityEngine;
using System;
using IFacebook;

[System.Serializable]
[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public class SerializeGlobalValues
{
    [ProtoBuf.ProtoMember(1)]
    public string privateAESKey;

    [ProtoBuf.ProtoMember(2)]
    public int globleSerialNumber;

    [ProtoBuf.ProtoMember(3)]
    public int itemSerialNumber;
}
