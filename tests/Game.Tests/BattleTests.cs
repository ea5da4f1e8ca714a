/*
 * Builds the battle scene object by object and plays battles in it. BattleScene.Make creates the
 * towers, hero, camera, buttons, energy, dialogs and resources, wires their fields while the top
 * objects are inactive, then activates those top objects together, as a loaded scene would. Each
 * BattleTests case signs in with a new save in its constructor and gets the goals, one news entry
 * and stage 1. A case may change the stage or save, then calls Begin and runs the engine frame by
 * frame. Tests drive the battle through taps, held move buttons and calls made where an animation
 * clip would make them, then check unit stats, the save, PlayerPrefs and the loaded level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The objects of the battle scene (A_Battlefield), as the scene file would hold them.</summary>
public static class BattleScene
{
    static GameObject Prefab(string name) { return Resources.Load<GameObject>("A_Battlefield/" + name); }
    /// <summary>
    /// Every element is the same loaded prefab, repeated count times.
    /// </summary>
    static GameObject[] Prefabs(string name, int count) { return Enumerable.Repeat(Prefab(name), count).ToArray(); }

    /// <summary>The scene's top objects: they wake when all are made and wired, as a loaded scene's do.</summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// A child stays active and is hidden through its inactive root. A top object starts inactive
    /// and is listed in roots for Make to wake. The position is set after parenting, so x and y are
    /// world coordinates.
    /// </summary>
    static GameObject Obj(string name, float x, float y, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        else { go.SetActive(false); roots.Add(go); }
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static BoxCollider2D Box(GameObject go, float w, float h)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(w, h);
        return box;
    }

    /// <summary>A UI button: a tap on it calls the action, as its onClick in the scene does.</summary>
    static GameObject Button(string name, float x, float y, Action onClick, Transform parent = null)
    {
        GameObject go = Obj(name, x, y, parent);
        go.AddComponent<Image>();
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Button>().onClick.AddListener(() => onClick());
        return go;
    }

    static IntForImage Digits(string name, Transform parent) { return Add<IntForImage>(Obj(name, 0, 0, parent)); }

    static Hp_twig HpTwig(Transform parent)
    {
        // The HP bar sits two units above its owner and carries digit displays for the current and
        // the maximum HP.
        var twig = Add<Hp_twig>(Obj("hp", parent.position.x, parent.position.y + 2, parent));
        twig.hpSprite = Add<SpriteRenderer>(Obj("hpSprite", 0, 0, twig.transform));
        twig.hpValue = Digits("hpValue", twig.transform);
        twig.maxVale = Digits("maxValue", twig.transform);
        return twig;
    }

    static RobotBlood Blood(Transform parent)
    {
        GameObject go = Obj("blood", parent.position.x, parent.position.y + 1, parent);
        go.AddComponent<SpriteRenderer>();
        var blood = Add<RobotBlood>(go);
        blood.hpSprite = Add<SpriteRenderer>(Obj("hpSprite", 0, 0, go.transform));
        return blood;
    }

    /// <summary>A dialog, hidden until the battle shows it, with its yes (and no) button.</summary>
    static T Dialog<T>(float x, bool withNo = false) where T : A_BattlefieldMsg
    {
        // Obj lists the dialog as a root, so it is removed from roots again after its buttons are
        // added. Make's final activation therefore skips it, and the dialog and its buttons stay
        // inactive until the battle shows them.
        GameObject go = Obj(typeof(T).Name, x, 12);
        var msg = Add<T>(go);
        Button("yes", x, 12, msg.touchYesButton, go.transform);
        // The yes button sits at the dialog's x, and the no button 3 units to its right.
        if (withNo) Button("no", x + 3, 12, msg.touchNoButton, go.transform);
        roots.Remove(go);
        return msg;
    }

    public static void Make()
    {
        // roots is static, so objects listed by an earlier call are dropped before a new scene is
        // built.
        roots.Clear();
        GameObject panel = Obj("MsgPanel", 0, 0);
        panel.AddComponent<RectTransform>();
        panel.AddComponent<Image>();

        // The goal object holds the two result dialogs. Victory leads to the treasure dialog, and
        // both that dialog and game over lead to the goal dialog; the victory test taps through
        // them in this order.
        var goal = Add<Goal_A_Battlefield>(Obj("Goal_A_Battlefield", 0, 0));
        var goalMsg = Dialog<Goal_msg>(40);
        goalMsg.goalText = Add<TextMesh>(goalMsg.gameObject);
        var treasue = Dialog<GiveTreasue_msg>(30);
        treasue.treasueNum = Add<TextMesh>(treasue.gameObject);
        treasue.goalMsg = goalMsg;
        goal.gameOver_msg = Dialog<GameOver_msg>(10);
        goal.gameOver_msg.goalMsg = goalMsg;
        goal.gameVictory_msg = Dialog<GameVictory_msg>(20);
        goal.gameVictory_msg.coinB = Add<TextMesh>(Obj("coinB", 20, 13, goal.gameVictory_msg.transform));
        goal.gameVictory_msg.coinT = Add<TextMesh>(Obj("coinT", 22, 13, goal.gameVictory_msg.transform));
        goal.gameVictory_msg.giveTreasueMsg = treasue;

        // Our tower at x -1 carries the ally collider tag and a 1×2 trigger. The archer tower
        // stands at the same x, with a 6×2 box.
        GameObject weTower = Obj("we_tower", -1, -1);
        weTower.tag = "we_collider_army";
        Box(weTower, 1, 2);
        weTower.AddComponent<Animator>();
        var tower = Add<TowerController>(weTower);
        tower.hpTwig = HpTwig(weTower.transform);
        tower.runeIcon = Add<SpriteRenderer>(Obj("runeIcon", -1, 1, weTower.transform));

        // The enemy tower at x 30 also carries EnRobotMake; the stage test checks that sent
        // enemies appear at this x.
        GameObject enTower = Obj("en_tower", 30, -1);
        enTower.tag = "en_collider_army";
        Box(enTower, 1, 2);
        enTower.AddComponent<Animator>();
        var towerEn = Add<TowerController_en>(enTower);
        towerEn.hpTwig = HpTwig(enTower.transform);
        towerEn.image = Add<SpriteRenderer>(enTower);
        towerEn.enMake = Add<EnRobotMake>(enTower);

        GameObject attTower = Obj("attTower", -1, -1);
        attTower.AddComponent<SpriteRenderer>();
        attTower.AddComponent<Animator>();
        Box(attTower, 6, 2);
        Add<AttTowerController>(attTower).bullet = Prefab("bullet_we");

        var bg = Add<BgController>(Obj("BgController", 0, 0));
        bg.enTower = enTower.transform;
        bg.allBgObj = Prefabs("bg", 6);
        bg.allAdornObjs = Prefabs("adorn", 18);

        var bar = Add<PreviewBar>(Obj("PreviewBar", 0, 9));
        bar.tower_we = weTower.transform;
        bar.tower_en = enTower.transform;
        bar.tIcon_we = Obj("tIcon_we", -5, 9, bar.transform).transform;
        bar.tIcon_en = Obj("tIcon_en", 5, 9, bar.transform).transform;

        // The move controller holds the hero as a child, so moving it carries the hero. The hero's
        // hit collider and attack box are in turn children of the hero.
        GameObject moveCon = Obj("HearMoveCon", 1, -1);
        Box(moveCon, 1, 4);
        var heroMove = Add<HeroMove>(moveCon);
        heroMove.previewPoint = Add<PreviewPoint>(Obj("PreviewPoint", -5, 9));
        GameObject heroObj = Obj("hero01", 1, -1, moveCon.transform);
        heroObj.tag = "Player";
        heroMove.player = heroObj;
        var heroAnim = heroObj.AddComponent<Animator>();
        var hero = Add<HeroController>(heroObj);
        hero.image = Add<SpriteRenderer>(heroObj);
        hero.bullet = Prefab("bullet_we");
        hero.blood = Blood(heroObj.transform);
        hero.runeIcon = Add<SpriteRenderer>(Obj("runeIcon", 1, 1, heroObj.transform));
        // The hero is hit through this child, which is tagged as an ally collider like our tower.
        GameObject hearCollider = Obj("hearCollider", 1, -1, heroObj.transform);
        hearCollider.tag = "we_collider_army";
        hero.hearColloder = Box(hearCollider, 1, 1);
        Add<HeroCollider>(hearCollider).hearCon = hero;
        GameObject heroAtt = Obj("heroAtt", 1, -1, heroObj.transform);
        // The box is 4 wide, so it reaches 2 units to each side of the hero. The first test places
        // an enemy 1.8 ahead to be inside it.
        Box(heroAtt, 4, 2);
        hero.heroAtt = Add<HeroAtt>(heroAtt);
        hero.heroAtt.heroAnim = heroAnim;

        GameObject camera = Obj("Main Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var border = Add<CameraBorder>(camera);
        border.follow = Add<CameraFollow>(camera);
        border.bgCon = bg;
        border.heroMove = heroMove;

        // The move buttons get only their script and a collider; Hold presses them through their
        // pointer handlers.
        Add<Button_left>(Obj("Button_left", -8, 6)).gameObject.AddComponent<BoxCollider2D>();
        Add<Button_right>(Obj("Button_right", -6, 6)).gameObject.AddComponent<BoxCollider2D>();

        var energy = Add<EnergyController>(Obj("EnergyController", 6, 8));
        energy.num = Digits("num", energy.transform);
        energy.max = Digits("max", energy.transform);
        energy.addEnergyNum = Add<CreateNumberWithIcon>(Obj("addEnergyNum", 6, 9, energy.transform));
        energy.starObj = Prefab("star");
        GameObject sealObj = Obj("Button_Seal", 8, 6);
        sealObj.AddComponent<Animator>();
        var seal = Add<Button_Seal>(sealObj);
        seal.energyCon = energy;
        seal.sealLv = Digits("sealLv", sealObj.transform);
        seal.sealValue = Digits("sealValue", sealObj.transform);
        sealObj.AddComponent<BoxCollider2D>();
        // The seal button's click runs buttonEven, which the energy test taps.
        sealObj.AddComponent<Button>().onClick.AddListener(seal.buttonEven);

        var skillButtons = new SkillButton[3];
        for (int i = 0; i < 3; i++)
        {
            // skill is declared before the lambda is made and assigned after, so a click calls
            // buttonEven on the component added to that button. The variable is declared inside
            // the loop, so each button keeps its own.
            SkillButton skill = null;
            skill = skillButtons[i] = Add<SkillButton>(Button("SkillButton" + (i + 1), 2 * i, 6, () => skill.buttonEven()));
        }
        for (int i = 0; i < 5; i++)
        {
            Button_Call call = null;
            // Five call buttons sit at x -8, -6, -4, -2 and 0, and each holds its party index.
            call = Add<Button_Call>(Button("Button_Call" + i, -8 + 2 * i, 8, () => call.buttonEven()));
            call.index = i;
            call.energyCon = energy;
        }
        StopButton stop = null;
        stop = Add<StopButton>(Button("StopButton", 10, 6, () => stop.buttonEven()));
        // The stop button's dialog is the only one made with a no button.
        stop.stopMsg = Dialog<GameStop_msg>(0, true);

        var res = Add<A_Resources>(Obj("A_Resources", 0, 0));
        res.firework = Prefab("firework");
        res.skillObjs = new[] { Prefab("skill_fire"), Prefab("skill_poison"), Prefab("skill_storm") };
        res.skillButImage = new[] { new Sprite(), new Sprite(), new Sprite() };
        res.runeObjs = new[] { Prefab("rune_braver"), Prefab("rune_blackTortoise"), Prefab("rune_blueDragon") };
        res.enRobots = Prefabs("enRobot", 10);
        // Bosses reuse the enemy prefab.
        res.bossRobots = Prefabs("enRobot", 3);
        res.weRobots = Prefabs("weRobot", 12);
        res.dropObjs = new[] { Prefab("coinB"), Prefab("coinT"), Prefab("reel"), Prefab("rune") };
        res.skillButtons = skillButtons;
        // Waking all roots at once, after the wiring, means no component starts with an unset
        // field.
        foreach (GameObject root in roots) root.SetActive(true);
    }
}

/// <summary>A battle from the stage chosen on the map to its result.</summary>
public class BattleTests : IDisposable
{
    readonly Scene scene = new Scene();
    readonly GameLoader loader;
    /// <summary>
    /// Both are read through the loader each time, so they follow whatever save or stage the loader
    /// holds.
    /// </summary>
    PlayerData save { get { return loader.saveData; } }
    CurrentStageData stage { get { return loader.currentStage; } }

    /// <summary>Signed in with a new save, the news and goals of the login, stage 1 chosen.</summary>
    public BattleTests()
    {
        loader = Scene.SignIn();
        loader.NewGame("SAVE_KEY", "");
        // Goals come from data/goals.json next to the test binary. News 101 lets a dropped reel
        // with id 101 mark that news, as the victory test checks.
        loader.goalList = JsonMapper.ToObject<GoalList>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "goals.json"))).goalList;
        loader.newsList = new NewsList();
        loader.newsList.game4NewsList.Add(new NewsForm { newsId = 101 });
        loader.currentStage = new CurrentStageData(1);
    }

    public void Dispose() { scene.Dispose(); }

    static void Begin()
    {
        BattleScene.Make();
        // Two frames after building let the scene's components start.
        Engine.Run(2);
    }

    static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>An enemy placed where the test needs it, made as EnRobotMake makes one.</summary>
    static En_RobotController Enemy(bool boss, int type, float x)
    {
        // Places the enemy at y -1, the line the towers and the hero stand on.
        var robot = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("A_Battlefield/enRobot"), new Vector3(x, -1, 0), Quaternion.identity);
        robot.GetComponent<En_RobotController>().setRobot(Generator.GenerateEnemyValue(boss, type));
        return robot.GetComponent<En_RobotController>();
    }

    /// <summary>The allied units on the field (the archer tower is an ally that does not walk).</summary>
    static We_RobotController[] Allies()
    {
        // AttTowerController counts as a We_RobotController, so it is filtered out and only
        // walking allies remain.
        return UnityEngine.Object.FindObjectsOfType<We_RobotController>().Where(r => !(r is AttTowerController)).ToArray();
    }

    /// <summary>Holds a move button down for the given frames, then lets it go.</summary>
    static void Hold(string name, int frames)
    {
        // A tap lasts only two frames, so the button's pointer handlers are called directly to
        // keep it down for the given frames.
        var button = Find<UnityEngine.UI.Button>(name);
        button.OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
        Engine.Run(frames);
        button.OnPointerUp(new UnityEngine.EventSystems.PointerEventData());
    }

    [Fact]
    public void TheHeroTakesItsStatsWalksWithinTheMapAndShootsAnEnemyInRange()
    {
        Begin();
        HeroController hero = Find<HeroController>("Hero");
        HeroMove move = Find<HeroMove>("HearMoveCon");
        HeroData data = save.Hero;
        Assert.Equal(new[] { data.ATK, data.HP, data.Speed }, new[] { hero.att, hero.HP, move.heroSpeed });

        // 100 frames of pushing left bring the hero against the map's left edge, minX.
        Hold("Button_left", 100);
        Assert.Equal(move.minX, move.transform.position.x);
        // 150 frames of 0.02 s make 3 s, so at Speed units per second the hero ends 3 × Speed to
        // the right of minX (checked to two decimals).
        Hold("Button_right", 150);
        Assert.Equal(move.minX + 3 * data.Speed, move.transform.position.x, 2);
        // Ten frames with no button held leave the hero where it stopped.
        Engine.Run(10);
        Assert.Equal(move.minX + 3 * data.Speed, hero.transform.position.x, 2);

        En_RobotController enemy = Enemy(false, 1, hero.transform.position.x + 1.8f);
        Animator anim = hero.GetComponent<Animator>();
        Assert.True(Engine.RunUntil(() => anim.calls.Contains("trigger:att"), 10));
        // attEven is called where the attack clip would call it. The shot takes exactly the hero's
        // attack from the enemy.
        hero.attEven();
        Assert.True(Engine.RunUntil(() => enemy.HP < enemy.original_maxHP, 20));
        Assert.Equal(enemy.original_maxHP - hero.att, enemy.HP);
    }

    /// <summary>Hero attack 20, our tower 1000 HP, archer tower attack 10, enemy 3 attack 16, but for the rune.</summary>
    [Theory]
    [InlineData(Item.Rune1, 30, 1000, 10, 16)]
    [InlineData(Item.Rune2, 20, 3000, 30, 16)]
    [InlineData(Item.Rune3, 20, 1000, 10, 13)]
    public void TheChosenRuneTakesEffectAtTheStart(Item rune, int heroAtt, int towerHP, int archerAtt, int enemyAtt)
    {
        // The rune is set on the stage before Begin. Rune1 raises the hero's attack from 20 to 30,
        // Rune2 raises the tower from 1000 to 3000 HP and the archer's attack from 10 to 30, and
        // Rune3 lowers enemy type 3's attack from 16 to 13.
        stage.selectedRune = rune;
        Begin();
        En_RobotController enemy = Enemy(false, 3, Find<HeroController>("Hero").transform.position.x + 1);
        Engine.Run(2);
        Assert.Equal(heroAtt, Find<HeroController>("Hero").att);
        Assert.Equal(towerHP, Find<TowerController>("we_tower").HP);
        Assert.Equal(archerAtt, Find<AttTowerController>("attTower").att);
        Assert.Equal(enemyAtt, enemy.att);
    }

    [Fact]
    public void TheStageSendsItsEnemiesWhichDieAndDropAndAHitTowerCallsMore()
    {
        // Drop rate 100 is set on Generator's value for a normal type 1 enemy before the battle
        // begins, so the kill below must drop.
        Generator.GenerateEnemyValue(false, 1).dropRate = 100;
        Begin();
        Goal_A_Battlefield goal = Goal_A_Battlefield.instance;
        Assert.True(Engine.RunUntil(() => goal.enRobotCall == 1, 300));
        En_RobotController enemy = UnityEngine.Object.FindObjectOfType<En_RobotController>();
        // The first enemy the stage sends has 60 of 60 HP, attack 8 and speed 1, and appears
        // within 1 unit of the enemy tower's x.
        Assert.Equal(new[] { 60, 60, 8, 1 }, new[] { enemy.HP, enemy.original_maxHP, enemy.att, enemy.speed });
        Assert.Equal(Find<TowerController_en>("en_tower").transform.position.x, enemy.transform.position.x, 1);

        // Damage equal to its HP kills it. That gives one dead enemy, a coinB drop worth 10, and
        // one other drop: a coinT of 1, reel 101, or a rune from 1 to 7.
        enemy.hurtFun(enemy.HP);
        Engine.Run(1);
        Assert.Equal(1, goal.enRobotDead);
        DropController[] drops = UnityEngine.Object.FindObjectsOfType<DropController>();
        Assert.Equal(10, drops.Single(d => d.typ == "coinB").coinB);
        DropController other = drops.Single(d => d.typ != "coinB");
        Assert.True(other.coinT == 1 || other.reel == 101 || (other.rune >= 1 && other.rune <= 7), other.typ);
        // One second later the dead enemy's object is gone.
        Engine.RunFor(1);
        Assert.Null(GameObject.Find("enRobot(Clone)"));

        // Any hit on the enemy tower sends more enemies: calls go from 1 to 4, with three enemies
        // on the field.
        Find<TowerController_en>("en_tower").hurtFun(1);
        Assert.Equal(4, goal.enRobotCall);
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<En_RobotController>().Length);
    }

    [Fact]
    public void ATapCallsASoldierOfThePartyForItsEnergyThenWaitsItsCallCD()
    {
        // A type 2 soldier fills only party slot 1, and a friend brings z004_lv02. Button_Call0
        // calls the party soldier, Button_Call1 calls the friend's, and no Button_Call2 remains.
        var soldier = new Soldier(2);
        save.GetSolderList().Add(soldier);
        save.SaveParty(new Soldier[] { null, soldier, null, null, null });
        // Speed level 10 fills the energy for the call within the 300-frame wait.
        save.EnergyGenSpeedLevel = 10;
        stage.selectedFriend = new FriendsListForm { relationId = 7, fri_teamSet = "z004_lv02" };
        Begin();
        Assert.NotNull(GameObject.Find("Button_Call1"));
        Assert.Null(GameObject.Find("Button_Call2"));
        EnergyController energy = Find<EnergyController>("EnergyController");
        Assert.True(Engine.RunUntil(() => energy.num.value >= soldier.Cost, 300));
        int before = energy.num.value;

        Scene.Tap("Button_Call0");
        We_RobotController ally = Allies().Single();
        Assert.Equal(new[] { soldier.HP, soldier.ATK, soldier.Speed }, new[] { ally.HP, ally.att, ally.speed });
        Assert.Equal(1, Goal_A_Battlefield.instance.weRobotCall);
        // The call costs the soldier's Cost, though the energy may already have gained 1 in the
        // same frame.
        Assert.InRange(energy.num.value, before - soldier.Cost, before - soldier.Cost + 1);
        Assert.True(ally.transform.position.x > GameObject.Find("we_tower").transform.position.x);

        Engine.RunUntil(() => energy.num.value >= soldier.Cost, 100);
        // A tap during the call cooldown is ignored. After SummonCD seconds the same button calls
        // again.
        Scene.Tap("Button_Call0");
        Assert.Equal(1, Goal_A_Battlefield.instance.weRobotCall);
        Engine.RunFor(soldier.SummonCD);
        Scene.Tap("Button_Call0");
        Assert.Equal(2, Goal_A_Battlefield.instance.weRobotCall);
        Scene.Tap("Button_Call1");
        Assert.Equal(3, Goal_A_Battlefield.instance.weRobotCall);
        // The friend's unit has the HP of a Soldier(4, 2).
        Assert.Contains(Allies(), r => r.original_maxHP == new Soldier(4, 2).HP);
    }

    /// <summary>A soldier 1 and a stronger enemy 5 meet right of the archer tower's reach, the hero kept aside.</summary>
    [Fact]
    public void AnAllyAndAnEnemyShootEachOtherTillTheAllyDiesThenTheArcherTowerHitsTheEnemy()
    {
        Begin();
        // Moving the hero to the left edge keeps it out of the fight.
        Hold("Button_left", 100);
        var ally = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("A_Battlefield/weRobot"), new Vector3(3, -1, 0), Quaternion.identity).GetComponent<We_RobotController>();
        ally.setRobot(new Soldier(1));
        En_RobotController enemy = Enemy(false, 5, 8);
        Assert.True(Engine.RunUntil(() => ally.HP < ally.original_maxHP && enemy.HP < enemy.original_maxHP, 300));
        // Each side has been shot exactly once: both HP values are down by exactly the other's
        // attack.
        Assert.Equal(new[] { ally.original_maxHP - enemy.att, enemy.original_maxHP - ally.att }, new[] { ally.HP, enemy.HP });
        Assert.True(Engine.RunUntil(() => Goal_A_Battlefield.instance.weRobotDead == 1, 600));
        int hp = enemy.HP;
        // After the ally dies, the archer tower hits the enemy once, by its own attack.
        Assert.True(Engine.RunUntil(() => enemy.HP < hp, 600));
        Assert.Equal(hp - Find<AttTowerController>("attTower").att, enemy.HP);
    }

    /// <summary>A boss stands in the skill's area, out of the archer tower's reach.</summary>
    [Theory]
    [InlineData(1, 1000 - (50 + 1000 / 2), 2f)]
    [InlineData(2, 1000 - 1000 / 20, 2f)]
    [InlineData(3, 1000, 4f)]
    public void ASkillHitsTheEnemiesItTouchesOnceForItsButton(int skill, int hp, float cdTime)
    {
        // Only one skill is chosen, so SkillButton2 never exists. The boss has 1000 HP: skill 1
        // leaves 1000 − (50 + 500) = 450, skill 2 leaves 1000 − 50 = 950, and skill 3 deals no
        // damage but sets cdTime to 4 instead of 2.
        stage.addCost(skill, 50);
        Begin();
        En_RobotController boss = Enemy(true, 1, Find<HeroController>("Hero").transform.position.x + 2.8f);
        Scene.Tap("SkillButton1");
        Assert.Null(GameObject.Find("SkillButton2"));
        // The second tap adds nothing: useSkills still holds the skill once.
        Scene.Tap("SkillButton1");
        Assert.Equal(new List<int> { skill }, Goal_A_Battlefield.instance.useSkills);
        Engine.RunFor(1.1f);
        Assert.Equal(hp, boss.HP);
        Assert.Equal(cdTime, boss.cdTime);
    }

    [Fact]
    public void PauseStopsTheBattleYesGoesOnAndNoPaysTheStageAndLeavesForTheMap()
    {
        stage.addCost(2, 50);
        stage.selectedRune = Item.Rune2;
        save.AddItem(2);
        Begin();
        Scene.Tap("SkillButton1");
        Scene.Tap("StopButton");
        Assert.True(Goal_A_Battlefield.instance.isGameStop);
        // Pausing sets timeScale to 0, and the yes button restores it to 1 and hides the dialog.
        Assert.Equal(0f, Time.timeScale);
        Scene.Tap("GameStop_msg/yes");
        Assert.Null(GameObject.Find("GameStop_msg"));
        Assert.False(Goal_A_Battlefield.instance.isGameStop);
        Assert.Equal(1f, Time.timeScale);

        Scene.Tap("StopButton");
        // The no button leaves for the map. The save then shows 950 coins, Onigiri at 4 and item 2
        // at 0.
        Scene.Tap("GameStop_msg/no");
        Engine.Run(1);
        Assert.Equal("Map", Application.loadedLevelName);
        Assert.Equal(new[] { 1000 - 50, 4, 0 }, new[] { save.Coin, save.Onigiri, save.GetItem(2) });
    }

    [Fact]
    public void TheThirdHeroStopsHidingWhenTheAirEnemyItHidFromFliesOutOfRange()
    {
        Begin();
        // The hide trigger and an air enemy with a kinematic Rigidbody2D meet at (50, 50), far
        // from the battle, so only this pair touches.
        var hide = new GameObject("hide03");
        hide.transform.SetParent(new GameObject("hero03").transform);
        hide.transform.position = new Vector3(50, 50, 0);
        hide.AddComponent<BoxCollider2D>().isTrigger = true;
        hide.AddComponent<Hero03_Hide>().playerAnim = hide.AddComponent<Animator>();
        var air = new GameObject("air") { tag = "en_collider_air" };
        air.transform.position = new Vector3(50, 50, 0);
        air.AddComponent<BoxCollider2D>();
        air.AddComponent<Rigidbody2D>().isKinematic = true;
        Engine.Run(2);
        HeroMove move = Find<HeroMove>("HearMoveCon");
        Assert.True(move.isHear03Hide);
        // Moving the air enemy 10 units to the right ends the contact, and HeroMove stops hiding.
        air.transform.position = new Vector3(60, 50, 0);
        Engine.Run(2);
        Assert.False(move.isHear03Hide);
    }

    [Fact]
    public void ComingBackToTheGameDuringTheBattleShowsThePauseDialog()
    {
        Begin();
        // Pausing the app shows nothing. Resuming during a battle opens the pause dialog and stops
        // the game.
        Engine.Pause(true);
        Assert.Null(GameObject.Find("GameStop_msg"));
        Engine.Pause(false);
        Assert.NotNull(GameObject.Find("GameStop_msg"));
        Assert.True(Goal_A_Battlefield.instance.isGameStop);
    }

    [Fact]
    public void VictoryAddsWhatThePlayerPickedUpMovesTheStageOnAndShowsTheCoinsTreasuresAndGoals()
    {
        Begin();
        Vector3 hero = Find<HeroController>("Hero").transform.position;
        var drops = new Dictionary<string, int> { { "coinB", 10 }, { "coinT", 3 }, { "rune", 5 }, { "reel", 101 } };
        foreach (var kind in drops)
        {
            var drop = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("A_Battlefield/" + kind.Key), hero, Quaternion.identity).GetComponent<DropController>();
            // Sets the public field named after the drop kind, so coinB gets 10, coinT 3, rune 5
            // and reel 101.
            typeof(DropController).GetField(kind.Key).SetValue(drop, kind.Value);
        }
        Engine.Run(3);
        // Three frames let the hero pick up every drop, which turns each drop's collider off.
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<DropController>(), d => d.GetComponent<Collider2D>().enabled);

        TowerController_en tower = Find<TowerController_en>("en_tower");
        // Taking all its HP stops the game at once, and the victory dialog follows within 200
        // frames.
        tower.hurtFun(tower.HP);
        Assert.True(Goal_A_Battlefield.instance.isGameStop);
        Assert.True(Engine.RunUntil(() => GameObject.Find("GameVictory_msg") != null, 200));
        // Pickups are added to the save: 1000 + 10 coins, 10 + 3 TCoin, stage progress 2 after
        // stage 1, and Onigiri 4.
        Assert.Equal(new[] { 1000 + 10, 10 + 3, 2, 4 }, new[] { save.Coin, save.TCoin, save.StageProgress, save.Onigiri });
        // Rune 5 and reel 101 become treasures of types 1 and 2. Reel 101 matches news 101, which
        // is marked as dropped.
        Assert.Equal(new[] { "1:5", "2:101" }, save.GetTreasureList().Select(t => t.type + ":" + t.id));
        Assert.True(loader.newsList.GetNewsInfo(101).isDropped);
        Assert.Equal("10", Scene.Text("GameVictory_msg/coinB"));
        Assert.Equal(1, PlayerPrefs.GetInt("continuousWin"));

        Scene.Tap("GameVictory_msg/yes");
        // The treasure dialog shows the 2 treasures. Each yes on the goal dialog then moves to the
        // next goal reached, goal19 and then goal21.
        Assert.Equal("2", Scene.Text("GiveTreasue_msg"));
        Scene.Tap("GiveTreasue_msg/yes");
        var shown = new List<string> { Scene.Text("Goal_msg") };
        Scene.Tap("Goal_msg/yes");
        shown.Add(Scene.Text("Goal_msg"));
        Assert.Equal(new[] { loader.GetGoalString("goal19"), loader.GetGoalString("goal21") }, shown);
        Scene.Tap("Goal_msg/yes");
        Engine.Run(1);
        // The last yes loads the map with timeScale back at 1.
        Assert.Equal("Map", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>The hero dies by its clip's last event, which the test fires where the clip would.</summary>
    [Theory]
    [InlineData("we_tower")]
    [InlineData("Hero")]
    public void OurTowerOrTheHeroAtZeroLosesTheBattleAndPaysTheStage(string loser)
    {
        Begin();
        if (loser == "Hero")
        {
            // The hero takes its full HP, gets one frame for the dead trigger, then destorySelf is
            // called where the clip's last event would call it.
            HeroController hero = Find<HeroController>("Hero");
            hero.hurtFun(hero.HP);
            Engine.Run(1);
            Assert.Contains("trigger:dead", hero.GetComponent<Animator>().calls);
            hero.destorySelf();
        }
        else Find<TowerController>("we_tower").hurtFun(save.TowerHP);
        Engine.Run(2);
        Assert.NotNull(GameObject.Find("GameOver_msg"));
        // Losing still costs the stage's Onigiri and starts a loss streak of 1, while coins stay
        // at 1000 because no skill was bought.
        Assert.Equal(4, save.Onigiri);
        Assert.Equal(1, PlayerPrefs.GetInt("continuousLose"));
        Scene.Tap("GameOver_msg/yes");
        Engine.Run(1);
        Assert.Equal("Map", Application.loadedLevelName);
        Assert.Equal(1000, save.Coin);
    }

    [Fact]
    public void EnergyFillsToItsMaxAtTheSavedSpeedAndTheSealRaisesTheSpeed()
    {
        Begin();
        EnergyController energy = Find<EnergyController>("EnergyController");
        Assert.True(Engine.RunUntil(() => energy.num.value == 1, 200));
        // Once the energy reads 1, one second adds level 1's generation speed.
        Engine.RunFor(1);
        Assert.Equal(1 + Generator.GenerateEnvirEngGenSpd(1), energy.num.value);
        energy.num.value = save.EnergyMax - 1;
        // Set one below the maximum, the energy stops at EnergyMax a second later.
        Engine.RunFor(1);
        Assert.Equal(save.EnergyMax, energy.num.value);

        int cost = Generator.GenerateEnvirBattleEngReq(2);
        // Energy equal to the level 2 cost is spent by the seal tap. The tap raises the speed to
        // level 2's and shows level 3's cost, and one second later the energy has refilled to
        // between 2 and 4.
        energy.num.value = cost;
        Scene.Tap("Button_Seal");
        Assert.Equal(Generator.GenerateEnvirEngGenSpd(2), energy.addSpeed);
        Assert.Equal(Generator.GenerateEnvirBattleEngReq(3), Find<Button_Seal>("Button_Seal").sealValue.value);
        Engine.RunFor(1);
        Assert.InRange(energy.num.value, 2, 4);
    }
}
