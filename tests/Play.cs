/*
 * Drives scene 0 for the tests. NewGame wipes PlayerPrefs, writes the requested prefs, resets the
 * static input and quit flags, loads the scene and caches its tilesInstantiate in Spawner.
 * StartRun builds on NewGame and presses start. Crash and CoinPrefab read Spawner, so NewGame or
 * StartRun must come first. The other helpers step frames, capture console text or look components
 * up again on each access.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays scene 0 as the example does, from cleared settings.</summary>
static class Play
{
    /// <summary>
    /// Assigned only by NewGame. It holds the spawner of the most recently loaded scene.
    /// </summary>
    public static tilesInstantiate Spawner;

    /// <summary>
    /// An int value goes to SetInt and any other value is unboxed as float, so ("tilemin", 4) is
    /// stored as an int and ("bulletspeed", 25f) as a float, while a boxed double would throw
    /// InvalidCastException.
    /// </summary>
    public static void NewGame(params (string key, object value)[] prefs)
    {
        // Clearing first keeps saved values from an earlier test out of this one.
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs)
            if (value is int i)
                PlayerPrefs.SetInt(key, i);
            else
                PlayerPrefs.SetFloat(key, (float)value);
        // These flags are static and outlive the previous test, so they are reset before the load.
        Input.mouseHeld = false;
        Engine.quitRequested = false;
        // Prefs are written before the load so the loaded scene can read them.
        GameScenes.Load(0);
        Spawner = Find<tilesInstantiate>();
    }

    /// <summary>Starts a run with button 8; without the world, nothing spawns.</summary>
    public static void StartRun(bool world, params (string key, object value)[] prefs)
    {
        NewGame(prefs);
        if (!world)
        {
            // Disabling the spawner and destroying every TilesDestroy set leaves an empty field,
            // so the tests see only the tiles they place themselves.
            Spawner.gameObject.SetActive(false);
            foreach (TilesDestroy set in UnityEngine.Object.FindObjectsOfType<TilesDestroy>())
                UnityEngine.Object.Destroy(set.gameObject);
        }
        Assert.True(GameScenes.Press("start"));
    }

    /// <summary>A rock dropped on the craft, then the game-over delay.</summary>
    public static void Crash()
    {
        UnityEngine.Object.Instantiate(Spawner.enemies[1], Craft.position, Quaternion.identity);
        GameScenes.Run(60);
    }

    public static void Escape()
    {
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
    }

    public static bool RunUntil(Func<bool> done, int frames = 600)
    {
        // done is checked before each frame, so a condition that already holds runs zero frames,
        // and the loop stops after frames steps at most.
        for (int i = 0; i < frames && !done(); i++)
            Engine.Frame();
        // The final check reports whether the condition held within the limit.
        return done();
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // The finally block restores the previous writer even if action throws.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static bool Press(string name) => GameScenes.Press(name);
    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// The Player tag is looked up on every access, so this fails whenever no object carries that
    /// tag.
    /// </summary>
    public static Transform Craft => GameObject.FindGameObjectWithTag("Player").transform;
    public static ValuesSettingScript Values => Craft.GetComponent<ValuesSettingScript>();
    public static playerFiring Firing => Craft.GetComponent<playerFiring>();
    public static GameGUIController Gui => Find<GameGUIController>();
    public static soundManager Sounds => Find<soundManager>();
    public static GameObject CoinPrefab => Spawner.enemies[0].GetComponent<EnemyTileScript>().Coin;
    /// <summary>
    /// Reads the text of the TextMesh on the tile's first child, which is the number the tile
    /// shows.
    /// </summary>
    public static string Shown(EnemyTileScript tile) => tile.transform.GetChild(0).GetComponent<TextMesh>().text;
}
