using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game: builds scene 0 and plays it on commands read one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScenes.Load(0);
        Console.WriteLine("commands: run N, press NAME, key escape, drag X, lift, show, quit");
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] word = line.Trim().Split(' ', 2);
            switch (word[0])
            {
                case "run":
                    GameScenes.Run(int.Parse(word[1]));
                    break;
                case "press":
                    if (!GameScenes.Press(word[1]))
                        Console.WriteLine("no shown, interactable button " + word[1]);
                    break;
                case "key":
                    Input.PressKey(KeyCode.Escape);
                    Engine.Frame();
                    break;
                case "drag":
                    GameScenes.Drag(float.Parse(word[1], CultureInfo.InvariantCulture));
                    break;
                case "lift":
                    Input.mouseHeld = false;
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        PlayerPrefs.Save();
    }

    static void Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine($"scene {scene.buildIndex} ({scene.name}), time {Time.time:0.00}, time scale {Time.timeScale}");
        GameObject craft = GameObject.FindGameObjectWithTag("Player");
        if (craft != null)
        {
            string ship = string.Join(" ", Enumerable.Range(0, craft.transform.childCount)
                .Select(i => craft.transform.GetChild(i).gameObject).Where(g => g.activeSelf).Select(g => g.name));
            Console.WriteLine($"state {craft.GetComponent<playerControlScript>().currentGameState}, craft at {craft.transform.position}, showing [{ship}], bullet type {craft.GetComponent<playerFiring>().bulletTypeNumber}");
            EnemyTileScript[] tiles = UnityEngine.Object.FindObjectsOfType<EnemyTileScript>();
            Console.WriteLine("tiles " + tiles.Count(t => !t.IsRock) + " [" + string.Join(" ", tiles.Where(t => !t.IsRock && t.transform.position.y < craft.transform.position.y + 8)
                .Select(t => t.transform.GetChild(0).GetComponent<TextMesh>().text)) + " in view], rocks " + tiles.Count(t => t.IsRock)
                + ", shots " + UnityEngine.Object.FindObjectsOfType<bulletScript>().Length + ", coins " + UnityEngine.Object.FindObjectsOfType<CoinScript>().Length);
        }
        soundManager sounds = UnityEngine.Object.FindObjectOfType<soundManager>();
        if (sounds != null)
            Console.WriteLine("sound " + (sounds.SoundState ? "on" : "off") + ", playing [" + string.Join(" ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.gameObject.name)) + "]");
        GameGUIController gui = UnityEngine.Object.FindObjectOfType<GameGUIController>();
        if (gui == null)
            return;
        foreach (Transform panel in Enumerable.Range(0, gui.transform.childCount).Select(gui.transform.GetChild).Where(p => p.gameObject.activeInHierarchy))
        {
            var parts = Enumerable.Range(0, panel.childCount).Select(panel.GetChild).Where(c => c.gameObject.activeSelf).Select(Describe);
            Console.WriteLine("panel " + panel.gameObject.name + ": " + string.Join(", ", parts));
        }
    }

    /// <summary>A text as name=value; a button by name, * when picked, (off) when not interactable, and its shown children.</summary>
    static string Describe(Transform item)
    {
        Text text = item.GetComponent<Text>();
        if (text != null)
            return item.gameObject.name + "=" + text.text;
        Button button = item.GetComponent<Button>();
        string shown = string.Join(" ", Enumerable.Range(0, item.childCount).Select(item.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.gameObject.name));
        return "[" + item.gameObject.name + (button.image.color.Equals(Color.cyan) ? "*" : "") + (button.interactable ? "" : " (off)")
            + (shown.Length > 0 ? " " + shown : "") + (button.image.sprite != null ? " " + button.image.sprite.name : "") + "]";
    }
}
