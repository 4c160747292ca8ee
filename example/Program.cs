// The host's part of the game: registers the scenes, loads the one named (MiniGame by default),
// then reads "KEY [FRAMES]" or "wait FRAMES" a line at a time and prints what the screen shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        SceneManager.RegisterScenes(Path.Combine(AppContext.BaseDirectory, "Scenes"));
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "MiniGame");
        Engine.Frame();
        Print();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // No count means one frame; a count that is not a number makes int.Parse throw. For
            // example, "right 10" holds RightArrow for 10 frames, which is 0.2 s of game time.
            int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
            // The word wait presses nothing and only lets the frames pass. Any other word goes
            // through Key, and that key is released again before the screen is printed.
            KeyCode key = words[0] == "wait" ? KeyCode.None : Key(words[0]);
            if (key != KeyCode.None) Input.SetKey(key, true);
            for (int i = 0; i < frames; i++) Engine.Frame();
            if (key != KeyCode.None) Input.SetKey(key, false);
            Print();
        }
    }

    /// <summary>
    /// Apart from the six named keys, a word is upper-cased and parsed as a KeyCode name, so "a"
    /// gives KeyCode.A and an unknown word throws.
    /// </summary>
    static KeyCode Key(string word) => word switch
    {
        "left" => KeyCode.LeftArrow,
        "right" => KeyCode.RightArrow,
        "up" => KeyCode.UpArrow,
        "down" => KeyCode.DownArrow,
        "space" => KeyCode.Space,
        "ctrl" => KeyCode.LeftControl,
        _ => Enum.Parse<KeyCode>(word.ToUpperInvariant())
    };

    public static void Print()
    {
        Console.WriteLine($"--- {Time.time:0.00} s");
        if (MapManager.currentMap != null) Console.WriteLine("map: " + MapManager.currentMap.name);
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            Vector3 p = player.transform.position;
            // A negative x scale marks the sprite as mirrored, and that is printed as facing left.
            Console.WriteLine($"player: ({p.x:0.00}, {p.y:0.00}) facing {(player.transform.localScale.x < 0 ? "left" : "right")}");
        }
        // Objects come parents first. Each active one prints its non-empty text on one line and,
        // if it has an Image, prints its sprite's name or, without a sprite, its colour.
        foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text)) Console.WriteLine($"{go.name}: {text.text.Replace("\n", " / ")}");
            Image image = go.GetComponent<Image>();
            if (image != null) Console.WriteLine($"{go.name}: [{(image.sprite != null ? image.sprite.name : image.color.ToString())}]");
        }
    }
}
