/*
 * Builds the map, the stage chooser and the battle preparation out of plain objects carrying the
 * components the scenes hold. The tests check node states and friend marks, the opening page and
 * camera place, stepping between stages, the choice of skills, rune and friend with their costs,
 * the back steps, and what the battle takes at its end. SignedIn gives each test a new save at a
 * chosen progress and friend list, and the map, the chooser or the panels are then made on top of
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The stage map and the battle preparation, their scenes made as the scene files would hold them.</summary>
public class MapTests : IDisposable
{
    readonly Scene scene = new Scene();

    public void Dispose() { scene.Dispose(); }

    /// <summary>A signed-in player with a new save at the given progress, these friends, and the scene's sound player.</summary>
    static GameLoader SignedIn(int progress, params FriendsListForm[] friends)
    {
        GameLoader loader = Scene.SignIn();
        loader.NewGame("SAVE_KEY", "");
        loader.saveData.StageProgress = progress;
        loader.friendsList = new List<FriendsListForm>(friends);
        var sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<Background_Sound_Control>();
        return loader;
    }

    static FriendsListForm Friend(int relationId, int maxLv, string team = "z001_lv02")
    {
        // Each friend is named f plus the relation id, so Friend(3, 5) is f3, and has a team by
        // default; an empty team keeps the friend out of the preparation's list.
        return new FriendsListForm { relationId = relationId, fri_name = "f" + relationId, fri_maxLv = maxLv, fri_teamSet = team, image = new Texture2D() };
    }

    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        // Passing false keeps the child's local values, so positions set afterwards are relative
        // to the parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static MeshRenderer Plane(string name, GameObject node) { return Child(name, node).AddComponent<MeshRenderer>(); }

    /// <summary>
    /// The map: the camera (its script starts first), then stage nodes 1..60 on the scrolled map, 0.64
    /// apart, twenty to a 12.8 page, each with the player's, one friend's and many friends' marks.
    /// </summary>
    static void MapScene()
    {
        var camera = new GameObject("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMoveX>().right = 40;
        var root = new GameObject("Map");
        // The map root stays inactive while the 60 nodes are built, so its components wake only on
        // SetActive(true), with every node in place.
        root.SetActive(false);
        GameObject map = Child("Stages", root);
        for (int i = 1; i <= 60; i++)
        {
            GameObject node = Child("node", map);
            node.tag = "stage";
            // Node i sits at i × 0.64, so twenty nodes fill one 12.8 page; node 25, at 16, lies on
            // the second page.
            node.transform.localPosition = new Vector3(i * 0.64f, 0, 0);
            node.AddComponent<SpriteRenderer>();
            node.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            MeshRenderer me = Plane("Me", node), one = Plane("One", node), multi = Plane("Multi", node);
            me.gameObject.AddComponent<MyProgressScript>().plane = me;
            one.gameObject.AddComponent<OneFriendsProgressScript>().plane = one;
            multi.gameObject.AddComponent<MultiFriendsProgressScript>().plane = multi;
            var stage = node.AddComponent<StageScript>();
            stage.stageIndex = i;
            stage.noPass = Resources.Load<Sprite>("noPass");
            stage.passed = Resources.Load<Sprite>("passed");
            stage.current = Resources.Load<Sprite>("current");
        }
        var scroll = root.AddComponent<MapScrollScript>();
        scroll.scrollTarget = map;
        scroll.horizontal = true;
        scroll.delta = new Vector3(12.8f, 0, 0);
        scroll.totalCount = 3;
        scroll.objectsInPage = 1;
        scroll.slideSpeed = 1;
        root.SetActive(true);
        Engine.Run(1);
    }

    /// <summary>
    /// Finds a node by stage plus three digits, so 5 gives stage005. The nodes are made as node, so
    /// this relies on the map's own code renaming them once it runs.
    /// </summary>
    static GameObject Node(int stage) { return GameObject.Find("stage" + stage.ToString("000")); }
    /// <summary>
    /// Includes inactive children, so hidden marks are found too.
    /// </summary>
    static T Mark<T>(int stage) { return Node(stage).GetComponentsInChildren<T>(true)[0]; }

    /// <summary>A tap, and the frames after it in which a panel it shows starts and makes its cards.</summary>
    static void Tap(GameObject target)
    {
        Engine.Tap(target);
        Engine.Run(4);
    }

    static void Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        Assert.True(target != null, name + " is not shown");
        Tap(target);
    }

    static void Button(string name, float x, Action action)
    {
        // A UI button at y −3 whose click runs the given chooser method.
        Scene.Tappable(name, x, -3).AddComponent<UnityEngine.UI.Button>().onClick.AddListener(action);
    }

    static string Alert() { return GameObject.Find("messageAlert(Clone)/Text").GetComponent<TextMesh>().text; }

    [Fact]
    public void NodesShowTheProgressAndTheFriendsThereAndOnlyAnOpenOneLeadsToThePreparation()
    {
        // Friends a and b have reached 3, c has reached 5, and d has reached 70, beyond the last
        // node; the player's progress is 5.
        FriendsListForm a = Friend(1, 3), b = Friend(2, 3), c = Friend(3, 5), d = Friend(4, 70);
        GameLoader loader = SignedIn(5, a, b, c, d);
        loader.fbForm.isFB = true;
        loader.fbForm.image = new Texture2D();
        MapScene();
        // Stage 4 is passed, 5 is the current one and 6 is not yet open.
        Assert.Equal(new[] { "passed", "current", "noPass" }, new[] { 4, 5, 6 }.Select(i => Node(i).GetComponent<SpriteRenderer>().sprite.name));
        Assert.Contains(Mark<MultiFriendsProgressScript>(3).formData, new[] { a, b });
        // Two friends on one node show the many-friends mark and hide the single one.
        Assert.Equal(new[] { false, true }, new[] { Mark<OneFriendsProgressScript>(3).gameObject.activeSelf, Mark<MultiFriendsProgressScript>(3).gameObject.activeSelf });
        Assert.Same(c, Mark<OneFriendsProgressScript>(5).formData);
        Assert.Same(c.image, Mark<OneFriendsProgressScript>(5).plane.material.mainTexture);
        // A friend beyond the last stage shows on node 60.
        Assert.Same(d, Mark<OneFriendsProgressScript>(60).formData);
        Assert.False(Mark<OneFriendsProgressScript>(4).gameObject.activeSelf);
        Assert.Equal(new[] { false, true }, new[] { 4, 5 }.Select(i => Mark<MyProgressScript>(i).gameObject.activeSelf));
        Assert.Same(loader.fbForm.image, Mark<MyProgressScript>(5).plane.material.mainTexture);

        // A tap on an unopened node chooses nothing and loads nothing; a passed node leads to the
        // preparation with that stage's data.
        Tap(Node(6));
        Assert.Null(loader.currentStage);
        Assert.Equal("", Application.loadedLevelName);
        Tap(Node(4));
        Assert.Equal("PrepareBattle", Application.loadedLevelName);
        Assert.Equal(4, loader.currentStage.currentStage);
        Assert.Equal(4, loader.currentStage.stageData.LV);
    }

    /// <summary>
    /// Progress 1 sits on page 1 and 25 on page 2 (stages 21 to 40, map at −12.8); 61, past the
    /// last stage, keeps the last page at −25.6. For 25 the camera stands at that node's offset, 25
    /// × 0.64 = 16. The other two expected values lie 8.89 from 0 and from CameraMoveX.right = 40.
    /// </summary>
    [Theory]
    [InlineData(1, 0f, 8.89f)]
    [InlineData(25, -12.8f, 16f)]
    [InlineData(61, -25.6f, 31.11f)]
    public void TheMapOpensOnThePageOfTheCurrentStageAndTheCameraOnItsNodeWithinItsBounds(int progress, float mapX, float cameraX)
    {
        SignedIn(progress);
        MapScene();
        Assert.Equal(mapX, GameObject.Find("Stages").transform.position.x, 2);
        Assert.Equal(cameraX, Camera.main.transform.position.x, 2);
    }

    /// <summary>The map's stage chooser: its label and its buttons.</summary>
    static MapSelect MapSelectScene()
    {
        new GameObject("stageText").AddComponent<UnityEngine.UI.Text>();
        var select = new GameObject("MapSelect").AddComponent<MapSelect>();
        Button("Previous", -2, select.BackStage);
        Button("Next", 2, select.NextStage);
        Button("Go", 0, select.SetStageAndChangeScene);
        Button("Back", 4, select.Back);
        return select;
    }

    [Fact]
    public void TheBackButtonsLeadToTheMainSceneAndMapSelectStepsBetweenTheFirstStageAndTheProgress()
    {
        GameLoader loader = SignedIn(3);
        Scene.Tappable("MapBack", 0, 3).AddComponent<MapBackScript>();
        Tap("MapBack");
        Assert.Equal("B_Main", Application.loadedLevelName);
        // The level name is set back to Map so the next Back has a change to show.
        Application.loadedLevelName = "Map";
        MapSelectScene();
        Tap("Back");
        Assert.Equal("B_Main", Application.loadedLevelName);

        MapSelect select = MapSelectScene();
        // With progress 3, three Next taps from stage 1 stop at 3, and three Previous taps stop at
        // 1.
        Tap("Next"); Tap("Next"); Tap("Next");
        Assert.Equal("第 3 關", GameObject.Find("stageText").GetComponent<UnityEngine.UI.Text>().text);
        Tap("Previous"); Tap("Previous"); Tap("Previous");
        Assert.Equal(1, select.stage);
        // One Next gives stage 2, which Go passes on to the preparation.
        Tap("Next");
        Tap("Go");
        Assert.Equal("PrepareBattle", Application.loadedLevelName);
        Assert.Equal(2, loader.currentStage.currentStage);
    }

    [Fact]
    public void AfterTheLastStageIsWonMapSelectStopsAtTheLastStageOfTheBalanceFile()
    {
        // Progress 61 is past the last stage, so from 59 two Next taps stop at 60.
        GameLoader loader = SignedIn(61);
        MapSelect select = MapSelectScene();
        select.stage = 59;
        Tap("Next"); Tap("Next");
        Assert.Equal(60, select.stage);
        Tap("Go");
        Assert.Equal(60, loader.currentStage.currentStage);
    }

    static T Panel<T>(string name, bool shown, string card) where T : ScrollList
    {
        var panel = new GameObject(name);
        // A panel made hidden does not start, and so makes no cards, until a Next or Back tap
        // shows it.
        panel.SetActive(shown);
        var list = panel.AddComponent<T>();
        list.scrollTarget = panel;
        list.itemObject = Resources.Load<GameObject>("E_PrepareBattle/" + card);
        list.delta = new Vector3(2, 0, 0);
        list.objectsInPage = 7;
        list.horizontal = true;
        return list;
    }

    static GameObject[] Cards(string panel) { return GameObject.Find(panel).GetComponent<ScrollList>().currentObjects.ToArray(); }

    /// <summary>
    /// PrepareBattle for the chosen stage: the skill panel with skills 1..5 (base cost 50), the hidden
    /// rune panel with runes 1..7 and friends panel, and the back and next buttons.
    /// </summary>
    static void PrepareScene(int stage)
    {
        // Sets the chosen stage first; the skill costs checked below change with it.
        GameLoader.instance.currentStage = new CurrentStageData(stage);
        var skill = Panel<SkillScrollList>("Skill", true, "skillItem");
        skill.list = Enumerable.Range(1, 5).Select(i => new SkillObject { skillIndex = i, cost = 50 }).ToList();
        var rune = Panel<RuneScrollList>("Rune", false, "runeItem");
        rune.itemList = Enumerable.Range(1, 7).Select(i => new RuneObject { runeType = (Item)i }).ToList();
        var friends = Panel<FriendsScrollList>("Friends", false, "friendItem");
        var back = Scene.Tappable("Back", -3, -3).AddComponent<BackButtonScript>();
        var next = Scene.Tappable("Next", 3, -3).AddComponent<NextButtonScript>();
        // Back and Next both hold all three panels, which they show or hide in turn.
        back.skill = next.skill = skill.gameObject;
        back.rune = next.rune = rune.gameObject;
        back.friends = next.friends = friends.gameObject;
        Engine.Run(2);
    }

    [Fact]
    public void TheChosenSkillRuneAndFriendGoIntoTheBattleWhichPaysForThemAtItsEnd()
    {
        FriendsListForm friend = Friend(7, 2);
        GameLoader loader = SignedIn(3, friend);
        loader.saveData.AddItem(2);
        PrepareScene(3);
        // The second skill card is skill 2 and the second rune card is rune 2, the one held; the
        // only friend is the first card.
        Tap(Cards("Skill")[1]);
        Tap("Next");
        Tap(Cards("Rune")[1]);
        Tap("Next");
        Tap(Cards("Friends")[0]);
        Tap("Next");
        Assert.Equal("A_Battlefield", Application.loadedLevelName);
        CurrentStageData chosen = loader.currentStage;
        Assert.Equal(new[] { 2 }, chosen.SelectedSkill);
        Assert.Equal(Item.Rune2, chosen.selectedRune);
        Assert.Same(friend, chosen.selectedFriend);

        // At the battle's end the coins pay skill 2's 70 at stage 3, 1000 to 930. The rune is used
        // up, 1 to 0, one onigiri is taken, 5 to 4, and the friend can no longer be invited.
        loader.ConsumeInStage(new List<int> { 2 });
        PlayerData save = loader.saveData;
        Assert.Equal(new[] { 1000 - 70, 0, 5 - 1 }, new[] { save.Coin, save.GetItem(2), save.Onigiri });
        Assert.False(friend.canInvite);
    }

    /// <summary>
    /// Stage 1 costs 50 a skill and stage 11 costs 150, while stage 3 costs 70, as the battle test
    /// shows.
    /// </summary>
    [Theory]
    [InlineData(1, 50)]
    [InlineData(11, 150)]
    public void ASkillCostsMoreAtALaterStageAtMostThreeAreChosenAndATapTakesOneBack(int stage, int cost)
    {
        GameLoader loader = SignedIn(stage);
        PrepareScene(stage);
        GameObject[] cards = Cards("Skill");
        Assert.Equal(cost, cards[0].GetComponentInChildren<CreateNumberWithIcon>().number);
        // Four taps: the fourth is refused, since only three skills may be chosen.
        foreach (GameObject card in cards.Take(4)) Tap(card);
        Assert.Equal(new[] { 1, 2, 3 }, loader.currentStage.SelectedSkill);
        Assert.Equal(3 * cost, loader.currentStage.coinCost);
        // A chosen card's sprite ends in _o: card 3 is chosen, card 4 is not.
        Assert.Equal(new[] { "e_skill3_en_o", "e_skill4_en" }, cards.Skip(2).Take(2).Select(c => c.GetComponent<SpriteRenderer>().sprite.name));
        // Tapping a chosen skill takes it back, and its cost with it.
        Tap(cards[1]);
        Assert.Equal(new[] { 1, 3 }, loader.currentStage.SelectedSkill);
        Assert.Equal(2 * cost, loader.currentStage.coinCost);
    }

    [Fact]
    public void ASkillBeyondTheCoinsIsNotChosenAndCostNotEnoughSaysSo()
    {
        GameLoader loader = SignedIn(3);
        // 100 coins at stage 3: the first skill's 70 fits, but a second would need 140.
        loader.saveData.Coin = 100;
        PrepareScene(3);
        Tap(Cards("Skill")[0]);
        Tap(Cards("Skill")[1]);
        Assert.Equal(new[] { 1 }, loader.currentStage.SelectedSkill);
        Assert.Equal("Bronze Coin is not enough..", Alert());
    }

    [Fact]
    public void OnlyAHeldRuneIsChosenOneAtATimeAndATapTakesItBack()
    {
        GameLoader loader = SignedIn(3);
        loader.saveData.AddItem(2);
        loader.saveData.AddItem(3);
        loader.saveData.AddItem(3);
        PrepareScene(3);
        Tap("Next");
        GameObject[] cards = Cards("Rune");
        // The rune cards show how many of each rune is held: none of rune 1, one of rune 2, two of
        // rune 3.
        Assert.Equal(new[] { 0, 1, 2 }, cards.Take(3).Select(c => c.GetComponentInChildren<CreateNumberWithIcon>().number));
        // A rune that is not held cannot be chosen.
        Tap(cards[0]);
        Assert.Equal(Item.None, loader.currentStage.selectedRune);
        Tap(cards[1]);
        // Choosing rune 3 replaces rune 2, and only the chosen card gets the _o sprite.
        Tap(cards[2]);
        Assert.Equal(Item.Rune3, loader.currentStage.selectedRune);
        Assert.Equal(new[] { "e_rune2", "e_rune3_o" }, cards.Skip(1).Take(2).Select(c => c.GetComponent<SpriteRenderer>().sprite.name));
        Tap(cards[2]);
        Assert.Equal(Item.None, loader.currentStage.selectedRune);
    }

    [Fact]
    public void AFriendWithATeamIsOfferedAndIsChosenOnlyWhenNotAskedInTheLastDay()
    {
        FriendsListForm asked = Friend(1, 2), free = Friend(2, 2), alone = Friend(3, 2, "");
        // The f1 preference is the time friend 1 was last asked, an hour ago, inside the day that
        // keeps that friend from being chosen.
        PlayerPrefs.SetString("f1", DateTime.Now.AddHours(-1).ToString("yyyyMMddHHmmss"));
        GameLoader loader = SignedIn(3, asked, free, alone);
        PrepareScene(3);
        Tap("Next");
        Tap("Next");
        GameObject[] cards = Cards("Friends");
        // The friend without a team is not offered, so only f1 and f2 have cards.
        Assert.Equal(new[] { "f1", "f2" }, cards.Select(c => c.GetComponentInChildren<TextMesh>().text));
        Tap(cards[0]);
        Assert.Null(loader.currentStage.selectedFriend);
        Tap(cards[1]);
        Assert.Same(free, loader.currentStage.selectedFriend);
        Tap(cards[1]);
        Assert.Null(loader.currentStage.selectedFriend);
    }

    [Fact]
    public void BackStepsFromTheFriendsToTheRuneAndSkillPanelsAndThenToTheMap()
    {
        SignedIn(3);
        PrepareScene(3);
        Tap("Next");
        Tap("Next");
        Tap("Back");
        // Each Back shows the panel before the current one: from Friends to Rune, then to Skill,
        // then the map.
        Assert.Equal(new[] { false, true, false }, new[] { "Skill", "Rune", "Friends" }.Select(p => GameObject.Find(p) != null));
        Tap("Back");
        Assert.Equal(new[] { true, false, false }, new[] { "Skill", "Rune", "Friends" }.Select(p => GameObject.Find(p) != null));
        Tap("Back");
        Assert.Equal("Map", Application.loadedLevelName);
    }

    [Fact]
    public void WithoutAnOnigiriTheBattleDoesNotStartAndCostNotEnoughSaysSo()
    {
        GameLoader loader = SignedIn(3);
        // With no onigiri the last Next loads no battle and shows the message.
        loader.saveData.Onigiri = 0;
        PrepareScene(3);
        Tap("Next");
        Tap("Next");
        Tap("Next");
        Assert.Equal("", Application.loadedLevelName);
        Assert.Equal("Onigiri is not enough..", Alert());
    }
}
