// The start, not part of the game: it plays Unity's part for the first scene (X_Login). It starts
// the game's server stand-in on 127.0.0.1, points GAME_SERVER at it, makes the scene's objects and
// runs the frames. Each line of standard input taps the active object of that name; the game's log
// is printed. When the input ends, the app is paused, as a phone does when the player leaves.
using System;
using System.Linq;
using UnityEngine;

/// <summary>The objects of the login scene, as the scene file would hold them.</summary>
public static class LoginScene
{
    public static void Make()
    {
        GameObject loading = Engine.Prefab("loading");
        loading.tag = "loading";
        new GameObject("GameLoader").AddComponent<GameLoader>().loading = loading;

        var menu = new GameObject("MenuHandler");
        GameObject loginView = View("LoginView", menu.transform), startView = View("StartView", menu.transform);
        Button<FacebookLogin>("Facebook", loginView, -3);
        Button<QuickPlayLogin>("QuickPlay", loginView, 3);
        GameObject overwriteAlert = View("OverwriteAlert", null);
        Button<YesButtonScript>("Yes", overwriteAlert, 0).transform.localPosition = new Vector3(0, -3, 0);
        Button<NewGameScript>("NewGame", startView, -3).alert = overwriteAlert;
        Button<LoadGameScript>("LoadGame", startView, 3);
        var handler = menu.AddComponent<MenuHandler>();
        handler.loginView = loginView;
        handler.startView = startView;
    }

    static GameObject View(string name, Transform parent)
    {
        var view = new GameObject(name);
        view.transform.SetParent(parent);
        view.SetActive(false);
        return view;
    }

    static T Button<T>(string name, GameObject view, float x) where T : Component
    {
        var button = new GameObject(name);
        button.transform.SetParent(view.transform);
        button.transform.localPosition = new Vector3(x, 0, 0);
        button.AddComponent<SpriteRenderer>();
        button.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        return button.AddComponent<T>();
    }
}

public static class Program
{
    public static void Main()
    {
        using (var server = new GameServer(null, System.IO.Path.Combine(Application.persistentDataPath, "server.json")))
        {
            server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
            Console.WriteLine("[host] server stand-in at " + server.Url + "; data in " + Application.persistentDataPath);
            Engine.SceneHook = level => Console.WriteLine("[host] scene " + level + " is not made by this start");
            LoginScene.Make();
            string line = "";
            do
            {
                line = line.Trim();
                if (line != "")
                {
                    GameObject target = GameObject.Find(line);
                    if (target == null) Console.WriteLine("[host] no active object named " + line);
                    else Engine.Tap(target);
                }
                Engine.RunFor(2);
                Console.WriteLine("[host] tap one of: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Collider2D>().Select(c => c.name)));
            } while ((line = Console.ReadLine()) != null);
            // The player leaves the game: the app goes to the background, as on a phone.
            Engine.Pause(true);
        }
    }
}
