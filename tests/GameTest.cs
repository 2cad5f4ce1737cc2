/*
 * Base for the scene tests: the constructor gives each test a new temporary save folder, resets
 * time scale, audio pause, ad readiness and the random seed, and registers the scenes; the helpers
 * load a scene, feed input lines, look up active objects and their text, and capture what an
 * action prints.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the scenes as the example builds them, on a fresh save folder, with the example's own input lines.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        // xUnit builds a new instance for each test, so every test saves into its own empty
        // folder.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Time.timeScale = 1f;
        AudioListener.pause = false;
        Advertisement.initialized = true;
        // A fixed seed makes the random rolls repeat from run to run.
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Execute(line);
        }
    }

    protected static GameObject Find(string name)
    {
        // Only objects active in the hierarchy are found, so null means hidden or gone.
        return GameObject.Find(name);
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static bool Shown(string parent, string child)
    {
        return Find(parent).transform.Find(child).gameObject.activeInHierarchy;
    }

    protected static Color Colour(string hex)
    {
        // The result is ignored: a string that doesn't parse gives the default colour.
        ColorUtility.TryParseHtmlString(hex, out Color colour);
        return colour;
    }

    protected static string Output(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            // The console is put back even when the action throws.
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
