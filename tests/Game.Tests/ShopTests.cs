/*
 * Sets up a signed-in new game with a currency bar, background music and a B_Shop button holding
 * the c_shop prefab, then drives the shop by taps. Each test checks the save object, the currency
 * bar's values and, through Saved, a reload from the save file. The cases cover tab switching and
 * its click, buying coins and onigiri with T coins, a weighted toy draw that meets a goal, coin
 * upgrades up to level 10, and purchases refused for lack of money.
 */
using System;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>The shop as the main screen opens it: B_Shop puts c_shop under the currency bar.</summary>
public class ShopTests : IDisposable
{
    /// <summary>
    /// Field initialisers run in order before the constructor body, so the scene exists before
    /// SignIn and NewGame.
    /// </summary>
    readonly Scene scene = new Scene();
    readonly GameLoader loader = Scene.SignIn();
    readonly PlayerData save;

    public ShopTests()
    {
        // The new game starts with 1000 coins, 10 T coins and 5 onigiri; the asserts below count
        // from these.
        loader.NewGame("SAVE_KEY", "");
        save = loader.saveData;
        Scene.Currency();
        // Found by name later: closing the shop must leave this object's music playing again.
        var music = new GameObject("Background_Sound");
        music.AddComponent<AudioSource>();
        music.AddComponent<Background_Sound_Control>();
        Scene.Tappable("B_Shop", -7, -4).AddComponent<B_Shop>().shop = Resources.Load<GameObject>("B_Main/c_shop");
    }

    /// <summary>
    /// xUnit makes a new instance per test, so each test gets and disposes its own scene.
    /// </summary>
    public void Dispose() { scene.Dispose(); }

    /// <summary>The digits a level number shows, left to right.</summary>
    static string Digits(string name)
    {
        // Sorting the children by x reads the digit sprites left to right, so sprites 1 and 0 give
        // "10".
        return string.Concat(GameObject.Find(name).transform.Cast<Transform>().OrderBy(t => t.position.x)
            .Select(t => t.GetComponent<SpriteRenderer>().sprite.name));
    }

    PlayerData Saved()
    {
        // Uses the key NewGame saved under, so asserts on the result check what was written to the
        // file and not only what is in memory.
        loader.LoadSave("SAVE_KEY", "");
        return loader.saveData;
    }

    [Fact]
    public void BShopOpensTheToyTabUnderTheCurrencyBarATabShowsItsItemsCancelAndCloseShutThem()
    {
        Tap("B_Shop");
        GameObject shop = GameObject.Find("c_shop(Clone)");
        Assert.Same(GameObject.Find("Currency(Clone)").transform, shop.transform.parent);
        Assert.True(GameObject.Find("bgm_store").GetComponent<AudioSource>().isPlaying);
        // The front tab sits at z 20 and the other at 25; the toy tab starts in front and tapping
        // c_coin swaps them.
        Assert.Equal(20, GameObject.Find("toy_items").transform.position.z);
        Assert.Equal(25, GameObject.Find("coin_items").transform.position.z);

        Tap("c_coin");
        Assert.Equal(20, GameObject.Find("coin_items").transform.position.z);
        Assert.Equal(25, GameObject.Find("toy_items").transform.position.z);
        Tap("c_coin_but1");
        // c_coin_but1 offers 1000 coins for 1 T coin, held in the controller as type 1, +1000 and
        // -1.
        Assert.Equal(new[] { "1000", "1" }, new[] { Text("Add_Text"), Text("Less_Text") });
        Assert.Equal(new[] { 1, 1000, -1 }, new[] { B_Coin_Control.instance.typevalue, B_Coin_Control.instance.addvalue, B_Coin_Control.instance.lessvalue });
        Tap("c_buy_message_cancle");
        Assert.Null(GameObject.Find("c_buy_message(Clone)"));
        // Cancel closes the dialog and leaves the starting 1000 coins and 10 T coins.
        Assert.Equal(new[] { 1000, 10 }, new[] { save.Coin, save.TCoin });

        Tap("c_shop_close");
        Assert.Null(GameObject.Find("c_shop(Clone)"));
        Assert.True(GameObject.Find("Background_Sound").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void EachTabTapPlaysTheClickThroughOneAudioSource()
    {
        Tap("B_Shop");
        foreach (string tab in new[] { "c_coin", "c_onigiri", "c_toy" }) Tap(tab);
        // Three taps play three times through a single AudioSource on the shop.
        Assert.Equal(new[] { 3 }, GameObject.Find("c_shop(Clone)").GetComponents<AudioSource>().Select(a => a.timesPlayed));
    }

    [Theory]
    [InlineData("c_coin", "c_coin_but2", 12000, 0)]
    [InlineData("c_onigiri", "c_onigiri_but3", 0, 120)]
    public void CoinsAndOnigiriAreBoughtWithTCoinsAtTheStorePriceAndSaved(string tab, string item, int coins, int onigiri)
    {
        Tap("B_Shop");
        Tap(tab);
        Tap(item);
        Assert.Equal("10", Text("Less_Text"));
        Tap("c_but_buy");
        Assert.Null(GameObject.Find("c_buy_message(Clone)"));
        // Each item costs all 10 T coins: the c_coin row ends at 13000 coins and 5 onigiri, the
        // onigiri row at 1000 coins and 125 onigiri.
        int[] expected = { 1000 + coins, 0, 5 + onigiri };
        Assert.Equal(expected, new[] { save.Coin, save.TCoin, save.Onigiri });
        Assert.Equal(expected, new[] { B_Coin_Control.instance.coin.value, B_Coin_Control.instance.tcoin.value, B_Coin_Control.instance.onigiri.value });
        PlayerData saved = Saved();
        Assert.Equal(expected, new[] { saved.Coin, saved.TCoin, saved.Onigiri });
    }

    [Fact]
    public void AThreeStarToyIsDrawnByTheLottoWeightsPaidSavedShownAndItsThirdDrawReachesGoal20()
    {
        // Every three-star role but type 11 gets a zero sample weight, so the draw must give type
        // 11.
        foreach (RoleValue role in Generator.GetLottoRoles(3)) if (role.typeId != 11) role.lottoSample = 0;
        save.TCoin = 25;
        // The count is kept encrypted under the player key; starting it at 2 makes this draw the
        // third, which the goal needs.
        PlayerPrefs.SetString("ToyCount", AES256Coder.AES256Encrypt(PlayerData.AESKey, "2"));
        string goals = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "goals.json"));
        // The goals are read from a data folder next to the test binaries.
        loader.goalList = JsonMapper.ToObject<GoalList>(goals).goalList;
        new GameObject("AlertStack").AddComponent<AlertStack>();

        Tap("B_Shop");
        Tap("c_toy_but3");
        // The toy costs 25 T coins, exactly the balance set above, which must end at 0.
        Assert.Equal("25", Text("Less_Text"));
        Tap("c_but_buy");
        Assert.Equal(0, save.TCoin);
        Assert.Equal(11, save.GetSolderList().Last().SoldierType);
        Assert.False(GameObject.Find("bgm_store").GetComponent<AudioSource>().isPlaying);
        Assert.True(GameObject.Find("bgm_lotto").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("3", AES256Coder.AES256Decrypt(PlayerData.AESKey, PlayerPrefs.GetString("ToyCount")));
        Assert.Contains("goal20", AES256Coder.AES256Decrypt(PlayerData.AESKey, PlayerPrefs.GetString("Goal")));
        Assert.Equal("Draw three stars from the toy machine 3 times", Text("bonusAlert(Clone)/Text"));
        Tap("OK");

        // The machine plays its j_loto animation and shows toy 11 with a message; closing the
        // message removes both and brings the store music back.
        Tap("j_toy_but");
        Assert.Contains("play:j_loto", GameObject.Find("j_loto(Clone)").GetComponent<Animator>().calls);
        Assert.NotNull(GameObject.Find("j_toy11(Clone)/j_message(Clone)"));
        Tap("j_loto_message_but");
        Assert.Null(GameObject.Find("j_loto(Clone)"));
        Assert.Null(GameObject.Find("j_toy11(Clone)"));
        Assert.True(GameObject.Find("bgm_store").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(11, Saved().GetSolderList().Last().SoldierType);
    }

    [Theory]
    [InlineData("c_coin_bear1", "bear_speed_num", "EnergyGenSpeedLevel")]
    [InlineData("c_coin_bear2", "bear_max_num", "EnergyMaxLevel")]
    [InlineData("c_coin_bear3", "tower_att_num", "ArcherTowerLevel")]
    [InlineData("c_coin_bear4", "tower_level_num", "TowerHPLevel")]
    public void AnUpgradeIsPaidInCoinsRaisesItsLevelRedrawsAndSaves(string button, string number, string level)
    {
        Tap("B_Shop");
        Tap("c_bear");
        Assert.Equal("1", Digits(number));
        Tap(button);
        // From level 1 an upgrade costs 500 coins, leaving 500 of 1000; the button's price then
        // shows 1000 for the next level.
        Assert.Equal("500", Text("Less_Text"));
        Tap("c_buy_bear");
        Assert.Null(GameObject.Find("c_bear_message(Clone)"));
        Assert.Equal(500, save.Coin);
        // The level is read by field name, so each row's third value must match a PlayerData
        // field.
        Assert.Equal(2, (int)typeof(PlayerData).GetField(level).GetValue(save));
        Assert.Equal("2", Digits(number));
        Assert.Equal(1000, GameObject.Find(button).GetComponentInChildren<IntForImage>().value);
        Assert.Equal(2, (int)typeof(PlayerData).GetField(level).GetValue(Saved()));
    }

    [Theory]
    [InlineData("c_toy", "c_toy_but3", "c_but_buy", "T coin is not enough..")]
    [InlineData("c_bear", "c_coin_bear2", "c_buy_bear", "Bronze Coin is not enough..")]
    public void TooLittleMoneyTakesNothingAndSaysSo(string tab, string item, string buy, string message)
    {
        // 499 is one coin short of a 500 upgrade, and the 10 T coins are short of the 25-coin toy.
        save.Coin = 499;
        int soldiers = save.GetSolderList().Count;
        Tap("B_Shop");
        Tap(tab);
        Tap(item);
        Tap(buy);
        Assert.Equal(message, Text("messageAlert(Clone)/Text"));
        // EnergyMaxLevel staying at 1 is the level the c_coin_bear2 row would otherwise have
        // raised.
        Assert.Equal(new[] { 499, 10, 1 }, new[] { save.Coin, save.TCoin, save.EnergyMaxLevel });
        Assert.Equal(soldiers, save.GetSolderList().Count);
        Assert.Null(GameObject.Find(buy));
    }

    [Fact]
    public void AnUpgradeBoughtToLevel10ShowsMaxAndOpensNoMoreDialogs()
    {
        // The step from 9 to 10 is charged in T coins, 20 of them, shown with the t_coin image;
        // coins stay at 1000.
        save.EnergyMaxLevel = 9;
        save.TCoin = 20;
        Tap("B_Shop");
        Tap("c_bear");
        Tap("c_coin_bear2");
        Assert.Equal("20", Text("Less_Text"));
        Assert.Equal("t_coin", GameObject.Find("c_bear_message(Clone)/image").GetComponent<SpriteRenderer>().sprite.name);
        Tap("c_buy_bear");
        Assert.Equal(new[] { 10, 0, 1000 }, new[] { save.EnergyMaxLevel, save.TCoin, save.Coin });
        Assert.Equal("10", Digits("bear_max_num"));
        GameObject button = GameObject.Find("c_coin_bear2");
        // At level 10 the button shows the max sprite, its price object is gone, and tapping it
        // opens no dialog.
        Assert.Equal("max", button.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(GameObject.Find("c_coin_bear2_price"));
        Tap("c_coin_bear2");
        Assert.Null(GameObject.Find("c_bear_message(Clone)"));
    }
}
