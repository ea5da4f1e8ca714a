/*
 * Tests of the treasure and news screen against the save, the news list from data/news.json and
 * the currency bar. The constructor starts a new game, loads the "en" news and resets the static
 * Facebook post count. Each test then calls Open, which adds treasures to the save before the
 * strip exists. Taps run frames, and Engine.RunFor moves time for the page's countdown. ClaimTwice
 * checks that a reward is paid once, shown on the bar and the page, and kept in both the save and
 * p1newsList.txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// The F screen: the strip of the save's treasures and the news page with its read, link and share
/// rewards. The test makes the scene's objects: the strip, the close button and the currency bar.
/// </summary>
public class NewsScreenTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test. Field initializers run in order, so the Scene
    /// and its empty data folder exist before SignIn.
    /// </summary>
    readonly Scene scene = new Scene();
    readonly GameLoader loader = Scene.SignIn();
    readonly B_Coin_Control bar;
    F_Treasues_List strip;

    public NewsScreenTests()
    {
        loader.NewGame("SAVE_KEY", "");
        // JsonMapper turns the "en" section back into text so it can be mapped to a list of
        // NewsForm.
        JsonData news = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "news.json")))["en"];
        loader.newsList = new NewsList();
        loader.newsList.UpdateNews(JsonMapper.ToObject<List<NewsForm>>(news.ToJson()));
        bar = Scene.Currency();
        // FB.posts is static and survives from one test to the next, so it is zeroed before the
        // share test counts posts.
        FB.posts = 0;
    }

    public void Dispose() { scene.Dispose(); }

    /// <summary>The scene's objects.</summary>
    void Open(params Treasure[] treasures)
    {
        // The strip reads the saved treasure list when it starts, so treasures must be added
        // first. One added later shows only after a refill.
        foreach (Treasure t in treasures) loader.saveData.AddTreasure(t);
        var list = new GameObject("f_treasues_list");
        // The strip lays its first item at x -4 and each next one 2 further along.
        list.transform.position = new Vector3(-4, 2, 0);
        strip = list.AddComponent<F_Treasues_List>();
        strip.f__treasues = Resources.Load<GameObject>("F_Treasure/f__treasues");
        Scene.Tappable("f_close", -7, -4).AddComponent<F_Close>();
        Engine.Run(2);
    }

    /// <summary>A news item already opened and read: its page needs no countdown.</summary>
    Treasure ReadNews(int id)
    {
        // Type 2 treasures are news items whose id is the news id. Type 1 treasures, as used in
        // the rune test, show a stone message instead.
        loader.SetNewsReaded(id);
        return new Treasure(2, id) { isOpen = true, isRead = true };
    }

    GameObject Item(int i) { return strip.transform.GetChild(i).gameObject; }

    NewsForm SavedNews(int id)
    {
        // The news flags are read from the file the game writes. The "p1" prefix comes from the
        // signed-in id.
        using (Stream s = File.OpenRead(Path.Combine(scene.dataPath, "p1newsList.txt")))
            return ProtoBuf.Serializer.Deserialize<NewsList>(s).GetNewsInfo(id);
    }

    /// <summary>Taps the reward's button twice: it is paid once, shown on the bar, covered, and its flag and the pay are saved.</summary>
    void ClaimTwice(string reward, int paid, Func<PlayerData, int> money, IntForImage shown, Func<NewsForm, bool> claimed)
    {
        Tap("f_" + reward + "_but");
        // The second tap must pay nothing, so both totals must equal a single payment.
        Tap("f_" + reward + "_but");
        Assert.Equal(new[] { paid, paid }, new[] { money(loader.saveData), shown.value });
        // A z of -4 brings the cover in front of the claimed button.
        Assert.Equal(-4f, GameObject.Find("f_" + reward + "_cover").transform.localPosition.z);
        Assert.True(claimed(SavedNews(101)));
        // Reading the save back from disk shows the payment was written, not just held in memory.
        Assert.Equal(paid, money(DataLoader.LoadSaveData("SAVE_KEY", "")));
    }

    [Fact]
    public void TheStripShowsTheSavesTreasuresWhenTheScreenStarts()
    {
        // These are an unopened news item, a rune and a read news item, kept in the save's order.
        Open(new Treasure(2, 101), new Treasure(1, 3), ReadNews(102));
        List<Treasure> saved = loader.saveData.GetTreasureList();
        Assert.Equal(3, strip.transform.childCount);
        for (int i = 0; i < 3; i++)
        {
            Assert.Same(saved[i], Item(i).GetComponent<F_Treasues_Prefab>().treasure);
            Assert.Equal(-4 + 2 * i, Item(i).transform.position.x);
        }
        // The unopened item has no sprite, while the read one shows f_news_read.
        Assert.Null(Item(0).GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("f_news_read", Item(2).GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void ARuneShowsItsStoneMessage()
    {
        Open(new Treasure(1, 3));
        Tap(Item(0));
        Assert.Equal("f_stone3", GameObject.Find("f_stone_message(Clone)/e_stone").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("f_treasues_open", Item(0).GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void ANewsItemOpensThenItsPageCountsDownTenSecondsBeforeTheReadRewardIsPaidOnce()
    {
        Open(new Treasure(2, 101));
        // The first tap only opens the item and saves isOpen. It shows no page.
        Tap(Item(0));
        Assert.Null(GameObject.Find("f_second(Clone)"));
        Assert.True(DataLoader.LoadSaveData("SAVE_KEY", "").GetTreasureList()[0].isOpen);
        Tap(Item(0));
        Assert.Contains("play:f_second_open", GameObject.Find("f_second(Clone)").GetComponent<Animator>().calls);
        Assert.Equal("Welcome to the bear valley", GameObject.Find("f_title").GetComponent<TextMesh>().text);
        // Amounts and sprite names come from news 101 in news.json.
        Assert.Equal(new[] { 100, 1, 1 }, new[] { "f_read_num", "f_forword_num", "f_share_num" }.Select(n => GameObject.Find(n).GetComponent<IntForImage>().value));
        Assert.Equal(new[] { "f_coin", "f_onigiri", "f_t_coin" }, new[] { "f_read_type", "f_forword_type", "f_share_type" }.Select(n => GameObject.Find(n).GetComponent<SpriteRenderer>().sprite.name));
        // After 9 of the 10 seconds the read button pays nothing, so coin stays at 1000.
        Engine.RunFor(9);
        Tap("f_read_but");
        Assert.Equal(1000, loader.saveData.Coin);
        // By 11 seconds the timer shows 0, and the claim adds 100 for 1100.
        Engine.RunFor(2);
        Assert.Equal("f_num0", GameObject.Find("f_time_num").GetComponent<SpriteRenderer>().sprite.name);
        ClaimTwice("read", 1100, d => d.Coin, bar.coin, n => n.newsRdFinish);
        Assert.True(DataLoader.LoadSaveData("SAVE_KEY", "").GetTreasureList()[0].isRead);
    }

    [Fact]
    public void TheLinkRewardIsPaidOnceAndTheLinkOpensOnEveryTap()
    {
        Open(ReadNews(101));
        string url = loader.GetNewsInfo(101).newsUrl;
        // Earlier opens of the same link are counted first, so only the two taps below are
        // checked.
        int opened = Application.openedUrls.Count(u => u == url);
        Tap(Item(0));
        Engine.RunFor(1.5f);
        // The Onigiri start of 5 plus the single payment of 1 gives 6.
        ClaimTwice("forword", 6, d => d.Onigiri, bar.onigiri, n => n.newsUrlFinish);
        Assert.Equal(opened + 2, Application.openedUrls.Count(u => u == url));
    }

    [Fact]
    public void TheShareRewardNeedsFacebookIsPaidOnceAndEachShareIsPosted()
    {
        Open(ReadNews(101));
        Tap(Item(0));
        Engine.RunFor(1.5f);
        // Without Facebook the share button brings up a message. Confirming it pays nothing and
        // posts nothing, so TCoin stays at 10.
        Tap("f_share_but");
        Assert.NotNull(GameObject.Find("f_fb_message(Clone)"));
        Tap("f_fb_ok");
        Assert.Equal(new[] { 10, 0 }, new[] { loader.saveData.TCoin, FB.posts });

        loader.fbForm.isFB = true;
        // Signed in, the share pays 1 once (10 to 11) but still posts on each tap.
        ClaimTwice("share", 11, d => d.TCoin, bar.tcoin, n => n.newsFbFinish);
        Assert.Equal(2, FB.posts);
        // The counter kept encrypted in PlayerPrefs reads 1 after two posts.
        Assert.Equal("1", AES256Coder.AES256Decrypt(PlayerData.AESKey, PlayerPrefs.GetString("ShareCount")));
    }

    [Theory]
    [InlineData(30, "w29 w30 ")]
    [InlineData(100, "...")]
    public void LongEnglishNewsIsWrappedToItsLastWordOrCutWithAnEllipsis(int words, string end)
    {
        // The content is words w1 to wN. With 30 words the text ends on its last word and a space.
        // With 100 words it is cut with "...".
        loader.GetNewsInfo(101).newsContent = string.Join(" ", Enumerable.Range(1, words).Select(i => "w" + i));
        Open(ReadNews(101));
        Tap(Item(0));
        Assert.EndsWith(end, Text("f_text"));
    }

    [Fact]
    public void AnAwardOfTypeZeroHasNoButton()
    {
        // News 102's link reward has award type zero, so its button is absent while the share
        // button stays.
        Open(ReadNews(102));
        Tap(Item(0));
        Assert.Null(GameObject.Find("f_forword_but"));
        Assert.NotNull(GameObject.Find("f_share_but"));
    }

    [Fact]
    public void ClosingThePageRefillsTheStripAndTheCloseButtonLoadsTheMainScreen()
    {
        Open(ReadNews(101));
        Tap(Item(0));
        // Added while the page is open, this treasure appears only once closing the page refills
        // the strip.
        loader.saveData.AddTreasure(new Treasure(1, 5));
        Tap("f_close_second");
        Assert.Null(GameObject.Find("f_second(Clone)"));
        Assert.Equal(2, strip.transform.childCount);
        Assert.Equal(5, Item(1).GetComponent<F_Treasues_Prefab>().treasure.id);
        Tap("f_close");
        Assert.Equal("B_Main", Application.loadedLevelName);
    }

    [Fact]
    public void TheRefilledStripsItemsAreTheOnesShiftedAside()
    {
        Open(ReadNews(101));
        Tap(Item(0));
        Tap("f_close_second");
        // The first item left after DestroyGameObject is expected at x 18, not at the strip's
        // laying-out point of -4.
        strip.DestroyGameObject();
        Assert.Equal(18, Item(0).transform.position.x);
    }
}
