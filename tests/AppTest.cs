// What every test shares: its own prefs folder, a fresh scene, frames of a fixed length, and the
// example's own input commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class AppTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "planisphere-tests", Guid.NewGuid().ToString("N"));

    protected AppTest()
    {
        PlayerPrefs.folder = prefs;
        Input.location = new LocationService();
    }

    public void Dispose()
    {
        if (Directory.Exists(prefs))
            Directory.Delete(prefs, true);
    }

    /// <summary>Starts the app (again, as after a restart) and runs its first frame.</summary>
    protected static void Start(bool mobile = false)
    {
        Scene.Load(mobile);
        PlayerLoop.Frame(0.02f);
    }

    /// <summary>One input command, as the example takes it; then the frames until the plate stops.</summary>
    protected static void Do(string command)
    {
        Program.Run(command);
        PlayerLoop.Frame(0.02f);
        while (LeanTween.tweensRunning > 0)
            PlayerLoop.Frame(0.1f);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string Sprite(string name) => (Get<SpriteRenderer>(name)?.sprite ?? Get<UnityEngine.UI.Image>(name).sprite).name;

    protected static float Rotation(string name) => GameObject.Find(name).transform.localEulerAngles.z;
}
