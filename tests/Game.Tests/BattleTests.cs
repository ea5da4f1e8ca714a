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
    static GameObject[] Prefabs(string name, int count) { return Enumerable.Repeat(Prefab(name), count).ToArray(); }

    /// <summary>The scene's top objects: they wake when all are made and wired, as a loaded scene's do.</summary>
    static readonly List<GameObject> roots = new List<GameObject>();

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
        GameObject go = Obj(typeof(T).Name, x, 12);
        var msg = Add<T>(go);
        Button("yes", x, 12, msg.touchYesButton, go.transform);
        if (withNo) Button("no", x + 3, 12, msg.touchNoButton, go.transform);
        roots.Remove(go);
        return msg;
    }

    public static void Make()
    {
        roots.Clear();
        GameObject panel = Obj("MsgPanel", 0, 0);
        panel.AddComponent<RectTransform>();
        panel.AddComponent<Image>();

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

        GameObject weTower = Obj("we_tower", -1, -1);
        weTower.tag = "we_collider_army";
        Box(weTower, 1, 2);
        weTower.AddComponent<Animator>();
        var tower = Add<TowerController>(weTower);
        tower.hpTwig = HpTwig(weTower.transform);
        tower.runeIcon = Add<SpriteRenderer>(Obj("runeIcon", -1, 1, weTower.transform));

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
        GameObject hearCollider = Obj("hearCollider", 1, -1, heroObj.transform);
        hearCollider.tag = "we_collider_army";
        hero.hearColloder = Box(hearCollider, 1, 1);
        Add<HeroCollider>(hearCollider).hearCon = hero;
        GameObject heroAtt = Obj("heroAtt", 1, -1, heroObj.transform);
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
        sealObj.AddComponent<Button>().onClick.AddListener(seal.buttonEven);

        var skillButtons = new SkillButton[3];
        for (int i = 0; i < 3; i++)
        {
            SkillButton skill = null;
            skill = skillButtons[i] = Add<SkillButton>(Button("SkillButton" + (i + 1), 2 * i, 6, () => skill.buttonEven()));
        }
        for (int i = 0; i < 5; i++)
        {
            Button_Call call = null;
            call = Add<Button_Call>(Button("Button_Call" + i, -8 + 2 * i, 8, () => call.buttonEven()));
            call.index = i;
            call.energyCon = energy;
        }
        StopButton stop = null;
        stop = Add<StopButton>(Button("StopButton", 10, 6, () => stop.buttonEven()));
        stop.stopMsg = Dialog<GameStop_msg>(0, true);

        var res = Add<A_Resources>(Obj("A_Resources", 0, 0));
        res.firework = Prefab("firework");
        res.skillObjs = new[] { Prefab("skill_fire"), Prefab("skill_poison"), Prefab("skill_storm") };
        res.skillButImage = new[] { new Sprite(), new Sprite(), new Sprite() };
        res.runeObjs = new[] { Prefab("rune_braver"), Prefab("rune_blackTortoise"), Prefab("rune_blueDragon") };
        res.enRobots = Prefabs("enRobot", 10);
        res.bossRobots = Prefabs("enRobot", 3);
        res.weRobots = Prefabs("weRobot", 12);
        res.dropObjs = new[] { Prefab("coinB"), Prefab("coinT"), Prefab("reel"), Prefab("rune") };
        res.skillButtons = skillButtons;
        foreach (GameObject root in roots) root.SetActive(true);
    }
}

/// <summary>A battle from the stage chosen on the map to its result.</summary>
public class BattleTests : IDisposable
{
    readonly Scene scene = new Scene();
    readonly GameLoader loader;
    PlayerData save { get { return loader.saveData; } }
    CurrentStageData stage { get { return loader.currentStage; } }

    /// <summary>Signed in with a new save, the news and goals of the login, stage 1 chosen.</summary>
    public BattleTests()
    {
        loader = Scene.SignIn();
        loader.NewGame("SAVE_KEY", "");
        loader.goalList = JsonMapper.ToObject<GoalList>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "goals.json"))).goalList;
        loader.newsList = new NewsList();
        loader.newsList.game4NewsList.Add(new NewsForm { newsId = 101 });
        loader.currentStage = new CurrentStageData(1);
    }

    public void Dispose() { scene.Dispose(); }

    static void Begin()
    {
        BattleScene.Make();
        Engine.Run(2);
    }

    static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    static void Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        Assert.True(target != null, name + " is not shown");
        Engine.Tap(target);
        Engine.Run(3);
    }

    static En_RobotController Enemy(bool boss, int type, float x)
    {
        var robot = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("A_Battlefield/enRobot"), new Vector3(x, -1, 0), Quaternion.identity);
        robot.GetComponent<En_RobotController>().setRobot(Generator.GenerateEnemyValue(boss, type));
        return robot.GetComponent<En_RobotController>();
    }

    /// <summary>Holds a move button down for the given frames, then lets it go.</summary>
    static void Hold(string name, int frames)
    {
        var button = Find<UnityEngine.UI.Button>(name);
        button.OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
        Engine.Run(frames);
        button.OnPointerUp(new UnityEngine.EventSystems.PointerEventData());
    }

    [Fact]
    public void TheHeroTakesItsStatsAndTheRuneWalksWithinTheMapAndShootsAnEnemyInRange()
    {
        stage.selectedRune = Item.Rune1;
        Begin();
        HeroController hero = Find<HeroController>("Hero");
        HeroMove move = Find<HeroMove>("HearMoveCon");
        HeroData data = save.Hero;
        Assert.Equal(new[] { data.ATK + data.ATK / 2, data.HP, data.Speed }, new[] { hero.att, hero.HP, move.heroSpeed });

        Hold("Button_left", 100);
        Assert.Equal(move.minX, move.transform.position.x);
        Hold("Button_right", 150);
        Assert.Equal(move.minX + 3 * data.Speed, move.transform.position.x, 2);
        Engine.Run(10);
        Assert.Equal(move.minX + 3 * data.Speed, hero.transform.position.x, 2);

        En_RobotController enemy = Enemy(false, 1, hero.transform.position.x + 1.8f);
        Animator anim = hero.GetComponent<Animator>();
        Assert.True(Engine.RunUntil(() => anim.calls.Contains("trigger:att"), 10));
        hero.attEven();
        Assert.True(Engine.RunUntil(() => enemy.HP < enemy.original_maxHP, 20));
        Assert.Equal(enemy.original_maxHP - hero.att, enemy.HP);
    }
}
