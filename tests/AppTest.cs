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
    protected void Start(bool mobile = false)
    {
        PlayerPrefs.folder = prefs;
        Scene.Load(mobile);
        PlayerLoop.Frame(0.02f);
    }

    /// <summary>One input command, as the example takes it; then the frames until the plate stops.</summary>
    protected static void Do(string command)
    {
        Program.Run(command);
        Settle();
    }

    /// <summary>A frame, then more until the plate stops turning.</summary>
    protected static void Settle()
    {
        PlayerLoop.Frame(0.02f);
        while (LeanTween.tweensRunning > 0)
            PlayerLoop.Frame(0.1f);
    }

    protected static clockmaster Clock => Get<clockmaster>("clockdisp");
    protected static starplate Plate => Get<starplate>("starplate");

    /// <summary>Steps the shown time to TARGET's year, month, day, hour and minute with the stepper.</summary>
    protected static void StepTo(DateTime target)
    {
        foreach ((string field, Func<DateTime, int> part) in new (string, Func<DateTime, int>)[] {
            ("year", d => d.Year), ("month", d => d.Month), ("day", d => d.Day), ("hour", d => d.Hour), ("min", d => d.Minute) })
            while (part(Clock.date_app) != part(target))
                Do((part(Clock.date_app) < part(target) ? "click up_" : "click dw_") + field);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string Sprite(string name) => (Get<SpriteRenderer>(name)?.sprite ?? Get<UnityEngine.UI.Image>(name).sprite).name;

    protected static float Rotation(string name) => GameObject.Find(name).transform.localEulerAngles.z;

    protected static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    protected static float Scale(string name) => GameObject.Find(name).transform.localScale.x;

    protected static bool Shown(string name) => GameObject.Find(name) != null;
}
