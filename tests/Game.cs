using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty PlayerPrefs and loads its scene through the start's builders.</summary>
public abstract class Game
{
    protected Game()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    protected static void Load(int scene, params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Program.Load(scene);
    }

    protected static string Run(params string[] commands) => string.Concat(commands.Select(Program.Run));
    protected static GameObject Find(string name) => Host.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static bool Shown(string name) => Find(name).activeInHierarchy;
    protected static GameObject Character => Get<loadMapChar>("mainCam").charChar;

    /// <summary>Runs frames as a player would, jumping whenever an obstacle is up to 3 units ahead.</summary>
    protected static void Play(int frames, bool jump = true)
    {
        for (int i = 0; i < frames; i++)
        {
            float x = Character.transform.position.x;
            bool near = jump && Host.Objects.Any(o => o.name == "obstacle" && o.activeInHierarchy && o.transform.position.x - x is > 0 and <= 3);
            Run(near ? "frames 1 space" : "frames 1");
        }
    }
}
