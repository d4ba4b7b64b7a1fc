/*
 * Points Application and the Parse client at the folders given as arguments and listens for
 * InitialLoadComplete. It then assembles the loading scene under an inactive root and sets
 * GameLoader's private UI fields by reflection before waking everything at once. Each pass of the
 * frame loop runs one engine frame and prints any of the four watched UI values that changed. The
 * loop ends on the completion event, on a failure sign on screen, or at the time limit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Parse;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for the loading scene: builds the scene as its scene file would, runs the frame loop and prints
/// what the screen shows until the load completes (exit code 0) or fails (1).
/// Arguments: [Parse data folder] [persistentDataPath].
/// </summary>
public static class Program
{
    private const double TimeLimitSeconds = 90;

    public static int Main(string[] args)
    {
        Application.version = "1.0.0";
        // Without a second argument the data goes to a fixed DiceRPG folder under the system temp
        // path, so repeated runs reuse whatever earlier runs stored there.
        Application.persistentDataPath = args.Length > 1 ? Path.GetFullPath(args[1]) : Path.Combine(Path.GetTempPath(), "DiceRPG");
        if (args.Length > 0)
        {
            // Without a first argument ParseClient.DataFolder keeps its own default, which the
            // next line prints.
            ParseClient.DataFolder = Path.GetFullPath(args[0]);
        }
        Console.WriteLine("Parse data: " + ParseClient.DataFolder);
        Console.WriteLine("persistentDataPath: " + Application.persistentDataPath);

        bool loadComplete = false;
        // Subscribed before the scene exists, so an event raised in the very first frame is still
        // seen.
        EventManager.Instance.Subscribe("InitialLoadComplete", (sender, eventArgs) => loadComplete = true);

        // The loading scene: every object is created with its serialized fields set, then the scene wakes at once.
        GameObject scene = new GameObject("LoadingScene");
        // The root stays inactive while children are added and fields are set, so no component
        // wakes with its references still null.
        scene.SetActive(false);
        Add<ParseInitializer>(scene, "ParseInitializer");
        Add<SplashSequence>(scene, "SplashSequence");
        Text loadingText = Add<Text>(scene, "LoadingText");
        Slider loadingProgress = Add<Slider>(scene, "LoadingProgress");
        Text headerTitleText = Add<Text>(scene, "HeaderTitleText");
        headerTitleText.gameObject.AddComponent<Gradient>();
        Text warningText = Add<Text>(scene, "WarningText");
        GameLoader loader = Add<GameLoader>(scene, "GameLoader");
        SetField(loader, "_loadingText", loadingText);
        SetField(loader, "_loadingProgress", loadingProgress);
        SetField(loader, "_headerTitleText", headerTitleText);
        SetField(loader, "_warningText", warningText);
        scene.SetActive(true);

        // A loading text equal to either localized failure message counts as a failed load.
        string[] failureTexts = { I2.Loc.ScriptLocalization.TEXT_DATA_DOWNLOAD_FAILED, I2.Loc.ScriptLocalization.TEXT_NO_SERVER_CHECK_CONNECT };
        // One slot per watched element, indexes 0 to 3. The slots start null, so the first frame
        // prints each element whose value is not null.
        string[] shown = new string[4];
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < TimeLimitSeconds)
        {
            Engine.RunFrame();
            Show(shown, 0, "Loading text", loadingText.text);
            Show(shown, 1, "Progress", loadingProgress.value.ToString("0.00"));
            Show(shown, 2, "Header", headerTitleText.text);
            Show(shown, 3, "Warning", warningText.text);

            // Completion is tested before failure, so a frame that shows both counts as success.
            if (loadComplete)
            {
                Console.WriteLine("> InitialLoadComplete");
                Engine.Quit();
                return 0;
            }
            // A header coloured exactly Color.red is the other failure sign.
            if (headerTitleText.color == Color.red || Array.IndexOf(failureTexts, loadingText.text) >= 0)
            {
                Console.WriteLine("> Load failed");
                return 1;
            }
        }
        // Reached only after 90 seconds of wall-clock time, however many frames ran.
        Console.WriteLine("> Load timed out after " + TimeLimitSeconds + " s");
        return 1;
    }

    private static T Add<T>(GameObject scene, string name) where T : Component
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(scene.transform);
        return gameObject.AddComponent<T>();
    }

    private static void SetField(object target, string name, object value)
    {
        // A field name that does not exist makes GetField return null, and SetValue then throws
        // NullReferenceException, which ends the run.
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Prints a screen element when it changes.
    private static void Show(string[] shown, int index, string label, string value)
    {
        // Strings compare by value, so an element that has not changed prints nothing on later
        // frames.
        if (value != shown[index])
        {
            shown[index] = value;
            Console.WriteLine("> " + label + ": " + value);
        }
    }
}
