/*
 * Plays a quick-play new game against a server given a state file, raises a soldier and the hero
 * to level 3 and saves, then starts a second server on the same file. After a restart, loading the
 * game must show both raised levels. A new game started without the stored quick-play id must then
 * register a second account.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>The server stand-in's state file, as the game meets it after both are restarted.</summary>
public class ServerStateTests
{
    [Fact]
    public void LoadGameAgainstARestartedServerReadsTheRaisedLevelsAndTheNextQuickPlayIdGoesOn()
    {
        using (var scene = new Scene())
        {
            string file = Path.Combine(scene.dataPath, "server.json");
            string id;
            // Both servers get the same file, and the first is disposed before the second starts.
            using (StartServer(file))
            {
                LoginScene.Make();
                Engine.RunFor(1.1f);
                Tap("QuickPlay");
                Tap("NewGame");
                Assert.True(Engine.RunUntil(() => GameObject.Find("VideoNo") != null, 500));
                Tap("VideoNo");
                Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "B_Main", 100));
                id = GameLoader.instance.fbForm.id;
                PlayerData save = GameLoader.instance.saveData;
                save.GetSolderList().Add(new Soldier(1, 3));
                save.Hero.HeroLevel = 3;
                GameLoader.instance.SaveData();
            }
            // Cleared so the second session does not start with the key held from the first.
            PlayerData.AESKey = null;
            using (GameServer server = StartServer(file))
            {
                Restart();
                Tap("LoadGame");
                Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "B_Main", 500));
                PlayerData save = GameLoader.instance.saveData;
                Assert.Equal(3, save.GetSolderList().Single().Level);
                Assert.Equal(3, save.Hero.HeroLevel);

                // Without the stored id, NewGame after the restart has to get a new account, which
                // the wait below looks for.
                PlayerPrefs.DeleteKey("quickPlayId");
                Restart();
                Tap("NewGame");
                Assert.True(Engine.RunUntil(() => GameLoader.instance.fbForm.id != id, 500));
                Assert.Equal("qp00000002", GameLoader.instance.fbForm.id);
                Assert.Equal(2, server.Members.Count);
            }
        }
    }
}
