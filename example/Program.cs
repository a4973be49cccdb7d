// The host's part of the planisphere, what Unity itself does around the scripts: it loads the
// scene, runs the player loop in real time, takes the user's input as commands from standard input,
// delivers each to the component that Unity would hand it to, and prints what the command changed.
//   dotnet run --project example [-- --mobile] [--gps LAT,LONG]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using TouchScript.Gestures;
using TouchScript.Gestures.TransformGestures;
using UIWidgets;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Main builds the scene, then loops: it takes typed lines from a reader thread, hands each command
/// to Run, runs frames until tweens end and prints the difference between snapshots. Between lines
/// it keeps running frames, so the scene lives in real time.
/// </summary>
public static class Program
{
    /// <summary>
    /// Thrown for mistakes in the typed command. Main prints these as "error:", and it reports any
    /// other exception as "error in the app:" with its type name.
    /// </summary>
    class UserError : Exception { public UserError(string message) : base(message) { } }

    /// <summary>
    /// The one real-time source for frame deltas and waits.
    /// </summary>
    static readonly Stopwatch clock = Stopwatch.StartNew();
    /// <summary>
    /// The time in seconds on the clock at the last frame() call. The next frame's delta is
    /// measured from it.
    /// </summary>
    static double lastFrame;
    /// <summary>
    /// Set by pause. While it is set, frame() skips the player loop and Main stops waiting for
    /// tweens.
    /// </summary>
    static bool paused;
    /// <summary>
    /// The last printed state, with one description per object. printChanges compares against it
    /// and then replaces it.
    /// </summary>
    static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

    public static void Main(string[] args)
    {
        // --gps takes the next argument as LAT,LONG in the invariant culture, for example "--gps
        // 35.7,139.7", and it sets the device's position before the scene loads.
        int gps = Array.IndexOf(args, "--gps");
        if (gps >= 0)
        {
            string[] position = args[gps + 1].Split(',');
            Input.location.SetDevice(number(position[0]), number(position[1]));
        }
        // Saved prefs go to a planisphere folder under local app data. DoNotVerify returns the
        // path even when that folder does not exist yet.
        PlayerPrefs.folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
            Environment.SpecialFolderOption.DoNotVerify), "planisphere");

        Scene.Load(args.Contains("--mobile"));
        // lastFrame is still 0 here, so this first frame's delta is the time since the clock
        // started, and the first listing shows the state after a frame.
        frame();
        // The full listing comes first, with the clock reading, and then it becomes the baseline
        // that later commands are compared against.
        show(null);
        shown = snapshot();

        BlockingCollection<string> commands = new BlockingCollection<string>();
        // ReadLine blocks, so it runs on its own thread while the main thread keeps the frames
        // going. As a background thread it does not keep the process alive after quit.
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
                commands.Add(line);
            // At end of input the queue is closed. IsCompleted turns true once the remaining lines
            // are taken, and that ends the loop.
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        while (!commands.IsCompleted)
        {
            // Waits at most 16 ms for a line and runs a frame when none comes, so an idle scene
            // advances about 60 times a second.
            if (commands.TryTake(out string line, 16))
            {
                // Blank lines are skipped with no echo, no frame and no listing.
                if (line.Trim() == "")
                    continue;
                // quit leaves at once, without printing changes.
                if (line.Trim() == "quit")
                    break;
                Console.WriteLine("> " + line.Trim());
                try
                {
                    // commands joined by ";" come in the same frame, as a quick user's would
                    foreach (string command in line.Split(';'))
                        Run(command);
                    // One frame after all of the line's commands lets their effects settle before
                    // the listing.
                    frame();
                    // Frames keep running in real time while any tween is active, so the listing
                    // shows where animations end. While paused no frame would advance them, so the
                    // wait is skipped.
                    while (LeanTween.tweensRunning > 0 && !paused)
                        wait(0.016);
                }
                catch (UserError e)
                {
                    // A failing command stops the rest of its line and skips the frame above, but
                    // the commands before it stay applied.
                    Console.WriteLine("error: " + e.Message);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error in the app: " + e.GetType().Name + ": " + e.Message);
                }
                // Changes are printed after errors too, so the partial effects of a line show.
                printChanges();
            }
            else
                frame();
        }
    }

    /// <summary>Delivers one input command to the scene.</summary>
    public static void Run(string line)
    {
        // Words are split on spaces only, and empty ones are dropped, so "click  btn" works. An
        // empty command between two ";" leaves no words at all.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing word becomes a UserError instead of an IndexOutOfRangeException. For example,
        // "drag plate_cover 10" fails at word(3).
        string word(int i) => i < w.Length ? w[i] : throw new UserError("the command needs more words");
        switch (word(0))
        {
            // Pointer commands call the handler directly on the named object, with no hit test.
            // target first requires an object that Find returns and no CanvasGroup above it that
            // blocks input.
            case "click": target<IPointerClickHandler>(word(1)).OnPointerClick(); break;
            case "press": target<IPointerDownHandler>(word(1)).OnPointerDown(); break;
            case "release": target<IPointerUpHandler>(word(1)).OnPointerUp(); break;
            case "enter": target<IPointerEnterHandler>(word(1)).OnPointerEnter(); break;
            case "exit": target<IPointerExitHandler>(word(1)).OnPointerExit(); break;
            case "tap": target<TapGesture>(word(1)).Tap(); break;
            case "drag": target<TransformGesture>(word(1)).Drag(number(word(2)), number(word(3))); break;
            case "pinch": target<TransformGesture>(word(1)).Pinch(number(word(2))); break;
            case "rotate": target<PinnedTransformGesture>(word(1)).Rotate(number(word(2))); break;
            // The row must be in range. With three cities the list takes 0 to 2, and "select
            // table_city 3" reports "table_city has rows 0 to 2".
            case "select":
                ListCity list = target<ListCity>(word(1));
                int index = integer(word(2));
                if (index < 0 || index >= list.DataSource.Count)
                    throw new UserError(w[1] + " has rows 0 to " + (list.DataSource.Count - 1));
                list.Select(index);
                break;
            case "switch": target<Switch>(word(1)).OnPointerClick(); break;
            // The year is checked against the scroller's range before the DateTime is built, so
            // bad input becomes a UserError. Scene's scrollers use years as degrees, 1 to 90 for
            // latitude.
            case "scroll":
                DateScroller scroller = target<DateScroller>(word(1));
                int year = integer(word(2));
                if (year < scroller.DateMin.Year || year > scroller.DateMax.Year)
                    throw new UserError($"{w[1]} goes from {scroller.DateMin.Year} to {scroller.DateMax.Year}");
                scroller.ScrollTo(new DateTime(year, 1, 1));
                break;
            // Only the size changes here. SystemMaster.Update sees the new size on the next frame
            // and recomputes the orientation and the limits.
            case "screen":
                Screen.width = integer(word(1));
                Screen.height = integer(word(2));
                break;
            case "gps": Input.location.SetDevice(number(word(1)), number(word(2))); break;
            // Both the player loop and the host's own flag are paused. The flag stops frame() and
            // the tween wait.
            case "pause": paused = true; PlayerLoop.Pause(true); break;
            // lastFrame is reset so that the first frame after resuming measures from now.
            case "resume": paused = false; PlayerLoop.Pause(false); lastFrame = clock.Elapsed.TotalSeconds; break;
            case "wait": wait(number(word(1))); break;
            case "show": show(w.Length > 1 ? w[1] : null); break;
            // w[0] exists here, because word(0) did not throw.
            default: throw new UserError("unknown command " + w[0]);
        }
    }

    /// <summary>
    /// Parsed with the invariant culture, so "35.5" reads the same under any system locale.
    /// NumberStyles.Float accepts a sign and an exponent but no thousands separator.
    /// </summary>
    static float number(string text) =>
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : throw new UserError("not a number: " + text);

    /// <summary>
    /// Uses the current culture. "1.5" and values beyond Int32, such as "3000000000", are rejected.
    /// </summary>
    static int integer(string text) => int.TryParse(text, out int value) ? value : throw new UserError("not a whole number: " + text);

    /// <summary>The active object NAME's component T, as Unity's input would reach it.</summary>
    static T target<T>(string name)
    {
        GameObject obj = GameObject.Find(name) ?? throw new UserError("no active object " + name);
        // As in Unity's event system, a CanvasGroup on any ancestor with interactable off blocks
        // input. The walk starts at the object itself.
        for (Transform t = obj.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.interactable)
                throw new UserError(name + " is not interactable now");
        // GetComponent<T> also resolves interface types, so an IPointer handler resolves to
        // whichever component implements it.
        T component = obj.GetComponent<T>();
        if (component == null)
            throw new UserError(name + " does not take that input");
        return component;
    }

    /// <summary>
    /// Runs one player-loop frame with the real seconds since the last call, for example about
    /// 0.016 after a 16 ms sleep. While paused it only moves lastFrame forward.
    /// </summary>
    static void frame()
    {
        double now = clock.Elapsed.TotalSeconds;
        if (!paused)
            PlayerLoop.Frame((float)(now - lastFrame));
        lastFrame = now;
    }

    /// <summary>
    /// Sleeps in 16 ms steps and runs a frame after each one until the time has passed. "wait 1"
    /// gives about 60 frames, and zero or a negative value returns without any frame.
    /// </summary>
    static void wait(double seconds)
    {
        double end = clock.Elapsed.TotalSeconds + seconds;
        while (clock.Elapsed.TotalSeconds < end)
        {
            Thread.Sleep(16);
            frame();
        }
    }

    /// <summary>One line for each active object that shows something.</summary>
    static Dictionary<GameObject, string> snapshot() =>
        PlayerLoop.sceneObjects.Where(o => o.activeInHierarchy).Select(o => (o, describe(o)))
            .Where(p => p.Item2 != "").ToDictionary(p => p.o, p => p.Item2);

    /// <summary>
    /// Prints objects whose description is new or changed, then objects that are no longer
    /// described, then the clock reading if a digit changed. snapshot drops inactive objects and
    /// empty descriptions, so both of these count as gone.
    /// </summary>
    static void printChanges()
    {
        Dictionary<GameObject, string> now = snapshot();
        List<string> changed = new List<string>();
        // A key that is missing from shown covers objects that just became active or just got
        // something to show.
        foreach (var line in now.Where(p => !shown.TryGetValue(p.Key, out string before) || before != p.Value))
        {
            Console.WriteLine("  " + line.Key.name + ": " + line.Value);
            changed.Add(line.Key.name);
        }
        // a gone object's children go with it unsaid
        bool isGone(GameObject o) => o != null && shown.ContainsKey(o) && !now.ContainsKey(o);
        // Only the topmost gone object is printed. An object whose parent is gone too is skipped,
        // so a parent leaving with its children prints one line.
        foreach (GameObject gone in shown.Keys.Where(o => isGone(o) && !isGone(o.transform.parent?.gameObject)))
        {
            Console.WriteLine("  " + gone.name + ": gone");
            changed.Add(gone.name);
        }
        // clockParts holds the digit objects' names, so any changed digit prints the whole reading
        // once.
        if (changed.Intersect(clockParts).Any())
            Console.WriteLine("  clock reads " + ClockReading());
        shown = now;
    }

    /// <summary>
    /// The clock's digit images as Scene.digits names them, plus disp_month, which ClockReading
    /// falls back to.
    /// </summary>
    static readonly string[] clockParts = { "yyyy", "yyy", "yy", "y", "mm", "m", "dd", "d", "hh", "h", "nn", "n", "disp_month" };

    /// <summary>
    /// Lists the active objects that have something to show: the whole scene when NAME is null,
    /// otherwise NAME and its descendants. The clock reading follows for the whole scene or for
    /// clockdisp.
    /// </summary>
    static void show(string name)
    {
        GameObject root = null;
        // root stays null when no name is given. A name that Find cannot resolve is a UserError.
        if (name != null && (root = GameObject.Find(name)) == null)
            throw new UserError("no active object " + name);
        foreach (GameObject obj in PlayerLoop.sceneObjects.Where(o => o.activeInHierarchy && (root == null || under(o, root))))
        {
            string line = describe(obj);
            if (line != "")
                Console.WriteLine("  " + obj.name + ": " + line);
        }
        if (root == null || root.name == "clockdisp")
            Console.WriteLine("  clock reads " + ClockReading());
    }

    /// <summary>
    /// True when obj is root itself or has root among its ancestors.
    /// </summary>
    static bool under(GameObject obj, GameObject root)
    {
        for (Transform t = obj.transform; t != null; t = t.parent)
            if (t == root.transform)
                return true;
        return false;
    }

    /// <summary>What an object shows: sprite, text, rotation, position, scale, alpha, widget state.</summary>
    static string describe(GameObject obj)
    {
        // Parts are joined by commas. An empty result means the object shows nothing, and callers
        // drop it.
        List<string> parts = new List<string>();
        Transform t = obj.transform;
        // A SpriteRenderer wins over an Image when an object has both.
        Sprite sprite = obj.GetComponent<SpriteRenderer>()?.sprite ?? obj.GetComponent<UnityEngine.UI.Image>()?.sprite;
        if (sprite != null)
            parts.Add("sprite " + sprite.name);
        Color? color = obj.GetComponent<SpriteRenderer>()?.color ?? obj.GetComponent<UnityEngine.UI.Image>()?.color;
        // Opaque white is left out as the default. (1, 1, 1, 0) is printed, which is how a hidden
        // digit shows.
        if (color is Color c && (c.r != 1 || c.g != 1 || c.b != 1 || c.a != 1))
            parts.Add($"color ({c.r:0.##}, {c.g:0.##}, {c.b:0.##}, {c.a:0.##})");
        if (obj.GetComponent<UnityEngine.UI.Text>() is UnityEngine.UI.Text text && text.text != "")
            parts.Add($"text \"{text.text.Replace("\n", "\\n")}\" size {text.fontSize}");
        if (t.localEulerAngles.z != 0)
            parts.Add($"rotation {t.localEulerAngles.z:0.##}");
        // The test includes z, but only x and y are printed.
        if (t.localPosition != new Vector3(0, 0, 0))
            parts.Add("position " + (Vector2)t.localPosition);
        // Only x is printed, so a scale of (0.28, 0.28, 0) shows as "scale 0.28".
        if (t.localScale != new Vector3(1, 1, 1))
            parts.Add($"scale {t.localScale.x:0.###}");
        if (obj.GetComponent<CanvasGroup>() is CanvasGroup group)
            parts.Add($"alpha {group.alpha:0.##}" + (group.interactable ? "" : " locked"));
        if (obj.GetComponent<EventTrigger>() != null)
            parts.Add("button");
        if (obj.GetComponent<UnityEngine.UI.Toggle>() is UnityEngine.UI.Toggle toggle)
            parts.Add(toggle.isOn ? "on" : "off");
        if (obj.GetComponent<Switch>() is Switch sw)
            parts.Add(sw.IsOn ? "on" : "off");
        if (obj.GetComponent<DateScroller>() is DateScroller scroller)
            parts.Add("value " + scroller.Date.Year);
        if (obj.GetComponent<ListCity>() is ListCity list)
            parts.Add("selected " + list.SelectedIndex + " of " + string.Join(", ", list.DataSource.Select(r => r.Name + " " + r.Lat + " " + r.Long)));
        return string.Join(", ", parts);
    }

    /// <summary>The clock panel read off its digit sprites, as a person would read it.</summary>
    public static string ClockReading()
    {
        // Reads blank for a missing image or an alpha of 0. A digitX sprite gives X, so digit7 and
        // digit7_E both read 7 and digitn reads blank; any other sprite gives its own name.
        string digit(string name)
        {
            var image = GameObject.Find(name)?.GetComponent<UnityEngine.UI.Image>();
            string art = image?.sprite?.name ?? "";
            return image == null || image.color.a == 0 ? "" : art.StartsWith("digit") ? (art[5] == 'n' ? "" : art.Substring(5, 1)) : art;
        }
        // When both month digits are blank, the month is read off disp_month's sprite with E_m
        // removed, so E_m11 reads 11.
        string month = digit("mm") + digit("m");
        if (month == "")
            month = digit("disp_month").Replace("E_m", "");
        // Blank digits drop out instead of padding, so a reading can be shorter than its pattern.
        return $"{digit("yyyy")}{digit("yyy")}{digit("yy")}{digit("y")}-{month}-{digit("dd")}{digit("d")} {digit("hh")}{digit("h")}:{digit("nn")}{digit("n")}";
    }
}
