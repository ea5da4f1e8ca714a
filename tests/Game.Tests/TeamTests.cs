/*
 * Builds the k_team screen by hand: a scrolling soldier list, five party slots, a detail window
 * with join, sell, upgrade, leave and close buttons, and sell and upgrade dialogs, with each
 * button's fields wired to the objects it moves or reads. Each test adds soldiers to a fresh
 * new-game save, calls MakeScene, then taps rows and buttons and checks positions, texts, coins
 * and the save reloaded through Saved. Visibility is read from positions: an open window sits at z
 * 20 and an open dialog at z 10, closed ones at (20,0,20), and buttons at z 19 in front or 101
 * behind.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>The team screen (k_team) on a signed-in new game, its objects made as the scene holds them.</summary>
public class TeamTests : IDisposable
{
    readonly Scene scene = new Scene();
    readonly GameLoader loader = Scene.SignIn();

    public TeamTests()
    {
        loader.NewGame("SAVE_KEY", "");
        // These statics outlive a test instance, so each test resets them: no join pending, and
        // sellSn -1 so that no soldier is selected.
        K_Data.canJoinTeam = false;
        K_Data.sellSn = -1;
    }

    public void Dispose() { scene.Dispose(); }

    /// <summary>A soldier in the save, in the party slot given (-1: in none).</summary>
    Soldier Add(int type, int level, int slot)
    {
        var soldier = new Soldier(type) { Level = level };
        loader.saveData.GetSolderList().Add(soldier);
        // The party is read, changed in the given slot and saved again; with slot -1 it is saved
        // as it was.
        Soldier[] party = loader.saveData.GetParty();
        if (slot >= 0) party[slot] = soldier;
        loader.saveData.SaveParty(party);
        return soldier;
    }

    /// <summary>The save as the game reads it back from its file.</summary>
    PlayerData Saved()
    {
        loader.LoadSave("SAVE_KEY", "");
        return loader.saveData;
    }

    static GameObject Node(string name, GameObject parent, float x, float y, float z = 0)
    {
        GameObject go = Engine.Prefab(name);
        // With worldPositionStays false the object keeps its local transform under the new parent,
        // and the local position set next places it relative to that parent.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>Blank sprites in each sprite list of the view, one for each soldier type; with parts, a child with a
    /// sprite and a text for each object it names that is not set yet.</summary>
    static void Fill(Component view, bool parts)
    {
        foreach (FieldInfo f in view.GetType().GetFields())
        {
            // Each Sprite[] field gets 13 blank sprites named after it and indexed by soldier
            // type: a field named images gets images0 to images12, so a type-5 soldier shows
            // images5.
            if (f.FieldType == typeof(Sprite[])) f.SetValue(view, Enumerable.Range(0, 13).Select(i => new Sprite { name = f.Name + i }).ToArray());
            else if (parts && f.FieldType == typeof(GameObject) && f.GetValue(view) == null)
            {
                GameObject part = Node(f.Name, view.gameObject, 0, 0);
                part.AddComponent<SpriteRenderer>();
                part.AddComponent<TextMesh>();
                f.SetValue(view, part);
            }
        }
    }

    static T Button<T>(string name, GameObject parent, float x, float y) where T : Component
    {
        GameObject go = Node(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>();
        T button = go.AddComponent<T>();
        // Without parts, only the button's sprite lists are filled.
        Fill(button, false);
        return button;
    }

    /// <summary>A dialog with its opening animation, hidden as the game hides it.</summary>
    static GameObject Dialog(string name, GameObject parent)
    {
        // Placed at (20,0,20), the same point as hidden, so a new dialog counts as closed.
        GameObject go = Node(name, parent, 20, 0, 20);
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>The scene's objects: the soldier list, the party, its five slots, the detail window with its sell and
    /// upgrade dialogs, the currency bar that K_Team puts up, and the page and back buttons.</summary>
    static void MakeScene()
    {
        GameObject root = Engine.Prefab("k_team");
        Node("sound", root, 0, 0).AddComponent<AudioSource>().gameObject.AddComponent<Background_Sound_Control>();
        // k_on rests at z 101; join brings it to 99 until a slot is chosen.
        GameObject on = Node("k_on", root, 0, 0, 101);

        GameObject window = Dialog("d_window_m", root), sellDialog = Dialog("sell_message", root);
        var detail = window.AddComponent<K_Soldier_Data>();
        var upgrade = Dialog("k_updrade", root).AddComponent<k_Updrade>();
        // Start positions match the front x values for a level-1 soldier outside the party; other
        // cases move some buttons.
        var join = Button<K_JoinTeam>("k_join", window, 1.95f, -3.5f);
        join.message = window;
        join.k_On = on;
        var sell = Button<K_Sell>("k_sell", window, 0, -3.5f);
        sell.message = sellDialog;
        sell.text = Node("sellCoin", sellDialog, 0, 1);
        sell.text.AddComponent<TextMesh>();
        var up = Button<K_Uplevel>("k_uplevel", window, -2, -3.5f);
        up.message = upgrade.gameObject;
        var leave = Button<K_LeaveTeam>("k_leave", window, 1.3f, -3.5f);
        leave.message = window;
        Button<K_Message_Close>("k_close", window, 3.5f, 2).message = window;
        detail.join = join.gameObject;
        detail.sell_but = sell.gameObject;
        detail.updrade_but = up.gameObject;
        detail.level_but = leave.gameObject;
        // Runs after join, sell, upgrade and leave are wired, so Fill leaves those four fields
        // alone.
        Fill(detail, true);
        Fill(upgrade, true);

        var sellYes = Button<K_Sell_Message>("sellYes", sellDialog, -1.5f, -1);
        sellYes.message = sellDialog;
        // A confirmed sale closes both the sell dialog and the detail window.
        sellYes.closeMessage = window;
        Button<K_Message_Cancel>("sellNo", sellDialog, 1.5f, -1).message = sellDialog;
        var upYes = Button<K_Uplevel_Message>("upYes", upgrade.gameObject, -1.5f, -2);
        upYes.message = upgrade.gameObject;
        upYes.message_o = window;
        // These text parts only exist because Fill(detail, true) ran above; sharing them lets the
        // detail show the new level and stats after an upgrade.
        upYes.lvText = detail.listLvText;
        upYes.att_text = detail.att_text;
        upYes.speed_text = detail.speed_text;
        upYes.attcd_text = detail.attcd_text;
        upYes.health_text = detail.health_text;
        Button<K_Message_Cancel>("upNo", upgrade.gameObject, 1.5f, -2).message = upgrade.gameObject;

        var list = Node("scroll", root, 0, 0).AddComponent<K_ScrollItemScript>();
        list.scrollTarget = Node("list", root, 6, 2);
        list.itemObjects = new[] { Resources.Load<GameObject>("K_Team/k_item") };
        // Rows go down 1.5 from the list at (6,2), four to a page: row 1 sits at y 0.5.
        list.delta = new Vector3(0, -1.5f, 0);
        list.vertical = true;
        list.objectsInPage = 4;
        list.slideSpeed = 1;

        Node("party", root, 0, 0).AddComponent<K_PartyData>().allSoldier = Scene.Soldiers();
        var team = Node("team", root, 0, 0).AddComponent<K_Team>();
        // Slot centres, left to right; a soldier in slot index 2 is drawn at (-2.2,-2).
        float[,] slots = { { -5.15f, -1.1f }, { -3.7f, -1.55f }, { -2.2f, -2f }, { -0.6f, -1.55f }, { 1.2f, -1.1f } };
        GameObject[] party = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            party[i] = Node("party" + (i + 1), root, slots[i, 0], slots[i, 1], 50);
            party[i].AddComponent<SpriteRenderer>();
            party[i].AddComponent<BoxCollider2D>();
        }
        team.party1 = party[0];
        team.party2 = party[1];
        team.party3 = party[2];
        team.party4 = party[3];
        team.party5 = party[4];
        team.k_on = on;
        team.k_message = window;
        // K_Team puts this currency bar up itself; its onigiri counter ends at y 103.1.
        team.Currency = Resources.Load<GameObject>("B_Main/Currency");

        Button<K_TeamIntroduction>("k_intro", root, -7, 4);
        Button<K_Back>("k_back", root, 7, 4.5f);
        UnityEngine.Object.Instantiate(root);
        // One engine run after instantiating, so rows, party sprites and the currency bar exist
        // before a test looks for them.
        Engine.Run(1);
    }

    [Fact]
    public void TheListAndThePartyShowTheSavedSoldiersAndARowOpensItsDetail()
    {
        Add(1, 1, 2);
        Soldier soldier = Add(5, 3, -1);
        MakeScene();
        // Each row gives its level and pay: the level-1 type-1 soldier shows 1 and 11, the level-3
        // type-5 one shows 3 and 25.
        Assert.Equal(new[] { "1", "11", "3", "25" }, K_ScrollItemScript.instance.currentObjects
            .Select(row => row.GetComponent<K_TeamData>()).SelectMany(row => new[] { Shown(row.listLvText), Shown(row.listPay) }));
        Assert.Equal(new Vector3(6, 0.5f, 0), K_ScrollItemScript.instance.currentObjects[1].transform.position);
        // The soldier in slot index 2 is drawn at that slot's x and y.
        Assert.Equal(new Vector3(-2.2f, -2, 97), At("j_toy01(Clone)"));
        Assert.Equal(103.1f, At("Currency(Clone)/onigiri").y);

        // Opening a row plays the open animation, fills the stats from that soldier and stores its
        // SN in K_Data.sellSn.
        Open(1);
        Assert.Equal(new Vector3(0, 0, 20), At("d_window_m"));
        Assert.Contains("play:k_message_open", GameObject.Find("d_window_m").GetComponent<Animator>().calls);
        Assert.Equal(new[] { "3", "25", "60", "3", "1", "420" }, new[] { "listLvText", "bearhead_text", "att_text", "speed_text", "attcd_text", "health_text" }
            .Select(part => Text("d_window_m/" + part)));
        Assert.Equal("images5", GameObject.Find("d_window_m/listImage").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(soldier.SN, K_Data.sellSn);
        Assert.Equal(101, At("k_on").z);
    }

    [Theory]
    [InlineData(false, 1, 1.95f, 0f, -2f, float.NaN)]
    [InlineData(false, 10, 1.3f, -1.28f, float.NaN, float.NaN)]
    [InlineData(true, 1, float.NaN, float.NaN, -1.28f, 1.3f)]
    [InlineData(true, 10, float.NaN, float.NaN, float.NaN, 0f)]
    public void TheDetailShowsJoinAndSellOutsideThePartyLeaveInItAndUpgradeBelowLevelTen(bool inParty, int level, float join, float sell, float upgrade, float leave)
    {
        // Outside the party join and sell show, with upgrade only below level 10; without upgrade,
        // join and sell move to 1.3 and -1.28. In the party leave shows, at 1.3 beside upgrade at
        // -1.28, or at 0 alone.
        Add(2, level, inParty ? 0 : -1);
        MakeScene();
        Open(0);
        // x of each button in front (z 19); NaN for one sent behind (z 101).
        Assert.Equal(new[] { join, sell, upgrade, leave }, new[] { "k_join", "k_sell", "k_uplevel", "k_leave" }
            .Select(At).Select(p => p.z == 19 ? p.x : p.z == 101 ? float.NaN : p.z));
        // The party mark comes forward to z 14 only for a party member.
        Assert.Equal(inParty ? 14 : 101, At("d_window_m/partyMark").z);
    }

    [Fact]
    public void JoinPutsTheSelectedSoldierInTheTappedSlotAndSavesThenTheSlotOpensItsDetail()
    {
        Soldier soldier = Add(5, 2, -1);
        MakeScene();
        Open(0);
        // Join hides the window and raises k_on to z 99 while a slot is awaited.
        Tap("k_join");
        Assert.Equal(hidden, At("d_window_m"));
        Assert.Equal(99, At("k_on").z);

        // The first tap on an empty slot places the soldier and ends join mode; a second tap on
        // the filled slot opens its detail with leave in front.
        Tap("party2");
        Assert.False(K_Data.canJoinTeam);
        Assert.Equal(101, At("k_on").z);
        Assert.Equal(new Vector3(-3.7f, -1.5f, 98), At("j_toy05(Clone)"));
        Tap("party2");
        Assert.Equal(new Vector3(0, 0, 20), At("d_window_m"));
        Assert.Equal("2", Text("d_window_m/listLvText"));
        Assert.Equal(new Vector3(1.3f, -3.5f, 19), At("k_leave"));
        Assert.Equal(soldier.SN, Saved().GetParty()[1].SN);
    }

    [Fact]
    public void LeaveTakesTheSoldierOutOfThePartyAndSaves()
    {
        Add(2, 1, 0);
        MakeScene();
        Assert.NotNull(GameObject.Find("j_toy02(Clone)"));
        // Tapping the filled slot opens the detail without going through the list.
        Tap("party1");
        Tap("k_leave");
        Assert.Null(GameObject.Find("j_toy02(Clone)"));
        Assert.Equal(hidden, At("d_window_m"));
        PlayerData saved = Saved();
        // Leaving empties every slot but keeps the soldier owned.
        Assert.All(saved.GetParty(), Assert.Null);
        Assert.Single(saved.GetSolderList());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SellPaysTheSellCoinAndRemovesTheSoldierAndSavesButKeepsAPartyMember(bool inParty)
    {
        Add(1, 1, -1);
        Soldier soldier = Add(5, 1, inParty ? 0 : -1);
        MakeScene();
        Open(1);
        Tap("k_sell");
        Assert.Equal(new Vector3(0, 0, 10), At("sell_message"));
        Assert.Contains("play:k_message_open", GameObject.Find("sell_message").GetComponent<Animator>().calls);
        // The sale price for this level-1 type-5 soldier is 100 coins.
        Assert.Equal("100", Text("sell_message/sellCoin"));

        Tap("sellYes");
        Assert.Equal(hidden, At("sell_message"));
        Assert.Equal(hidden, At("d_window_m"));
        // Outside the party coins go from 1000 to 1100 and one list row remains; in the party both
        // stay as before.
        Assert.Equal(inParty ? 1000 : 1100, B_Coin_Control.instance.coin.value);
        Assert.Equal(inParty ? 1000 : 1100, loader.saveData.Coin);
        Assert.Equal(inParty, loader.saveData.GetSolderList().Contains(soldier));
        Assert.Equal(inParty ? 2 : 1, K_ScrollItemScript.instance.currentObjects.Count);
        // A party member is kept and not paid for, and nothing is saved.
        PlayerData saved = Saved();
        Assert.Equal(inParty ? 1000 : 1100, saved.Coin);
        Assert.Equal(inParty ? 2 : 1, saved.GetSolderList().Count);
    }

    [Fact]
    public void SellAndUpgradeDoNothingWhileNoSavedSoldierIsSelected()
    {
        Add(1, 1, -1);
        MakeScene();
        // Calls touchUpButton directly, reaching dialog buttons no tap could hit while hidden;
        // sellSn is still -1 from the constructor, so nothing may open, pay or be removed.
        foreach (string button in new[] { "k_sell", "sellYes", "k_uplevel", "upYes" })
            GameObject.Find(button).GetComponent<RSButton2D>().touchUpButton();
        Assert.Equal(hidden, At("sell_message"));
        Assert.Equal(hidden, At("k_updrade"));
        Assert.Equal(1000, loader.saveData.Coin);
        Assert.Single(loader.saveData.GetSolderList());
    }

    [Fact]
    public void UpgradeShowsTheNextLevelThenPaysRaisesTheLevelAndSaves()
    {
        Add(1, 1, -1);
        MakeScene();
        // Level 1 to 2 costs 100 coins; attack goes from 12 to 18 and health from 90 to 135, and
        // the detail shows the new values after confirming.
        Open(0);
        Tap("k_uplevel");
        Assert.Equal(new Vector3(0, 0, 10), At("k_updrade"));
        Assert.Contains("play:k_message_open", GameObject.Find("k_updrade").GetComponent<Animator>().calls);
        Assert.Equal(new[] { "1", "100", "12", "18", "90", "135" }, new[] { "listLvText", "money_text", "att_text", "up_att_text", "health_text", "up_health_text" }
            .Select(part => Text("k_updrade/" + part)));

        Tap("upYes");
        Assert.Equal(hidden, At("k_updrade"));
        Assert.Equal(new[] { "2", "18", "135" }, new[] { "listLvText", "att_text", "health_text" }.Select(part => Text("d_window_m/" + part)));
        Assert.Equal(900, B_Coin_Control.instance.coin.value);
        PlayerData saved = Saved();
        Assert.Equal(900, saved.Coin);
        Assert.Equal(2, saved.GetSolderList()[0].Level);
    }

    [Theory]
    [InlineData(9, 900, 10)]
    [InlineData(9, 899, 9)]
    [InlineData(10, 5000, 10)]
    public void UpgradeTakesExactlyItsCostAndStopsAtLevelTen(int level, int coins, int after)
    {
        loader.saveData.Coin = coins;
        Soldier soldier = Add(1, level, -1);
        MakeScene();
        Open(0);
        Tap("k_uplevel");
        Assert.Equal(level < 10 ? new Vector3(0, 0, 10) : hidden, At("k_updrade"));
        Tap("upYes");
        Assert.Equal(after, soldier.Level);
        Assert.Equal(after > level ? coins - 900 : coins, loader.saveData.Coin);
        GameObject alert = GameObject.Find("messageAlert(Clone)");
        // An alert is expected only for a refused upgrade below level 10.
        Assert.Equal(level < 10 && after == level ? "Bronze Coin is not enough.." : null, alert == null ? null : alert.GetComponent<MessageAlertScript>().text.text);
        // From level ten the upgrade button is sent behind.
        Assert.Equal(after < 10 ? 19 : 101, At("k_uplevel").z);
    }

    [Fact]
    public void CancelHidesItsDialogAndCloseHidesTheDetail()
    {
        Add(1, 1, -1);
        MakeScene();
        Open(0);
        Tap("k_sell");
        Tap("sellNo");
        Assert.Equal(hidden, At("sell_message"));
        Assert.Equal(new Vector3(0, 0, 20), At("d_window_m"));
        Tap("k_close");
        Assert.Equal(hidden, At("d_window_m"));
        Assert.Equal(1000, loader.saveData.Coin);
        Assert.Single(loader.saveData.GetSolderList());
    }

    [Fact]
    public void TheIntroductionOpensItsPageAndBackLoadsTheMainScene()
    {
        MakeScene();
        // The introduction's page is read back from Application.openedUrls.
        Tap("k_intro");
        Assert.Equal("http://game.portal.example/frontsite/news/contentAction.do?method=doCms&menuid=91302", Application.openedUrls.Last());
        Tap("k_back");
        Assert.Equal("B_Main", Application.loadedLevelName);
        Assert.Null(GameObject.Find("d_window_m"));
        // Back loads B_Main, the team window goes with the scene, and the same GameLoader stays in
        // place.
        Assert.Same(loader, GameLoader.instance);
    }

    /// <summary>Taps the list's row i.</summary>
    static void Open(int i) { Tap(K_ScrollItemScript.instance.currentObjects[i]); }

    static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
    static string Shown(GameObject part) { return part.GetComponent<TextMesh>().text; }
    /// <summary>
    /// Where Dialog places every dialog and where closing puts them back, as the tests check.
    /// </summary>
    static readonly Vector3 hidden = new Vector3(20, 0, 20);
}
