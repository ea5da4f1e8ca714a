using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The friends panel of the battle preparation: one card for each friend with a team
/// (FriendsListForm.F_Party needs one).
/// </summary>
public class FriendsScrollList : ScrollList
{
    List<FriendsListForm> list;

    public override void InitParameters()
    {
        list = GameLoader.instance.friendsList.FindAll(delegate (FriendsListForm obj) { return obj.haveTeam; });
    }

    public override void SetupForObject(int index, GameObject obj)
    {
        obj.GetComponent<FriendsItemScript>().formData = list[index];
    }

    public override int GetCount()
    {
        return list.Count;
    }
}
