using System;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

// Tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh stand-in engine for one test: its own UNITY_DATA_PATH, no objects, no PlayerPrefs.
/// Helpers make the objects a scene would hold.
/// </summary>
public class Scene : IDisposable
{
    public readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public Scene()
    {
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dataPath);
        Environment.SetEnvironmentVariable("UNITY_OFFLINE", null);
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Environment.SetEnvironmentVariable("FB_PROFILE", null);
        FB.LogOut();
        Engine.Reset();
    }

    /// <summary>The server stand-in on its own port, GAME_SERVER pointed at it; with a file, its state is kept there.</summary>
    public static GameServer StartServer(string stateFile = null)
    {
        var server = new GameServer(null, stateFile);
        server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
        return server;
    }

    /// <summary>Signs Facebook in as the user of this Graph profile (FB_PROFILE) from now on.</summary>
    public void Profile(string json)
    {
        string file = Path.Combine(dataPath, "profile.json");
        File.WriteAllText(file, json);
        Environment.SetEnvironmentVariable("FB_PROFILE", file);
    }

    /// <summary>An object in the scene at the given point, with a 1x1 box collider so that taps hit it.</summary>
    public static GameObject Tappable(string name, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    /// <summary>Taps the active object of that name and runs the frames of the tap.</summary>
    public static void Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        Assert.True(target != null, name + " is not shown");
        Tap(target);
    }

    public static void Tap(GameObject target)
    {
        Engine.Tap(target);
        Engine.Run(3);
    }

    /// <summary>The text of the TextMesh on the active object at that path.</summary>
    public static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }

    /// <summary>Makes the login scene anew, as the game does at its next start; files and PlayerPrefs stay.</summary>
    public static void Restart()
    {
        PlayerPrefs.Save();
        Engine.Reset();
        LoginScene.Make();
        Engine.RunFor(1.1f);
    }

    /// <summary>The game's side of a login as "p1": the balance file handed to Generator; no save yet.</summary>
    public static GameLoader SignIn()
    {
        string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "welrotor2game4_value_0911.txt"));
        Generator.SetGameData(JsonMapper.ToObject<GameData>(text));
        var loader = new GameObject("GameLoader").AddComponent<GameLoader>();
        Engine.Run(1);
        loader.fbForm = new FacebookForm { id = "p1" };
        return loader;
    }

    /// <summary>The currency bar as a scene puts it: a copy of the Currency prefab, "Currency(Clone)".</summary>
    public static B_Coin_Control Currency()
    {
        var bar = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("B_Main/Currency"));
        Engine.Run(1);
        return bar.GetComponent<B_Coin_Control>();
    }

    /// <summary>The soldier models by soldier type, as the scenes hold them: the shop's toys (type 0 is none).</summary>
    public static GameObject[] Soldiers()
    {
        return Enumerable.Range(0, 13).Select(i => i == 0 ? null : Resources.Load<GameObject>("B_Main/Toys/j_toy" + i.ToString("00"))).ToArray();
    }

    public void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", null);
        Environment.SetEnvironmentVariable("FB_PROFILE", null);
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
