/*
 * Builds the pieces of the B_Main screen by hand on top of a signed-in new game and checks the
 * currency bar, the team, the onigiri refill, the daily, rate, fan-page and new-year bonuses, the
 * screen's buttons, and the treasure box with runes and news. The constructor makes the save with
 * the key SAVE_KEY and reads the goal texts from data/goals.json. save aliases loader.saveData, so
 * changes made by the screen's components show in it at once, while Saved reads the file again to
 * prove a change was written. The worked totals below add to a new game's 10 TCoin, 1000 coins and
 * 5 onigiri.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

/// <summary>The main screen (B_Main) after a new game as "p1": the tests make the scene's objects.</summary>
public class MainScreenTests : IDisposable
{
    const string RatePage = "http://game.example/app/app_refer.do?method=doReferMobile";
    readonly Scene scene = new Scene();
    readonly GameLoader loader;
    readonly PlayerData save;
    readonly string today = DateTime.Now.ToString("yyyyMMdd");

    public MainScreenTests()
    {
        loader = Scene.SignIn();
        loader.NewGame("SAVE_KEY", "");
        // The goal texts come from the data file so the goal alerts can show their sentences, such
        // as the one for goal03.
        loader.goalList = JsonMapper.ToObject<GoalList>(File.ReadAllText(DataFile("goals.json"))).goalList;
        save = loader.saveData;
    }

    public void Dispose()
    {
        scene.Dispose();
    }

    static string DataFile(string name) { return Path.Combine(AppContext.BaseDirectory, "data", name); }
    /// <summary>
    /// The encrypted preferences lastTime, timeLeft, Goal and ShareCount are written and read back
    /// with PlayerData.AESKey, the key the game's values decrypt with.
    /// </summary>
    static string Encrypt(string text) { return AES256Coder.AES256Encrypt(PlayerData.AESKey, text); }
    static string Decrypt(string text) { return AES256Coder.AES256Decrypt(PlayerData.AESKey, text); }
    static PlayerData Saved() { return DataLoader.LoadSaveData("SAVE_KEY", ""); }
    /// <summary>
    /// Ten sprites named 0 to 9, so the number a digit row shows can be read back from the sprite
    /// names.
    /// </summary>
    static Sprite[] Digits() { return Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray(); }

    /// <summary>The number a row of digit sprites shows: its first digit object is the last digit.</summary>
    static string Shown(string row)
    {
        // Reverses the child order before joining the sprite names: children showing 0 then 1 read
        // as 10.
        return string.Concat(GameObject.Find(row).transform.Cast<Transform>().Reverse().Select(t => t.GetComponent<SpriteRenderer>().sprite.name));
    }

    /// <summary>The alert stack, the currency bar and the onigiri timer with its counters; their Start runs the arrival bonuses.</summary>
    static GameObject[] Arrive()
    {
        // The alert stack is made first because the arrival bonuses push their alerts into it.
        new GameObject("AlertStack").AddComponent<AlertStack>();
        Scene.Currency();
        new GameObject("min").AddComponent<IntForImage_Time>().numTexture = Digits();
        new GameObject("sec").AddComponent<IntForImage_Time>().numTexture = Digits();
        new GameObject("b_Colon");
        new GameObject("onigiricount").AddComponent<IntForImage>().numTexture = Digits();
        // Five onigiri slots; a slot counts as filled when its SpriteRenderer has a sprite, which
        // is how the refill test counts them.
        GameObject[] slots = Enumerable.Range(1, 5).Select(i => new GameObject("b_onigiri_" + i, typeof(SpriteRenderer))).ToArray();
        var time = new GameObject("B_Main_Time").AddComponent<B_Main_Time>();
        time.b_onigiri_1 = slots[0];
        time.b_onigiri_2 = slots[1];
        time.b_onigiri_3 = slots[2];
        time.b_onigiri_4 = slots[3];
        time.b_onigiri_5 = slots[4];
        time.onigiri_image = new Sprite { name = "onigiri" };
        // Two frames let every component made here start, so the bonuses and the refill run before
        // the caller looks.
        Engine.Run(2);
        return slots;
    }

    /// <summary>The treasure box on its canvas: the list with its mask, and the close button wired to TreasureBox.Close.</summary>
    static TreasureList TreasureBox()
    {
        new GameObject("AlertStack").AddComponent<AlertStack>();
        var box = new GameObject("TreasureBox", typeof(TreasureBox));
        box.transform.SetParent(new GameObject("Canvas", typeof(Canvas)).transform);
        var mask = new GameObject("clickMask");
        // The click mask starts hidden; the rune test expects it shown while a box's message is
        // open and hidden again after Claim.
        mask.SetActive(false);
        mask.transform.SetParent(box.transform);
        var listObject = new GameObject("TreasureList", typeof(Image));
        listObject.transform.SetParent(box.transform);
        listObject.transform.localPosition = new Vector3(0, 3, 0);
        var list = listObject.AddComponent<TreasureList>();
        list.box = new Sprite { name = "box" };
        list.news = new Sprite { name = "news" };
        list.rdNews = new Sprite { name = "rdNews" };
        list.boxOpen = new Sprite { name = "boxOpen" };
        list.clickMask = mask;
        list.maskImage = listObject.GetComponent<Image>();
        GameObject close = Scene.Tappable("Close", 5, 3);
        close.transform.SetParent(box.transform);
        var button = close.AddComponent<Button>();
        button.onClickTarget = box;
        button.onClickMethod = "Close";
        Engine.Run(2);
        return list;
    }

    static string CellSprite() { return GameObject.Find("boxCell(Clone)").GetComponent<Image>().sprite.name; }

    void LoadNews()
    {
        loader.newsList = new NewsList();
        loader.newsList.UpdateNews(JsonMapper.ToObject<Dictionary<string, List<NewsForm>>>(File.ReadAllText(DataFile("news.json")))["en"]);
    }

    [Fact]
    public void TheCurrencyBarShowsTheSavesCoinsTCoinsAndOnigiri()
    {
        save.Coin = 1234;
        save.TCoin = 56;
        save.Onigiri = 3;
        B_Coin_Control bar = Scene.Currency();
        Assert.Equal(new[] { 1234, 56, 3 }, new[] { bar.coin.value, bar.tcoin.value, bar.onigiri.value });
    }

    [Fact]
    public void BTeamPutsEachPartySoldierAtItsSlotWithItsLevelAndDropsTheEmptySlotsBadges()
    {
        // Two soldiers of types 2 and 3, the second at level 7. The party puts type 3 in slot 0
        // and type 2 in slot 2, leaving slots 1, 3 and 4 empty.
        var soldiers = new List<Soldier> { new Soldier(2), new Soldier(3) };
        soldiers[1].Level = 7;
        save.SetSoldierList(soldiers);
        save.SaveParty(new[] { soldiers[1], null, soldiers[0], null, null });
        var team = new GameObject("B_Team").AddComponent<B_Team>();
        team.members = Scene.Soldiers();
        team.lvs = Enumerable.Range(0, 5).Select(i => new GameObject("lv" + i)).ToArray();
        team.lvTexts = team.lvs.Select(lv => new GameObject("lvText", typeof(IntForImage))).ToArray();
        for (int i = 0; i < 5; i++) team.lvTexts[i].transform.SetParent(team.lvs[i].transform);
        Engine.Run(2);
        // Each slot has its own place: the type 3 soldier, made as j_toy03, stands at slot 0's
        // position and the type 2 soldier at slot 2's.
        Assert.Equal(new Vector3(0, -1.1f, 90), GameObject.Find("j_toy03(Clone)").transform.position);
        Assert.Equal(new Vector3(2.4f, -0.6f, 95), GameObject.Find("j_toy02(Clone)").transform.position);
        Assert.Equal(7, GameObject.Find("lv0/lvText").GetComponent<IntForImage>().value);
        Assert.Equal(1, GameObject.Find("lv2/lvText").GetComponent<IntForImage>().value);
        // Only the filled slots keep their level badge; lv1, lv3 and lv4 are gone.
        Assert.Equal(new[] { "lv0", "lv2" }, Enumerable.Range(0, 5).Select(i => "lv" + i).Where(n => GameObject.Find(n) != null));
    }

    /// <summary>
    /// Case one traced: the 850 s left on the running countdown end at 850 s away, taking onigiri
    /// from 2 to 3. Another 899 s give 4 at 1749 s, and the last 251 s start the next countdown.
    /// </summary>
    [Theory]
    [InlineData(2, 2000, 850, 0, 4, "10")] // two periods away and 251 s into the next: 648 s, 10 minutes, left
    [InlineData(3, 10000, 899, 0, 5, "5")] // never more than 5: the count shows instead of the countdown
    [InlineData(4, 0, 3, 5, 5, "5")] // the countdown ends while the screen is open
    public void OnigiriRefillOneEvery899SecondsCountingTheTimeTheGameWasClosed(int onigiri, int secondsAway, int secondsLeft, float secondsOpen, int expected, string shown)
    {
        save.Onigiri = onigiri;
        // The time of leaving is stored encrypted as yyyyMMddHHmmss, secondsAway before now, with
        // the countdown's remaining seconds beside it.
        PlayerPrefs.SetString("lastTime", Encrypt(DateTime.Now.AddSeconds(-secondsAway).ToString("yyyyMMddHHmmss")));
        PlayerPrefs.SetString("timeLeft", Encrypt(secondsLeft.ToString()));
        GameObject[] slots = Arrive();
        Engine.RunFor(secondsOpen);
        Assert.Equal(expected, save.Onigiri);
        Assert.Equal(expected, Saved().Onigiri);
        Assert.Equal(expected, slots.Count(s => s.GetComponent<SpriteRenderer>().sprite != null));
        // Reads the minute row while a countdown runs and the count row once 5 is reached.
        Assert.Equal(shown, Shown(expected < 5 ? "min" : "onigiricount"));
    }

    [Fact]
    public void OnTheReturnToTheGameTheOnigiriRefillCountsTheTimeAway()
    {
        save.Onigiri = 2;
        PlayerPrefs.SetString("lastTime", Encrypt(DateTime.Now.ToString("yyyyMMddHHmmss")));
        PlayerPrefs.SetString("timeLeft", Encrypt("899"));
        Arrive();
        Engine.Pause(true);
        // Away for 1800 s: the stored timestamp is that much older on the return.
        PlayerPrefs.SetString("lastTime", Encrypt(DateTime.Now.AddSeconds(-1800).ToString("yyyyMMddHHmmss")));
        // On resume the 1800 s away are counted: the first 899 refill 2 to 3, the next 899 give 4,
        // and the last 2 s count toward the one after.
        Engine.Pause(false);
        Assert.Equal(4, Saved().Onigiri);
    }

    [Theory]
    [InlineData(null, 0, 1, 1, "1")] // the first start
    [InlineData(1, 6, 3, 7, "3")] // the seventh day in a row
    [InlineData(1, 7, 1, 8, "1")] // the eighth starts the week again
    [InlineData(2, 4, 1, 1, "1")] // a day skipped: the count starts again
    [InlineData(0, 3, 0, 3, null)] // a second start on the same day
    public void TheLoginBonusPaysOneTCoinADayAndThreeOnTheSeventhDayInARowAndTheBarShowsIt(int? daysSinceLogin, int loginCount, int bonus, int loginCountAfter, string shown)
    {
        // lastLogin is kept as plain yyyyMMdd, not encrypted; without a value the start counts as
        // the first.
        if (daysSinceLogin.HasValue) PlayerPrefs.SetString("lastLogin", DateTime.Now.AddDays(-daysSinceLogin.Value).ToString("yyyyMMdd"));
        PlayerPrefs.SetInt("loginCount", loginCount);
        // Rated = 1 keeps the rate alert away; the rate test shows that, without it, that alert
        // comes after the login bonus.
        PlayerPrefs.SetInt("Rated", 1);
        Arrive();
        // The new game's 10 TCoin plus the day's bonus: the seventh day in a row gives 13, and a
        // second start on the same day stays at 10.
        Assert.Equal(10 + bonus, save.TCoin);
        Assert.Equal(10 + bonus, Saved().TCoin);
        Assert.Equal(10 + bonus, B_Coin_Control.instance.tcoin.value);   // the bar started first
        Assert.Equal(loginCountAfter, PlayerPrefs.GetInt("loginCount"));
        Assert.Equal(today, PlayerPrefs.GetString("lastLogin"));
        GameObject alert = GameObject.Find("loginBonusAlert(Clone)/Text");
        Assert.Equal(shown, alert == null ? null : alert.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ClosingTheSeventhDaysLoginBonusReachesTheLoginGoalWhoseAlertComesNext()
    {
        PlayerPrefs.SetString("lastLogin", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
        PlayerPrefs.SetInt("loginCount", 6);
        PlayerPrefs.SetInt("Rated", 1);
        Arrive();
        Assert.False(PlayerPrefs.HasKey("Goal"));
        Tap("LoginBonusOk");
        Assert.Null(GameObject.Find("loginBonusAlert(Clone)"));
        // Reached goals are kept in Goal as an encrypted, comma-led list of codes, recorded only
        // once the bonus alert is closed.
        Assert.Equal(",goal03", Decrypt(PlayerPrefs.GetString("Goal")));
        Assert.Equal("Log in 7 days in a row", Text("bonusAlert(Clone)/Text"));
        Tap("OK");
        Assert.Null(GameObject.Find("bonusAlert(Clone)"));
    }

    [Theory]
    [InlineData("RateYes", 5, 1)]
    [InlineData("RateNo", 0, 0)]
    public void TheRateAlertWaitsForTheLoginBonusThenPaysForARatingOrCloses(string button, int pay, int rated)
    {
        // Counting the URLs opened so far lets the check see only what this test opens.
        // SingleOrDefault gives null when none was opened and throws on two.
        int urls = Application.openedUrls.Count;
        Arrive();
        // No lastLogin is set, so the first-start bonus of 1 shows first and the rate alert waits
        // behind it.
        Assert.Null(GameObject.Find("RateAlert(Clone)"));
        Tap("LoginBonusOk");
        Tap(button);
        Assert.Null(GameObject.Find("RateAlert(Clone)"));
        // 10 + 1 from the login bonus, plus 5 for RateYes, gives 16; RateNo leaves 11. lastLoginR
        // becomes today with either button.
        Assert.Equal(11 + pay, save.TCoin);
        Assert.Equal(rated, PlayerPrefs.GetInt("Rated"));
        Assert.Equal(today, PlayerPrefs.GetString("lastLoginR"));
        Assert.Equal(pay > 0 ? RatePage : null, Application.openedUrls.Skip(urls).SingleOrDefault());
    }

    [Fact]
    public void AFanOfTheGamesFacebookPageGetsFiveTCoinsOnce()
    {
        scene.Profile("{\"id\":\"5001\",\"name\":\"Ann\",\"likes\":{\"data\":[{\"id\":\"454545138015272\",\"name\":\"Fan page\"}]}}");
        // The profile's likes include the page id the fan check looks for once signed in with
        // user_likes.
        FB.Login("user_likes", null);
        loader.fbForm.isFB = true;
        // lastLogin is today and Rated is set, so neither the daily bonus nor the rate alert
        // shows, and the alert holds the fan bonus alone: 10 + 5 = 15.
        PlayerPrefs.SetString("lastLogin", today);
        PlayerPrefs.SetInt("Rated", 1);
        Arrive();
        Assert.Equal("5", Text("loginBonusAlert(Clone)/Text"));
        Assert.Equal("d_window_l", GameObject.Find("loginBonusAlert(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(15, save.TCoin);
        Assert.Equal(15, B_Coin_Control.instance.tcoin.value);
        Assert.True(save.CheckFanPageFinished("454545138015272"));
        // Coming back to B_Main must not pay the fan bonus again, since the page is recorded as
        // done.
        Application.LoadLevel("B_Main");
        Engine.Run(1);
        Arrive();
        Assert.Null(GameObject.Find("loginBonusAlert(Clone)"));
        Assert.Equal(15, save.TCoin);
    }

    [Theory]
    [InlineData("NewYearInvite", "i_message")]
    [InlineData("NewYearClose", "")]
    public void TheNewYearAlertGivesThreeTCoinsAFriendThenInvitesOrCloses(string button, string level)
    {
        loader.fbForm.isFB = true;
        // Two friends, so the alert pays 3 × 2 = 6 TCoin and the total reaches 10 + 6 = 16.
        loader.friendsList = new List<FriendsListForm> { new FriendsListForm(), new FriendsListForm() };
        PlayerPrefs.SetString("lastLogin", today);
        PlayerPrefs.SetInt("Rated", 1);
        Arrive();
        Assert.False(PlayerPrefs.HasKey("newYearBonus")); // only from 18 to 24 February 2015
        GameObject alert = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("X_Login/NewYearBonus/NewYearBonusAlert"), new Vector3(0, 0, 5), Quaternion.identity);
        GameObject gone = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("BonusAlert/bonusAlert"));
        AlertStack.instance.PushAlertIn(gone);
        UnityEngine.Object.DestroyImmediate(gone); // a queued alert gone before its turn does not hold up the next
        AlertStack.instance.PushAlertIn(alert);
        Engine.Run(3);
        Assert.Equal("6", Text("NewYearBonusAlert(Clone)/Text"));
        Assert.Equal(16, save.TCoin);
        Tap(button);
        Assert.Null(GameObject.Find("NewYearBonusAlert(Clone)"));
        // Invite loads the message scene; Close loads nothing, leaving the empty level name the
        // test scene starts with.
        Assert.Equal(level, Application.loadedLevelName);
    }

    /// <summary>The main screen's buttons in a row; the upgrade dialog is its prefab.</summary>
    static void Buttons()
    {
        // Each button sits at its own x on the row at y −4, so a tap reaches only that button.
        Scene.Tappable("B_Strat", -6, -4).AddComponent<B_Strat>();
        Scene.Tappable("B_MyTeam", -3, -4).AddComponent<B_MyTeam>();
        Scene.Tappable("C_Invite", 0, -4).AddComponent<C_Invite>().message = Resources.Load<GameObject>("B_Main/fbMessage");
        Scene.Tappable("B_Website", 6, -4).AddComponent<B_Website>();
        Scene.Tappable("B_Ohbear_Updrade", 3, -4).AddComponent<B_Ohbear_Updrade>().message = Resources.Load<GameObject>("B_Main/upgrade");
        Engine.Run(1);
    }

    [Theory]
    [InlineData("B_Strat", false, "Map", null)]
    [InlineData("B_MyTeam", false, "k_team", null)]
    [InlineData("C_Invite", true, "i_message", null)]
    [InlineData("B_Website", false, "", "http://www.game-portal.example")]
    public void AMainScreenButtonLoadsItsSceneOrOpensItsPage(string button, bool isFB, string level, string url)
    {
        // C_Invite goes to the message scene only with Facebook; the dialog test shows that
        // without it a message dialog opens instead.
        loader.fbForm.isFB = isFB;
        Buttons();
        int urls = Application.openedUrls.Count;
        Tap(button);
        Assert.Equal(level, Application.loadedLevelName);
        Assert.Equal(url, Application.openedUrls.Skip(urls).SingleOrDefault());
    }

    [Theory]
    [InlineData("C_Invite", "fbMessage(Clone)", "MessageOK")] // without Facebook the invite is a message
    [InlineData("C_Invite", "fbMessage(Clone)", "MessageCancel")]
    [InlineData("B_Ohbear_Updrade", "upgrade(Clone)", "UpgradeCancel")]
    public void ADialogButtonOpensItsDialogAndTheDialogsButtonClosesIt(string button, string dialog, string close)
    {
        Buttons();
        Tap(button);
        Assert.NotNull(GameObject.Find(dialog));
        Tap(close);
        Assert.Null(GameObject.Find(dialog));
        Assert.Equal("", Application.loadedLevelName);
    }

    [Fact]
    public void ARuneFromTheTreasureBoxGoesToTheItemsAndTheSeventhRuneReachesGoal10()
    {
        // Runes 1 to 6 are already held, so the seventh from the box completes the set.
        for (int i = 1; i <= 6; i++) save.AddItem(i);
        save.AddTreasure(new Treasure(1, 7));
        TreasureList list = TreasureBox();
        Assert.Equal("box", CellSprite());
        Tap("boxCell(Clone)");
        Assert.Equal("boxOpen", CellSprite());
        Assert.True(list.clickMask.activeSelf);
        Assert.Equal("rune7", GameObject.Find("f_message(Clone)/stone").GetComponent<SpriteRenderer>().sprite.name);
        Tap("Claim");
        Assert.Null(GameObject.Find("f_message(Clone)"));
        Assert.Null(GameObject.Find("boxCell(Clone)"));
        Assert.False(list.clickMask.activeSelf);
        // Claiming moves the rune into the items as one of item 7, removes the treasure and
        // records goal10.
        Assert.Equal(1, Saved().GetItem(7));
        Assert.Empty(Saved().GetTreasureList());
        Assert.Equal(",goal10", Decrypt(PlayerPrefs.GetString("Goal")));
        Assert.Equal("Collect all 7 runes", Text("bonusAlert(Clone)/Text"));
    }

    [Fact]
    public void AReelOpensToItsNewsWhoseReadAndLinkRewardsPayOnceAndCloseShutsTheDetailThenTheBox()
    {
        LoadNews();
        save.AddTreasure(new Treasure(2, 101));
        B_Coin_Control bar = Scene.Currency();
        TreasureList list = TreasureBox();
        Tap("boxCell(Clone)");
        // The first tap opens the box and saves that; the second tap opens the news detail.
        Assert.True(Saved().GetTreasureList()[0].isOpen);
        Assert.Equal("news", CellSprite());
        Tap("boxCell(Clone)");
        Assert.Equal("Welcome to the bear valley", GameObject.Find("newsDetail(Clone)/Title").GetComponent<Text>().text);
        // The list's mask image is off while the detail shows and back on when the detail closes.
        Assert.False(list.maskImage.enabled);
        NewsDetail detail = NewsDetail.instance;
        Assert.Equal(new[] { "bCoin 100", "onigiri 1", "tCoin 1" },
            new[] { detail.read, detail.go, detail.share }.Select(b => b.awardType.sprite.name + " " + b.number.number));
        // Each reward is tapped twice to check that it pays once. Read adds 100 coins, taking 1000
        // to 1100, and go adds one onigiri, taking 5 to 6, while share stays unpaid.
        Tap("read");
        Tap("read");
        int urls = Application.openedUrls.Count;
        Tap("go");
        Tap("go");
        Assert.Equal(new[] { 1100, 6 }, new[] { bar.coin.value, bar.onigiri.value });
        Assert.Equal(new[] { 1100, 6 }, new[] { save.Coin, save.Onigiri });
        Assert.True(Saved().GetTreasureList()[0].isRead);
        Assert.Equal("rdNews", CellSprite());
        Assert.True(detail.read.received.activeSelf && detail.go.received.activeSelf && !detail.share.received.activeSelf);
        Assert.True(loader.GetNewsInfo(101).newsRdFinish && loader.GetNewsInfo(101).newsUrlFinish);
        // Unlike the pay, the link opens on each tap: two taps give two openings of the news URL.
        Assert.Equal(2, Application.openedUrls.Skip(urls).Count(u => u == loader.GetNewsInfo(101).newsUrl));
        // The first Close shuts only the detail; the second shuts the box.
        Tap("Close");
        Assert.Null(GameObject.Find("newsDetail(Clone)"));
        Assert.True(list.maskImage.enabled);
        Tap("Close");
        Assert.Null(GameObject.Find("TreasureBox"));
    }

    [Theory]
    [InlineData(true, 99, 1)] // the hundredth rewarded share reaches goal09
    [InlineData(false, 0, 0)] // without Facebook only the message shows
    public void ShareNeedsFacebookPaysOnceAndCountsTheSharesTowardGoal09(bool isFB, int shares, int pay)
    {
        loader.fbForm.isFB = isFB;
        // 99 earlier shares: the one paid share makes it 100 and reaches goal09. Without Facebook
        // the count stays 0 and no goal is set.
        PlayerPrefs.SetString("ShareCount", Encrypt(shares.ToString()));
        LoadNews();
        save.AddTreasure(new Treasure(2, 101) { isOpen = true });
        Scene.Currency();
        TreasureBox();
        Tap("boxCell(Clone)");
        // Share is tapped twice. With Facebook it pays 1 TCoin once, 10 to 11; without it only the
        // Facebook message opens.
        Tap("share");
        Tap("share");
        Assert.Equal(10 + pay, save.TCoin);
        Assert.Equal(isFB, loader.GetNewsInfo(101).newsFbFinish);
        Assert.Equal((shares + pay).ToString(), Decrypt(PlayerPrefs.GetString("ShareCount")));
        Assert.Equal(isFB, PlayerPrefs.HasKey("Goal") && Decrypt(PlayerPrefs.GetString("Goal")) == ",goal09");
        Assert.Equal(!isFB, GameObject.Find("fbMessage(Clone)") != null);
    }
}
