/*
 * Runs the login scene frame by frame through Engine and taps, against a GameServer that each test
 * instance starts, and checks the menu delay, the quick-play and Facebook sign-ins, the save file
 * and member record they leave, the retry and message alerts, goal uploads and news-file recovery.
 * xUnit makes a new instance per test, so every test gets its own Scene and server from the field
 * initializers, and Dispose shuts both. Restart brings the login scene back with the saved login
 * type kept, so after it the start view shows at once.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>The first scene as the start makes it, against the server stand-in on this machine.</summary>
public class LoginTests : IDisposable
{
    readonly Scene scene = new Scene();
    readonly GameServer server = StartServer();

    public void Dispose()
    {
        server.Dispose();
        scene.Dispose();
    }

    /// <summary>
    /// Polls frames until an object with that name exists, within the limit of 500 given to
    /// Engine.RunUntil, and returns whether it appeared, so callers assert on the result.
    /// </summary>
    static bool Shows(string name) { return Engine.RunUntil(() => GameObject.Find(name) != null, 500); }

    /// <summary>
    /// Shared opening for several tests: it waits 1.1 s so the one-second menu has appeared, then
    /// picks quick play and a new game. It leaves a member on the server and a save on disk, and
    /// ends at the video alert.
    /// </summary>
    void NewQuickPlayGame()
    {
        LoginScene.Make();
        Engine.RunFor(1.1f);
        Tap("QuickPlay");
        Tap("NewGame");
        Assert.True(Shows("VideoYes"));
    }

    [Fact]
    public void AfterASecondTheMenuShowsTheLoginViewOrForASavedLoginTypeTheStartView()
    {
        LoginScene.Make();
        Engine.RunFor(0.9f);
        Assert.Null(GameObject.Find("LoginView"));
        Engine.RunFor(0.2f);
        Assert.NotNull(GameObject.Find("LoginView"));
        Assert.Null(GameObject.Find("StartView"));
        Tap("QuickPlay");
        Assert.NotNull(GameObject.Find("StartView"));
        // After a restart the saved quick-play login type skips the login view and opens the start
        // view directly.
        Restart();
        Assert.NotNull(GameObject.Find("StartView"));
        Assert.Null(GameObject.Find("LoginView"));
    }

    [Fact]
    public void QuickPlayNewGameMakesAMemberAndASaveThenTheVideoAlertLeadsToTheMainScene()
    {
        NewQuickPlayGame();
        string id = GameLoader.instance.fbForm.id;
        Member member = server.Find(id);
        Assert.NotNull(member);
        Assert.Equal(member.SaveKey, PlayerData.AESKey);
        Assert.True(File.Exists(Path.Combine(scene.dataPath, id + ".sav")));
        Assert.NotEmpty(GameLoader.instance.goalList);
        Tap("VideoYes");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "B_Main", 100));
        Assert.EndsWith("m_intro.mp4", Application.openedUrls.Last());
        Assert.NotNull(GameLoader.instance);
        PlayerData save = GameLoader.instance.saveData;
        // The team text the server should hold: each filled slot as z, its type in three digits,
        // _lv and its level in two, joined by #. Type 3 at level 7 gives z003_lv07, and null or
        // type 0 slots are left out.
        string team = string.Join("#", save.GetParty().Where(s => s != null && s.SoldierType != 0)
            .Select(s => "z" + s.SoldierType.ToString("000") + "_lv" + s.Level.ToString("00")));
        // Holds the lock on server.Members while reading the member, so the comparison sees the
        // progress and team that the upload after entering B_Main stored.
        lock (server.Members)
        {
            Assert.Equal(save.StageProgress, member.MaxLv);
            Assert.Equal(team, member.TeamSet);
        }
    }

    [Fact]
    public void AReturningQuickPlayerKeepsTheIdIsAskedBeforeAnOverwriteAndLoadsTheSavedCoins()
    {
        NewQuickPlayGame();
        string id = GameLoader.instance.fbForm.id;
        Tap("VideoNo");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "B_Main", 100));
        GameLoader.instance.saveData.Coin = 4321;
        GameLoader.instance.SaveData();

        Restart();
        Tap("LoadGame");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "B_Main", 500));
        Assert.Equal(id, GameLoader.instance.fbForm.id);
        Assert.Equal(4321, GameLoader.instance.saveData.Coin);

        // A new game over an existing save asks first; after Yes the id is kept, the coins are
        // fresh and the server still has a single member.
        Restart();
        Tap("NewGame");
        Assert.True(Shows("Yes"));
        Tap("Yes");
        Assert.Null(GameObject.Find("OverwriteAlert"));
        Assert.True(Shows("VideoYes"));
        Assert.Equal(id, GameLoader.instance.fbForm.id);
        Assert.NotEqual(4321, GameLoader.instance.saveData.Coin);
        Assert.Single(server.Members);
    }

    [Fact]
    public void FacebookSignInThenNewGameLogsTheProfileInAndBringsItsFriendsDown()
    {
        scene.Profile("{\"id\":\"5001\",\"name\":\"Ann\",\"email\":\"ann@example.org\",\"friends\":{\"data\":[{\"id\":\"5002\",\"name\":\"Bo\"}]},\"picture\":{\"data\":{\"url\":\"\"}}}");
        server.AddMember("5002", "Bo");
        LoginScene.Make();
        Engine.RunFor(1.1f);
        Tap("Facebook");
        Tap("NewGame");
        Assert.True(Shows("VideoNo"));
        Assert.Equal("Ann", server.Find("5001").Nickname);
        Assert.Equal("Bo", GameLoader.instance.friendsList.Single().fri_name);
        Tap("VideoNo");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "B_Main", 100));
        Assert.True(File.Exists(Path.Combine(scene.dataPath, "5001.sav")));
    }

    [Fact]
    public void WithoutTheNetworkOrTheServerTheRetryAlertRunsTheStepAgain()
    {
        // UNITY_OFFLINE makes the engine report no network, which gives the connection-fail text
        // rather than a timeout.
        Environment.SetEnvironmentVariable("UNITY_OFFLINE", "1");
        LoginScene.Make();
        Engine.RunFor(1.1f);
        Tap("QuickPlay");
        Tap("NewGame");
        Assert.Equal("Connection Fail ! Please check internet connection.", GameObject.Find("Text").GetComponent<TextMesh>().text);
        Environment.SetEnvironmentVariable("UNITY_OFFLINE", null);
        // With the network back, the server setting points at an address the test expects no
        // answer from, so the retried step times out and the retry alert shows again.
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:9/");
        Tap("Retry");
        Assert.True(Shows("Retry"));
        Assert.Equal("Connection Timeout ! Try Again Later.", GameObject.Find("Text").GetComponent<TextMesh>().text);
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
        Tap("Retry");
        Assert.True(Shows("VideoYes"));
        Assert.Null(GameObject.Find("Retry"));
        Restart(); // the login itself gets no answer: no STATUS header
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:9/");
        Tap("LoadGame");
        Assert.True(Shows("Retry"));
        Assert.Null(GameObject.FindWithTag("loading"));
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
        Tap("Retry");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "B_Main", 500));
    }

    [Fact]
    public void AGoalTheListLacksIsSkippedAndAFailedProgressUploadIsTriedThreeTimes()
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            NewQuickPlayGame();
            // Sets the reached goals, encrypted as the game stores them: goal99 is not in the goal
            // list and must be skipped, while goal05 is.
            PlayerPrefs.SetString("Goal", AES256Coder.AES256Encrypt(PlayerData.AESKey, ",goal99,goal05"));
            // Waits for the first upload to succeed before stopping the server, so only the
            // reload's uploads fail.
            Assert.True(Engine.RunUntil(() => log.ToString().Contains("Progress Uploaded")));
            server.Stop();
            GameLoader.instance.doLoadGame();
            Engine.Run(30);
        }
        finally { Console.SetOut(console); }
        Assert.Equal(1, GameLoader.instance.goalList.Single(g => g.goalCode == "goal05").status);
        // Splitting on the marker gives one more piece than it occurs, so three SubmitProgress
        // lines give four pieces and the count 3.
        Assert.Equal(3, log.ToString().Split("SubmitProgress").Length - 1);
    }

    [Fact]
    public void ADamagedNewsFileIsReadFromItsCopyAndWrittenAnewWhole()
    {
        NewQuickPlayGame();
        string news = Path.Combine(scene.dataPath, GameLoader.instance.fbForm.id + "newsList.txt");
        // Overwrites the news file with 4000 bytes of 0xFF so the load finds it damaged.
        File.WriteAllBytes(news, Enumerable.Repeat((byte)0xFF, 4000).ToArray());
        Restart();
        Tap("LoadGame");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "B_Main", 500));
        var written = new MemoryStream();
        ProtoBuf.Serializer.Serialize(written, GameLoader.instance.newsList);
        // After the load the file must hold exactly the protobuf bytes of the loaded list, so it
        // was written anew and whole.
        Assert.Equal(written.ToArray(), File.ReadAllBytes(news));
    }

    [Theory]
    [InlineData(true, 1, "Your account is blocked.")]
    [InlineData(false, 2, "The New version is available. Please update Now .")]
    public void ALockedLoginOrAnotherVersionShowsTheMessageAlertThatOKCloses(bool locked, int version, string message)
    {
        server.Locked = locked;
        server.Version = version;
        LoginScene.Make();
        Engine.RunFor(1.1f);
        Tap("QuickPlay");
        Tap("NewGame");
        Assert.True(Shows("OK"));
        Assert.Equal(message, GameObject.Find("Text").GetComponent<TextMesh>().text);
        Tap("OK");
        Assert.Null(GameObject.Find("messageAlert(Clone)"));
        // Closing the alert leaves no save loaded; the game goes no further than the refused
        // login.
        Assert.Null(GameLoader.instance.saveData);
    }
}
