/*
 * Tests the achievement (H) screen against a local game server: a test signs in through the login
 * scene, reaches goals in play, and builds the screen by hand, whose start uploads pending goals
 * and lists all goals. Further cases call SendAchievement, FBLogin and GetNews directly. They
 * check the server's requests and recorded goals, the encrypted answer read back from the console
 * log, and the retry counts. Pointing the GAME_SERVER environment variable at an unreachable
 * address drives the failure paths: the fail message, retry, cancel, and the pending goals kept in
 * PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>The H screen (achievements) after a Facebook sign-in, against the server stand-in.</summary>
public class AchievementTests : IDisposable
{
    /// <summary>
    /// Each test gets its own scene and server. Dispose shuts the server down before the scene.
    /// </summary>
    readonly Scene scene = new Scene();
    readonly GameServer server = StartServer();

    public AchievementTests()
    {
        // Gives the scene a profile with id 7001, which is the member the tests below look up on
        // the server.
        scene.Profile("{\"id\":\"7001\",\"name\":\"Ann\",\"email\":\"ann@example.org\",\"friends\":{\"data\":[]},\"picture\":{\"data\":{\"url\":\"\"}}}");
    }

    public void Dispose()
    {
        server.Dispose();
        scene.Dispose();
    }

    /// <summary>Signs in from a new login scene (a new game, or the saved one) and reaches the main scene.</summary>
    static void SignIn(string startButton)
    {
        Restart();
        // The Facebook button is tapped only when the restarted login scene shows it.
        if (GameObject.Find("Facebook") != null) Tap("Facebook");
        Tap(startButton);
        // A new game brings up VideoNo, which must be tapped before B_Main loads. A loaded game
        // goes straight to B_Main.
        if (startButton == "NewGame")
        {
            Assert.True(Engine.RunUntil(() => GameObject.Find("VideoNo") != null, 500));
            Tap("VideoNo");
        }
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "B_Main", 500));
    }

    /// <summary>The H scene's objects, as the scene file would hold them; its start uploads and lists.</summary>
    static H_ScrollItemScript MakeAchievementScene()
    {
        var screen = new GameObject("H_Achievement");
        // The screen is kept inactive while its components are added and wired, so activating it
        // at the end starts them with every field already set.
        screen.SetActive(false);
        var list = screen.AddComponent<H_ScrollItemScript>();
        list.scrollTarget = new GameObject("scrollTarget");
        list.itemObjects = new[] { Resources.Load<GameObject>("H_Achievement/achievementItem") };
        list.delta = new Vector3(0, -1.5f, 0);
        var get = screen.AddComponent<GetAchievement>();
        get.FailMessage = Resources.Load<GameObject>("H_Achievement/FailMessage");
        get.Currency = Resources.Load<GameObject>("B_Main/Currency");
        get.loding_list = Resources.Load<GameObject>("loding_list");
        Scene.Tappable("H_Close", -6, 4).AddComponent<H_Close>();
        Scene.Tappable("H_ExchangeDescription", 4, 4).AddComponent<H_ExchangeDescription>();
        Scene.Tappable("H_Untitled", 6, 4).AddComponent<H_Untitled>();
        screen.SetActive(true);
        // Three frames let the screen's start upload the pending goals and fill the list, or show
        // the fail message.
        Engine.Run(3);
        return list;
    }

    static string PendingGoals()
    {
        // Decrypts the pending goals stored under "Goal". When the key is absent, the default is
        // the encryption of an empty string, so an empty pending list and a missing key both read
        // as "".
        return AES256Coder.AES256Decrypt(PlayerData.AESKey, PlayerPrefs.GetString("Goal", AES256Coder.AES256Encrypt(PlayerData.AESKey, "")));
    }

    static H_Achievement_Data Row(H_ScrollItemScript list, string code)
    {
        // Takes the row at the index the goal has in the static goalList, so it relies on
        // currentObjects being built in that same order.
        return list.currentObjects[H_ScrollItemScript.goalList.FindIndex(g => g.GoalCode == code)].GetComponent<H_Achievement_Data>();
    }

    [Fact]
    public void AGoalReachedInPlayIsUploadedListedAsReachedAndShownAtTheNextLogin()
    {
        SignIn("NewGame");
        // Marking goal05 in play puts it in the pending list that the screen's start uploads.
        Assert.True(GameLoader.instance.GetGoalBonus("goal05", false));
        H_ScrollItemScript list = MakeAchievementScene();

        Assert.Equal(22, list.currentObjects.Count);
        // After the upload the server holds exactly goal05, and nothing stays pending.
        Assert.Equal(new[] { "goal05" }, server.Find("7001").Goals);
        Assert.Equal("", PendingGoals());
        H_Achievement_Data reached = Row(list, "goal05"), open = Row(list, "goal06");
        // A reached goal shows the first coin icon and an open goal the second.
        Assert.Same(reached.coinIcons[0], reached.icon.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("Win 5 battles in a row", reached.text.GetComponent<TextMesh>().text);
        Assert.Equal(3, reached.number.GetComponent<IntForImage>().value);
        Assert.Same(open.coinIcons[1], open.icon.GetComponent<SpriteRenderer>().sprite);
        Assert.Null(GameObject.Find("FailMessage(Clone)"));

        Tap("H_ExchangeDescription");
        Assert.EndsWith("menuid=91401", Application.openedUrls.Last());
        Tap("H_Untitled");
        Assert.Contains("BonusGiftAction.do?method=doQueryAll&fbOpenId=", Application.openedUrls.Last());
        // Closing the screen returns to B_Main within 10 frames.
        Tap("H_Close");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "B_Main", 10));

        // Signing in again from the saved game brings goal05 back as reached (status 1), while
        // goal06 stays at 0.
        SignIn("LoadGame");
        Assert.Equal(1, GameLoader.instance.goalList.Single(g => g.goalCode == "goal05").status);
        Assert.Equal(0, GameLoader.instance.goalList.Single(g => g.goalCode == "goal06").status);
    }

    [Theory]
    [InlineData("goal05", 1)]
    [InlineData("goal99", 0)]
    public void SendAchievementPostsOneGoalThatTheServerMarksOnlyIfItKnowsIt(string code, int reached)
    {
        // Only p1 is a member. The server records goal05 but not the unknown goal99, so it ends
        // with one goal or none.
        server.AddMember("p1");
        Scene.SignIn();
        new GameObject("SendAchievement").AddComponent<SendAchievement>().DoSend("p1", code);
        Engine.Run(2);
        Assert.Contains(server.Requests, r => r.StartsWith("POST /welrotor4/goal_got.do"));
        Assert.Equal(reached, server.Find("p1").Goals.Count);
    }

    [Theory]
    [InlineData("7001", "success")]
    [InlineData("7002", "fail")]
    [InlineData(null, "fail")]
    public void FBLoginAndGetNewsPostNoGoalCodeSoGoalGotMarksNothingAndAnswersInTheirKey(string id, string answer)
    {
        server.AddMember("7001");
        // Console output is captured because the sender's answer is seen only in its log line. The
        // finally block restores the console even when the wait fails.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            if (id != null) new GameObject("FBLogin").AddComponent<FBLogin>().DoLogin(id, "ann@example.org", "Ann", "", "android", "tw", "");
            else new GameObject("GetNews").AddComponent<GetNews>().DoSend();
            Assert.True(Engine.RunUntil(() => log.ToString().Contains("return text1 = "), 100));
        }
        finally { Console.SetOut(console); }
        // Keeps the text after the first "return text1 = " marker, up to the end of that line.
        string text = log.ToString().Split("return text1 = ")[1].Split('\n')[0].Trim();
        // FBLogin's answer decrypts with the public key and GetNews's with the other key. A member
        // id gives "success"; an unknown id, or GetNews, gives "fail".
        Assert.Equal(answer, RS_AES.AES_DecryptStringFromString(text, id != null ? WELROTOR2.PUBLIC_AES_KEY : "YOUR_GOAL_KEY"));
        // Exactly one goal_got.do post is made, yet it marks no goal for 7001 and creates no
        // member 7002.
        Assert.Single(server.Requests, r => r.StartsWith("POST /welrotor4/goal_got.do"));
        Assert.Empty(server.Find("7001").Goals);
        Assert.Null(server.Find("7002"));
    }

    [Theory]
    [InlineData("SendAchievement")]
    [InlineData("GetNews")]
    [InlineData("FBLogin")]
    public void AfterASendThatWentThroughOnItsRetryTheNextSendAgainTriesThreeTimes(string sender)
    {
        server.AddMember("7001");
        var go = new GameObject(sender);
        // All three senders sit on one object, and send calls only the one named by the case.
        SendAchievement achievement = go.AddComponent<SendAchievement>();
        GetNews news = go.AddComponent<GetNews>();
        FBLogin login = go.AddComponent<FBLogin>();
        Action send = sender == "SendAchievement" ? () => achievement.DoSend("7001", "goal05")
            : sender == "GetNews" ? news.DoSend : () => login.DoLogin("7001", "", "Ann", "", "android", "tw", "");
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            // The first send starts against an address it cannot reach. The server address is set
            // back before the frames run, so that send's retry gets through.
            Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:9/");
            send();   // the first try fails, its retry reaches the server
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
            Engine.Run(5);
            // The second send meets the unreachable address on every try.
            Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:9/");
            send();
            Engine.Run(10);
        }
        finally { Console.SetOut(console); }
        // Four ERROR lines: one from the first send's failed first try, plus three from the second
        // send's three failed tries. This shows the retry count starts again at three after a send
        // that succeeded.
        Assert.Equal(4, log.ToString().Split("ERROR: ").Length - 1);
    }

    [Theory]
    [InlineData("H_Retry_But", 22, "")]
    [InlineData("H_Cancel", 0, ",goal05")]
    public void WhenTheUploadFailsTheMessageRetriesTheUploadAndTheListOrCloses(string button, int rows, string pending)
    {
        SignIn("NewGame");
        GameLoader.instance.GetGoalBonus("goal05", false);
        // With the server unreachable, the screen's upload fails, so the fail message appears and
        // no rows are listed.
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:9/");
        H_ScrollItemScript list = MakeAchievementScene();
        Assert.NotNull(GameObject.Find("FailMessage(Clone)"));
        Assert.Empty(list.currentObjects);

        Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
        // H_Retry_But repeats the upload against the restored server, lists all 22 goals and
        // clears the pending list. H_Cancel closes with no rows and leaves ",goal05" pending.
        Tap(button);
        Engine.Run(3);
        Assert.Null(GameObject.Find("FailMessage(Clone)"));
        Assert.Equal(rows, list.currentObjects.Count);
        Assert.Equal(pending, PendingGoals());
    }
}
