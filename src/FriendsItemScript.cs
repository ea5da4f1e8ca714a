using UnityEngine;

/// <summary>
/// A friend card of the battle preparation: a friend who may be asked again (canInvite: not
/// asked in the last day) chosen becomes CurrentStageData.selectedFriend, whose team then fights
/// beside the party.
/// </summary>
public class FriendsItemScript : PrepareItemScript
{
    public FriendsListForm formData;

    protected override void Start()
    {
        base.Start();
        GetComponentInChildren<TextMesh>().text = formData.fri_name;
    }

    protected override bool chosen
    {
        get { return GameLoader.instance.currentStage.selectedFriend == formData; }
    }

    protected override bool Choose()
    {
        if (chosen)
            GameLoader.instance.currentStage.selectedFriend = null;
        else if (formData.canInvite)
            GameLoader.instance.currentStage.selectedFriend = formData;
        else
            return false;
        return true;
    }
}
