using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh at the start screen of the example host, and plays it with the host's commands.</summary>
public abstract class Play
{
    protected readonly List<string> log = new List<string>();

    protected Play()
    {
        Scenes.Register();
        Engine.log = log.Add;
        Engine.Boot(0, null, 7);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Host.Do(command);
    }

    /// <summary>Starts the level from the start screen, as the game's menu would, with the prefs given.</summary>
    protected static void Start(int level, params string[] prefs)
    {
        if (Application.loadedLevel != 0)
        {
            Application.LoadLevel(0);
            Engine.Frame();
        }
        Do(prefs);
        Do("pref GoingToLevel " + level, "tap StartGame");
    }

    /// <summary>What the screen shows for the name, or null when it is not shown.</summary>
    protected static string Shown(string name) =>
        Engine.Look().Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith(name + ": "))?.Substring(name.Length + 2);

    protected static IEnumerable<GameObject> Named(string prefix) => Engine.Scene.Where(g => g.name.StartsWith(prefix));

    protected static IEnumerable<TableObject> Targets => Engine.Scene.Select(g => g.GetComponent<TableObject>()).Where(t => t != null);
}
