/*
 * Opens the gifts and invites scene for a signed-in member against a test game server, then checks
 * sends, claims, invites, goal counters and retry. Each test gets a new instance of the class, and
 * so a fresh Scene and server with members p1, p2 and p3; Dispose tears both down. Open builds the
 * scene's objects under an inactive root, wires their fields and only then activates it. Several
 * tests call Open again to see the same server state afresh or as another member. Counters kept in
 * PlayerPrefs are stored encrypted with PlayerData.AESKey and read back through Count.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// The gifts and invites scene (i_message) against the server stand-in: Ann (p1) has the friends
/// Bo (p2) and Cy (p3), who play too.
/// </summary>
public class GiftTests : IDisposable
{
    readonly Scene scene = new Scene();
    readonly GameServer server = Scene.StartServer();

    public GiftTests()
    {
        // p1 lists p2 and p3 as friends; p3 has no photo.
        server.AddMember("p1", "Ann", "p2", "p3").Photo = "http://photo.example/p1.png";
        server.AddMember("p2", "Bo").Photo = "http://photo.example/p2.png";
        server.AddMember("p3", "Cy");
    }

    public void Dispose()
    {
        // The server is shut down before the scene is disposed.
        server.Dispose();
        scene.Dispose();
    }

    /// <summary>Signs the member in with Facebook (its friends who play, the goals) and makes the i_message scene's objects.</summary>
    static void Open(string id, params string[] friends)
    {
        // Reset lets Open be called more than once in a test, each time starting from a clean
        // engine.
        Engine.Reset();
        GameLoader loader = Scene.SignIn();
        // The friend ids come from the arguments, so each test picks whom the member sees as
        // friends who play.
        loader.fbForm = new FacebookForm { isFB = true, id = id, friends = new FriendList { data = friends.Select(f => new FriendsForm { id = f }).ToList() } };
        loader.NewGame("SAVE_KEY", "");
        // The goal tests depend on goals.json, read from the data folder under the test's base
        // directory.
        loader.goalList = JsonMapper.ToObject<GoalList>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "goals.json"))).goalList;

        var root = new GameObject("i_message");
        // The root stays inactive while fields are filled, so the components find them set when it
        // is activated.
        root.SetActive(false);
        var data = Child(root, "Data", 0, 0).AddComponent<I_Data>();
        data.loding_list = Resources.Load<GameObject>("loding_list");
        data.lodind_fail = Resources.Load<GameObject>("I_Message/retryMessage");
        data.successMessage = Resources.Load<GameObject>("I_Message/successMessage");
        Child(root, "AlertStack", 0, 0).AddComponent<AlertStack>();
        Child(root, "Close", 6, 4).AddComponent<I_Close>();

        GameObject giftPanel = Child(root, "GiftPanel", 0, 0), friendPanel = Child(root, "FriendPanel", 0, 0);
        var gifts = giftPanel.AddComponent<I_Get_ScrollItemScript>();
        gifts.scrollTarget = Child(giftPanel, "GiftList", 0, 2);
        gifts.itemObjects = new[] { Resources.Load<GameObject>("I_Message/giftItem") };
        var sent = friendPanel.AddComponent<I_Sent_ScrollItemScript>();
        sent.scrollTarget = Child(friendPanel, "FriendList", 0, 2);
        sent.itemObjects = new[] { Resources.Load<GameObject>("I_Message/friendItem") };
        // Rows in both lists stack 1.2 units downward, four per page.
        gifts.delta = sent.delta = new Vector3(0, -1.2f, 0);
        gifts.objectsInPage = sent.objectsInPage = 4;
        gifts.vertical = sent.vertical = true;

        var tabs = Child(root, "Tabs", 0, 0).AddComponent<I_Select_But>();
        tabs.getGift = Child(root, "Gifts", -3, 4);
        tabs.sentGift = Child(root, "Friends", 0, 4);
        tabs.invite = Child(root, "Invite", 3, 4);
        tabs.message_Obj = Child(root, "Message", 0, 5);
        tabs.i_message_get_item = giftPanel;
        tabs.i_message_sent_item = friendPanel;
        tabs.Currency = Resources.Load<GameObject>("B_Main/Currency");
        root.SetActive(true);
        // Four frames let the lists load before the test taps anything.
        Engine.Run(4);
    }

    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject go = Scene.Tappable(name, x, y);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>The row of the list that shows this name, and its child of the given name (null when gone).</summary>
    static GameObject Row<T>(string name, string child) where T : Component
    {
        // Single fails the test if no row shows the name or if more than one does.
        Transform row = UnityEngine.Object.FindObjectsOfType<T>().Select(c => c.transform)
            .Single(t => t.Find("Name").GetComponent<TextMesh>().text == name);
        Transform c = row.Find(child);
        // Transform.Find gives null once the child is destroyed, which the tests use to see that a
        // button is gone.
        return c == null ? null : c.gameObject;
    }

    static string Count(string pref) { return AES256Coder.AES256Decrypt(PlayerData.AESKey, PlayerPrefs.GetString(pref)); }

    [Fact]
    public void AGiftSentToAFriendHidesItsSendButtonWithinTheTimeLimitAndIsInTheFriendsList()
    {
        Open("p1", "p2", "p3");
        Scene.Tap("Friends");
        // The Friends tab brings FriendPanel to x 0 and moves GiftPanel aside to x 22.
        Assert.Equal(0, GameObject.Find("FriendPanel").transform.position.x);
        Assert.Equal(22, GameObject.Find("GiftPanel").transform.position.x);
        Scene.Tap(Row<I_Send_Data>("Bo", "Send"));
        Assert.Null(Row<I_Send_Data>("Bo", "Send"));
        Assert.Equal("1", Count("SendGiftCount"));
        lock (server.Members) Assert.Equal("p1", server.Find("p2").Gifts.Single().FromId);

        Open("p1", "p2", "p3");
        // After reopening, p2's Send stays hidden within the time limit while p3's is still
        // offered.
        Assert.Null(Row<I_Send_Data>("Bo", "Send"));
        Assert.NotNull(Row<I_Send_Data>("Cy", "Send"));
        // Seen as p2, the gift from p1 waits with a Get button and a loaded photo.
        Open("p2", "p1");
        Assert.NotNull(Row<I_Get_Data>("Ann", "Get"));
        Assert.NotNull(Row<I_Get_Data>("Ann", "Photo").GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void EachTabClickPlaysTheClickThroughOneAudioSource()
    {
        Open("p1", "p2", "p3");
        foreach (string tab in new[] { "Friends", "Gifts", "Friends" }) Scene.Tap(tab);
        // One AudioSource on Tabs is expected to have played three times, so the tabs share it and
        // add no new sources.
        Assert.Equal(new[] { 3 }, GameObject.Find("Tabs").GetComponents<AudioSource>().Select(a => a.timesPlayed));
    }

    [Fact]
    public void ClaimingAGiftGivesOneOnigiriThroughTheCurrencyBarSavedOnPauseAndCloseGoesBackToTheMainScreen()
    {
        // The gift from p2 to p1 is on the server before the scene opens.
        server.AddGift("p2", "p1");
        Open("p1", "p2", "p3");
        int onigiri = GameLoader.instance.saveData.Onigiri;
        Scene.Tap("Friends");
        Scene.Tap("Gifts");
        Assert.Equal(0, GameObject.Find("GiftPanel").transform.position.x);
        Scene.Tap(Row<I_Get_Data>("Bo", "Get"));
        Assert.Equal(onigiri + 1, GameLoader.instance.saveData.Onigiri);
        // The currency bar's onigiri value is expected to match the save.
        Assert.Equal(onigiri + 1, B_Coin_Control.instance.onigiri.value);
        Assert.Null(Row<I_Get_Data>("Bo", "Get"));
        Assert.Null(Row<I_Get_Data>("Bo", "Gift"));
        // The server marks the claimed gift as got.
        lock (server.Members) Assert.True(server.Find("p1").Gifts.Single().Got);
        // The claim is written to the save file when the app goes to the background.
        Assert.Equal(onigiri, DataLoader.LoadSaveData("SAVE_KEY", "").Onigiri);
        Engine.Pause(true);
        // Pausing is what writes the claim to the save file.
        Assert.Equal(onigiri + 1, DataLoader.LoadSaveData("SAVE_KEY", "").Onigiri);

        Scene.Tap("Close");
        Assert.Equal("B_Main", Application.loadedLevelName);
    }

    /// <summary>Ann's Facebook friends are Bo and Cy, who play, and f4..f6, who do not; she invited f4 before. Gives her onigiri before the invite.</summary>
    int Invite(int invitedBefore)
    {
        // The profile JSON gives p1 two playing friends and three invitable ones.
        scene.Profile("{\"id\":\"p1\",\"friends\":{\"data\":[{\"id\":\"p2\"},{\"id\":\"p3\"}]},"
            + "\"invitable_friends\":{\"data\":[{\"id\":\"f4\"},{\"id\":\"f5\"},{\"id\":\"f6\"}]}}");
        server.Find("p1").Invites.Add("f4");
        Open("p1", "p2", "p3");
        // The invite counter is preset in encrypted form, so tests can start near a goal
        // threshold.
        PlayerPrefs.SetString("InviteCount", AES256Coder.AES256Encrypt(PlayerData.AESKey, invitedBefore.ToString()));
        int onigiri = GameLoader.instance.saveData.Onigiri;
        Scene.Tap("Invite");
        Engine.Run(2);   // invite_list, then friend_invite, then the success message starts
        return onigiri;
    }

    [Fact]
    public void InviteLeavesOutFriendsWhoPlayAndThoseInvitedAndPaysOneOnigiriForEachNewOne()
    {
        int onigiri = Invite(0);
        // f4 appears only once, so an earlier invite is not added again.
        lock (server.Members) Assert.Equal(new[] { "f4", "f5", "f6" }, server.Find("p1").Invites);
        // Only f5 and f6 are new, so two onigiri are paid.
        Assert.Equal(onigiri + 2, GameLoader.instance.saveData.Onigiri);
        Assert.Equal("Invited friends success!", Scene.Text("successMessage(Clone)/Text"));
        Assert.Equal("2", Scene.Text("successMessage(Clone)/Count"));
        Assert.Equal("2", Count("InviteCount"));
        Scene.Tap("OK");
        Assert.Null(GameObject.Find("successMessage(Clone)"));
    }

    [Fact]
    public void ACancelledInviteCountsNoOne()
    {
        Open("p1", "p2", "p3");
        // RequestCallback is private, so reflection calls it with a cancelled result.
        typeof(I_Data).GetMethod("RequestCallback", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(I_Data.instance, new object[] { new FBResult("{\"cancelled\":true}") });
        // PlayerPrefs.GetString gives "" for a key never set, so the counter was not written.
        Assert.Equal("", PlayerPrefs.GetString("InviteCount"));
    }

    [Theory]
    [InlineData(7, "")]
    [InlineData(8, ",goal22")]
    [InlineData(28, ",goal22,goal23")]
    [InlineData(48, ",goal22,goal23,goal24")]
    public void TheTenthThirtiethAndFiftiethFriendInvitedReachTheirGoals(int invitedBefore, string goals)
    {
        Invite(invitedBefore);
        // Goals are listed for every threshold the new count has reached: 7+2 is 9 and reaches
        // none, while 28+2 is 30 and reaches both 10 and 30, giving goal22 and goal23.
        Assert.Equal((invitedBefore + 2).ToString(), Count("InviteCount"));
        Assert.Equal(goals, Count("Goal"));
    }

    [Theory]
    [InlineData(8, "")]
    [InlineData(9, ",goal25")]
    [InlineData(29, ",goal25,goal26")]
    [InlineData(49, ",goal25,goal26,goal27")]
    public void TheTenthThirtiethAndFiftiethGiftSentReachTheirGoals(int sentBefore, string goals)
    {
        Open("p1", "p2", "p3");
        PlayerPrefs.SetString("SendGiftCount", AES256Coder.AES256Encrypt(PlayerData.AESKey, sentBefore.ToString()));
        Scene.Tap(Row<I_Send_Data>("Bo", "Send"));
        // Sends follow the same pattern: 9+1 is 10 and adds goal25, while 49+1 is 50 and lists
        // goal25, goal26 and goal27.
        Assert.Equal((sentBefore + 1).ToString(), Count("SendGiftCount"));
        Assert.Equal(goals, Count("Goal"));
    }

    [Fact]
    public void AFailedListShowsTheRetryTextAndRetryLoadsTheListsAgain()
    {
        server.AddGift("p2", "p1");
        // Pointing GAME_SERVER at an address that does not answer makes the first load fail.
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:9/");
        Open("p1", "p2", "p3");
        Assert.Equal("Connection Timeout ! Try Again Later.", Scene.Text("retryMessage(Clone)/Text"));
        // The variable is process-wide, so it is set back to the server before Retry and for later
        // tests.
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
        Scene.Tap("Retry");
        // RunUntil waits, with a limit of 10, for a gift row to appear after the reload.
        Assert.True(Engine.RunUntil(() => GameObject.Find("giftItem(Clone)") != null, 10));
        Assert.Null(GameObject.Find("retryMessage(Clone)"));
        Assert.NotNull(Row<I_Send_Data>("Cy", "Send"));
        Assert.NotNull(Row<I_Get_Data>("Bo", "Get"));
    }
}
