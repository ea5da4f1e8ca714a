/*
 * Runs one release-and-settle check on eight scrolling lists. Each case builds a scroll target and
 * a list object, sets the list's prefabs, step (delta), three items to a page and a slide speed,
 * and gives I_Data five friends and five gifts. After a start frame and any fill, the target is
 * put 0.3 of a step short of its last stop, which lies two steps from where it stood. A press on a
 * row is then released, and 60 frames must bring the target to within 0.001 of that stop.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scrolling lists after a drag: the test leaves the scroll target where a drag would and releases a press on a row there.</summary>
public class ScrollTests : IDisposable
{
    /// <summary>
    /// The Scene field must come before SignIn, which reads the environment the Scene sets up.
    /// </summary>
    readonly Scene scene = new Scene();
    readonly GameLoader loader = Scene.SignIn();

    public ScrollTests()
    {
        loader.NewGame("SAVE_KEY", "");
        // A current stage is set before any list starts.
        loader.currentStage = new CurrentStageData(1);
    }

    public void Dispose() { scene.Dispose(); }

    static GameObject Prefab(string path) { return Resources.Load<GameObject>(path); }

    /// <summary>
    /// Five rows, three to a page, scrolled both ways (the strip and the map only across); the scroll
    /// target sits at depth 5 (the map's start puts it at 120), apart from the list's own object.
    /// Left 0.3 of a step inside the far end and released, the list lands on its last stop and the
    /// target keeps its own height and depth.
    /// </summary>
    [Theory]
    [InlineData("treasures")]
    [InlineData("cards")]
    [InlineData("prepare")]
    [InlineData("friends")]
    [InlineData("gifts")]
    [InlineData("team")]
    [InlineData("strip")]
    [InlineData("map")]
    public void ReleasedNearTheFarEndAListLandsOnItsLastStop(string list)
    {
        var target = new GameObject("target");
        target.transform.position = new Vector3(0, 0, 5);
        var holder = new GameObject("list");
        holder.transform.SetParent(target.transform);
        // The list object sits one unit above the target, as a child, so the two positions differ.
        holder.transform.localPosition = new Vector3(0, 1, 0);
        Vector3 delta = new Vector3(2, -1.5f, 0);
        // The row is picked only after filling, because rows exist only then. Lists that fill
        // themselves keep the empty fill action.
        Func<GameObject> row = null;
        Action filled = () => { };
        I_Data.instance = new GameObject("Data").AddComponent<I_Data>();
        // Disabled, the shared I_Data runs none of its own updates, and the lists read only the
        // five friends and five gifts set below.
        I_Data.instance.enabled = false;
        I_Data.instance.friendsList = Enumerable.Range(0, 5).Select(i => new FriendsListForm { fri_name = "f" + i, fri_photo_url = "" }).ToList();
        I_Data.instance.giftList = Enumerable.Range(0, 5).Select(i => new GiftListForm { giftId = i, fri_name = "f" + i, from_photo_url = "" }).ToList();
        switch (list)
        {
            case "treasures":
                var treasures = holder.AddComponent<B_TreasureListScroll>();
                treasures.scrollTarget = target;
                treasures.itemObjects = new[] { Prefab("F_Treasure/f__treasues") };
                treasures.delta = delta;
                treasures.objectsInPage = 3;
                treasures.slideSpeed = 1;
                treasures.horizontal = treasures.vertical = true;
                // The treasure list is filled by CreateItem after its first frame, with five type
                // 1 treasures.
                filled = () => treasures.CreateItem(Enumerable.Range(1, 5).Select(i => new Treasure(1, i)).ToList());
                row = () => treasures.currentObjects[0];
                break;
            case "cards":
                var cards = holder.AddComponent<ScrollItemScript>();
                cards.scrollTarget = target;
                cards.itemObjects = new[] { Prefab("E_PrepareBattle/skillItem"), Prefab("E_PrepareBattle/runeItem") };
                cards.skillList = Enumerable.Range(1, 5).Select(i => new SkillObject { skillIndex = i, cost = 50 }).ToList();
                cards.delta = delta;
                cards.objectsInPage = 3;
                cards.slideSpeed = 1;
                cards.horizontal = cards.vertical = true;
                row = () => cards.currentObjects[0];
                break;
            case "prepare":
                var prepare = holder.AddComponent<SkillScrollList>();
                prepare.scrollTarget = target;
                prepare.itemObject = Prefab("E_PrepareBattle/skillItem");
                prepare.list = Enumerable.Range(1, 5).Select(i => new SkillObject { skillIndex = i, cost = 50 }).ToList();
                prepare.delta = delta;
                prepare.objectsInPage = 3;
                prepare.slideSpeed = 1;
                prepare.horizontal = prepare.vertical = true;
                row = () => prepare.currentObjects[0];
                break;
            case "friends":
                // These lists keep their object apart from the target instead of inside it.
                holder.transform.SetParent(null);
                var friends = holder.AddComponent<I_Sent_ScrollItemScript>();
                friends.scrollTarget = target;
                friends.itemObjects = new[] { Prefab("I_Message/friendItem") };
                friends.delta = delta;
                friends.objectsInPage = 3;
                friends.slideSpeed = 1;
                friends.horizontal = friends.vertical = true;
                row = () => friends.currentObjects[0];
                break;
            case "gifts":
                holder.transform.SetParent(null);
                var gifts = holder.AddComponent<I_Get_ScrollItemScript>();
                gifts.scrollTarget = target;
                gifts.itemObjects = new[] { Prefab("I_Message/giftItem") };
                gifts.delta = delta;
                gifts.objectsInPage = 3;
                gifts.slideSpeed = 1;
                gifts.horizontal = gifts.vertical = true;
                // The gift list builds its rows from I_Data.giftList when GenerateObjects is
                // called.
                filled = gifts.GenerateObjects;
                row = () => gifts.currentObjects[0];
                break;
            case "team":
                holder.transform.SetParent(null);
                loader.saveData.GetSolderList().Clear();
                // The soldier list is replaced with five soldiers of types 1 to 5, so the team
                // shows five rows.
                for (int i = 1; i <= 5; i++) loader.saveData.GetSolderList().Add(new Soldier(i));
                var team = holder.AddComponent<K_ScrollItemScript>();
                team.scrollTarget = target;
                team.itemObjects = new[] { Prefab("K_Team/k_item") };
                // The team's step is wider. Assigning it to delta as well keeps the last-stop
                // arithmetic below in step with the list.
                team.delta = delta = new Vector3(3.5f, -1.5f, 0);
                team.objectsInPage = 3;
                team.slideSpeed = 1;
                team.horizontal = team.vertical = true;
                row = () => team.currentObjects[0];
                break;
            case "strip":
                holder.transform.SetParent(null);
                // The strip scrolls its own object, so the holder becomes the target. Its step of
                // 2 across matches the strip's item spacing.
                target = holder;
                for (int i = 1; i <= 7; i++) loader.saveData.AddTreasure(new Treasure(1, i));
                holder.AddComponent<F_Treasues_List>().f__treasues = Prefab("F_Treasure/f__treasues");
                delta = new Vector3(2, 0, 0);
                row = () => holder.transform.GetChild(0).gameObject;
                break;
            case "map":
                holder.transform.SetParent(null);
                // The map nests the other way: the target sits inside the list object and carries
                // a stage-tagged node that the release lands on.
                target.transform.SetParent(holder.transform);
                var node = Scene.Tappable("node", 0, 0);
                node.tag = "stage";
                node.transform.SetParent(target.transform);
                var map = holder.AddComponent<MapScrollScript>();
                map.scrollTarget = target;
                map.delta = delta = new Vector3(12.8f, 0, 0);
                // Three stops of one page each still put the last stop two steps from the start.
                map.totalCount = 3;
                map.objectsInPage = 1;
                map.slideSpeed = 1;
                map.horizontal = true;
                row = () => node;
                break;
        }
        // One frame starts the components, the fill runs, and a second frame lays out the rows.
        Engine.Run(1);
        filled();
        Engine.Run(1);
        // If the target stood at (0,0,5) with delta (2,-1.5,0), last is (-4,3,5) and the target is
        // left at (-3.4,2.55,5).
        Vector3 last = target.transform.position - delta * 2;
        target.transform.position = last + delta * 0.3f;
        Engine.Tap(row());
        // Sixty frames at slide speed 1 give the list time to settle.
        Engine.Run(60);
        Assert.True(Vector3.Distance(last, target.transform.position) < 0.001f, list + " lands at " + target.transform.position + ", not " + last);
    }
}
