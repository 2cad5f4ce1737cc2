/*
 * Drives the game as a text session: Main points the save folder at the first argument or at a
 * saves folder beside the program, registers the scenes, loads the lobby and runs one frame so
 * that Start has run before the first screen is printed. Each later input line goes to Execute,
 * which looks objects up by name through Find and Shown, fires the matching UI handler or trigger
 * contact, and advances time through Engine.Frame. PrintScreen then lists the scene, texts,
 * panels, buttons, cars and touchable roots, under the names the next line can use. The loop ends
 * when input runs out or when Application.quitting sets the shared quit flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host: loads the lobby, then reads the player's input, one line each, and prints the screen
/// after each line. Usage: Example [save folder]
/// </summary>
public static class Program
{
    /// <summary>
    /// Set only by the Application.quitting handler added in Main; once true, the loop reads no
    /// more lines and skips the last screen print.
    /// </summary>
    static bool quit;

    public static void Main(string[] args)
    {
        string saves = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "saves");
        // CreateDirectory returns the folder if it already exists, so a rerun keeps earlier saves;
        // FullName makes the stored path absolute.
        Application.persistentDataPath = Directory.CreateDirectory(saves).FullName;
        Application.quitting += () => quit = true;
        Advertisement.Initialize("example");
        // Stores the Lobby builder under its name, which LoadScene on the next line looks up.
        Scenes.Register();
        SceneManager.LoadScene("Lobby");
        Engine.Frame();
        PrintScreen();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                // An exception from any handler is printed and the loop goes on, so one bad line
                // does not end the session.
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            if (!quit)
            {
                PrintScreen();
            }
        }
    }

    /// <summary>
    /// Carries out one line of input (click, press, release, touch, part or wait), then runs the frame
    /// or frames that it takes.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.ElementAtOrDefault(0);
        // Both names are looked up before the verb is checked; a missing word gives Find a null
        // name, which it treats as empty.
        GameObject a = Find(words.ElementAtOrDefault(1));
        GameObject b = Find(words.ElementAtOrDefault(2));
        if (verb == "wait" && float.TryParse(words.ElementAtOrDefault(1), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // The count comes from frameLength, not deltaTime, so time scale does not change it;
            // "wait 0.5" runs 0.5 / (1/64) = 32 frames, and "wait 0.01" (0.64) still runs one
            // frame. A wait that fails to parse falls through to "Not understood".
            for (int i = 0; i < seconds / Time.frameLength; i++)
            {
                Engine.Frame();
            }
            return;
        }
        // A Button wins over a Toggle on the same object.
        if (verb == "click" && a?.GetComponent<Button>() != null)
        {
            a.GetComponent<Button>().onClick.Invoke();
        }
        else if (verb == "click" && a?.GetComponent<Toggle>() != null)
        {
            a.GetComponent<Toggle>().isOn = !a.GetComponent<Toggle>().isOn;
        }
        else if (verb == "press" && a?.GetComponent<IPointerDownHandler>() != null)
        {
            a.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
        }
        else if (verb == "release" && a?.GetComponent<IPointerUpHandler>() != null)
        {
            a.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
        }
        else if ((verb == "touch" || verb == "part") && a != null && b != null)
        {
            Contact(a, b, verb == "touch");
        }
        else
        {
            Console.WriteLine("Not understood (no such line, or nothing of that name here): " + line);
            // Returns before the frame, so a line that is not understood does not advance time.
            return;
        }
        // Each understood click, press, release, touch or part runs exactly one frame, so Start,
        // OnTriggerStay and Update see it before the screen is printed.
        Engine.Frame();
    }

    /// <summary>
    /// Every collider of one object (with its children) starts or stops touching every collider of the other.
    /// </summary>
    public static void Contact(GameObject a, GameObject b, bool touching)
    {
        // With two colliders under a and three under b this makes six pairs, each entered or left
        // on its own.
        foreach (Collider x in a.GetComponentsInChildren<Collider>())
        {
            foreach (Collider y in b.GetComponentsInChildren<Collider>())
            {
                if (touching)
                {
                    Engine.Touch(x, y);
                }
                else
                {
                    Engine.Part(x, y);
                }
            }
        }
    }

    /// <summary>
    /// Find and PrintScreen both count over this list, so the #n that PrintScreen shows is the one
    /// Find picks while nothing changes between them.
    /// </summary>
    static List<GameObject> Shown()
    {
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToList();
    }

    /// <summary>
    /// The active object of that name; NAME#2 is the second of several.
    /// </summary>
    static GameObject Find(string name)
    {
        string[] parts = (name ?? "").Split('#');
        // "Skull#2" gives index 1; no number or an unparsable one gives 0; "Skull#0" gives -1, for
        // which ElementAtOrDefault returns null, as it does when there are too few matches.
        int nth = parts.Length > 1 && int.TryParse(parts[1], out int n) ? n - 1 : 0;
        return Shown().Where(o => o.name == parts[0]).ElementAtOrDefault(nth);
    }

    public static void PrintScreen()
    {
        Color c = Camera.main.backgroundColor;
        Console.WriteLine($"[{SceneManager.GetActiveScene().name}] camera #{Byte(c.r)}{Byte(c.g)}{Byte(c.b)}, time scale {Time.timeScale}");
        List<GameObject> shown = Shown();
        List<string> buttons = new List<string>();
        List<string> touchable = new List<string>();
        foreach (GameObject o in shown)
        {
            // Only the direct parent is prefixed, so a grandchild prints as parent/name.
            string path = (o.transform.parent == null ? "" : o.transform.parent.name + "/") + o.name;
            if (o.GetComponent<Text>() != null)
            {
                Console.WriteLine($"  {path}: {o.GetComponent<Text>().text}");
            }
            if (o.name.EndsWith("Panel") || o.name.EndsWith("Icon"))
            {
                Console.WriteLine($"  [{path}]");
            }
            if (o.GetComponent<LobbyAnimation>() != null)
            {
                Quaternion r = o.transform.rotation;
                // GetChild(0) needs the object to have a child, as the car models built by
                // Scenes.Model do.
                Console.WriteLine($"  model {o.transform.GetChild(0).name}, turned ({r.x:0.00}, {r.y:0.00}, {r.z:0.00}, {r.w:0.00})");
            }
            if (o.GetComponent<Button>() != null || o.GetComponent<IPointerDownHandler>() != null)
            {
                buttons.Add(o.name);
            }
            if (o.GetComponent<Toggle>() != null)
            {
                buttons.Add(o.name + (o.GetComponent<Toggle>().isOn ? "(on)" : "(off)"));
            }
            // Only roots with an enabled collider somewhere in their tree are listed, as touch and
            // part pair up the colliders of a whole tree.
            if (o.transform.parent == null && o.GetComponentsInChildren<Collider>().Any(x => x.enabled))
            {
                List<GameObject> namesakes = shown.Where(x => x.name == o.name).ToList();
                Vector3 p = o.transform.position;
                // Names shared by several shown objects, children included, get #n counted as Find
                // counts them; the second of two Skull objects prints as Skull#2.
                touchable.Add((namesakes.Count > 1 ? o.name + "#" + (namesakes.IndexOf(o) + 1) : o.name) + $" ({p.x}, {p.y}, {p.z})");
            }
        }
        foreach (RCC_CarControllerV3 car in Object.FindObjectsOfType<RCC_CarControllerV3>())
        {
            Console.WriteLine($"  car {car.name}: gas {car.gasInput}, steer {car.steerInput}");
        }
        Console.WriteLine("  buttons: " + string.Join(", ", buttons));
        if (touchable.Count > 0)
        {
            Console.WriteLine("  touchable: " + string.Join(", ", touchable));
        }
    }

    static string Byte(float channel)
    {
        // 0.5 gives Math.Round(127.5), which rounds half to even: 128, printed as 80.
        return ((int)Math.Round(channel * 255f)).ToString("X2");
    }
}
