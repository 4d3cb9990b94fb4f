// The start: plays Unity's part for the game. It loads the lobby, runs its first frame, then takes one
// command a line from standard input until the input ends, and saves PlayerPrefs as Unity does on quit.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Shared empty key array, passed to Host.SetInput whenever no key is held or pressed.
    /// </summary>
    private static readonly KeyCode[] none = new KeyCode[0];

    public static void Main()
    {
        Load(0);
        for (string line; (line = Console.ReadLine()) != null;) Console.Write(Run(line));
        // Prefs are written to the file only once, after standard input ends; commands in between
        // see only the in-memory values.
        PlayerPrefs.Save();
    }

    public static void Load(int scene)
    {
        // Registration must come before LoadScene, which looks up the builder by build index; the
        // Frame that follows runs the first Start and Update calls before the first command is
        // read.
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    /// <summary>Carries out one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        // Host.Objects is a new list after each scene load, so the reference comparison after the
        // command detects a load the command caused.
        var scene = Host.Objects;
        string output;
        // Execute gives null for an unknown command; a bad number, a missing word or an unknown
        // object name throws, and that is also reported as "not a command".
        try { output = Execute(words) ?? $"not a command: {line}\n"; }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            output = $"not a command: {line}\n";
        }
        catch (TargetInvocationException e)
        {
            // Call runs the script method through reflection, so an exception inside it arrives
            // wrapped; the inner exception's type and message are printed.
            output = $"{e.InnerException.GetType().Name}: {e.InnerException.Message}\n";
        }
        // A scene loaded by the command shows its first frame before the next input, as in Unity.
        if (Host.Objects != scene) Host.Frame();
        return output;
    }

    private static string Execute(string[] words)
    {
        switch (words[0])
        {
            case "frames":
                // The third word may only be "space" or "touch"; for example "frames 30 space"
                // holds Space through 30 frames and then releases it.
                if (words.Length > 2 && words[2] != "space" && words[2] != "touch") return null;
                string hold = words.Length > 2 ? words[2] : "";
                Host.SetInput(hold == "touch" ? 1 : 0, hold == "space" ? new[] { KeyCode.Space } : none, none);
                // A count of zero or less runs no frame.
                for (int i = int.Parse(words[1]); i > 0; i--) Host.Frame();
                Host.SetInput(0, none, none);
                return "";
            case "tap":
                // Mouse0 is pressed for this one frame only, because Host.Frame clears the pressed
                // keys at its end.
                Host.SetInput(1, none, new[] { KeyCode.Mouse0 });
                Host.Frame();
                Host.SetInput(0, none, none);
                return "";
            case "hover": Host.MouseEnter(Named(words[1])); return "";
            case "press": Host.PointerDown(Named(words[1])); return "";
            case "release": Host.PointerUp(Named(words[1])); return "";
            case "show": return string.Concat(words.Skip(1).Select(name => Show(Named(name)) + "\n"));
            case "prefs": return string.Concat(Host.Prefs.OrderBy(p => p.Key).Select(p => $"{p.Key}={p.Value}\n"));
        }
        // Any other first word containing a dot is taken as TYPE.METHOD.
        return words[0].Contains('.') ? Call(words) : null;
    }

    /// <summary>TYPE.METHOD [VALUE]: the public method on the scene's first active behaviour of that type.</summary>
    private static string Call(string[] words)
    {
        string[] parts = words[0].Split('.');
        // Only types of the assembly that holds the game scripts are found, and only by their full
        // type name.
        var type = typeof(generator).Assembly.GetType(parts[0]);
        var method = type?.GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public);
        if (method == null) return null;
        // Objects are searched in scene order; ComponentOf gives null for an object without the
        // component, so the first active object that has one wins.
        var target = Host.Objects.Where(o => o.activeInHierarchy).Select(o => Scenes.ComponentOf(o, type)).FirstOrDefault(c => c != null);
        if (target == null) return $"no active {parts[0]} in this scene\n";
        // Each parameter takes the next word in order, converted to the parameter's type; too few
        // words throw IndexOutOfRangeException, and extra words are ignored.
        var args = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType)).ToArray();
        method.Invoke(target, args);
        return "";
    }

    /// <summary>
    /// The ArgumentException makes Run answer "not a command" for an unknown name.
    /// </summary>
    private static GameObject Named(string name) => Host.Find(name) ?? throw new ArgumentException(name);

    private static string Show(GameObject o)
    {
        // The base line is always printed; each part that follows appears only if the object has
        // that component.
        string line = $"{o.name}: {(o.activeInHierarchy ? "active" : "inactive")} position {o.transform.position} scale {o.transform.localScale}";
        var text = o.GetComponent<Text>();
        if (text != null) line += $" text \"{text.text}\" color {text.color}";
        var image = o.GetComponent<Image>();
        if (image != null) line += $" sprite {image.sprite?.name ?? "none"}";
        var sprite = o.GetComponent<SpriteRenderer>();
        if (sprite != null) line += $" sprite shown {sprite.enabled}";
        var body = o.GetComponent<Rigidbody2D>();
        if (body != null) line += $" velocity {body.velocity}";
        return line;
    }
}
