using System;
using System.IO;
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
        Engine.Reset();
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

    public void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", null);
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
