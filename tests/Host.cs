/*
 * Drives the engine for the tests. Start clears the engine and the game's static managers before
 * loading a scene, so every test begins from the same state; the other helpers advance frames
 * while setting keys through Input.SetKey. RunUntil, Idle and WalkTo run frames until a condition
 * holds and stop at a frame limit. Find, FindAll and Texts read only objects that are active in
 * the hierarchy. Scenes are registered once, from a Scenes folder beside the test binaries.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the example's scenes as the console host does, from a fresh start each time.
public static class Host
{
    static Host()
    {
        SceneManager.RegisterScenes(Path.Combine(AppContext.BaseDirectory, "Scenes"));
    }

    public static void Start(string scene)
    {
        // Every static store the game keeps across scenes is reset here; without this, state from
        // an earlier test would carry into the next.
        Engine.Reset();
        LocaleManager.commonTexts.Clear();
        SavefileManager.savefileData = new SavefileData();
        StackManager.stacks.Clear();
        GameManager.enabledPlayer = GameManager.enabledMainMenu = GameManager.enabledMapAutoEvent = true;
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    public static void Press(KeyCode key, int frames = 1)
    {
        Input.SetKey(key, true);
        Run(frames);
        Input.SetKey(key, false);
    }

    // Runs frames until the condition holds, at most max.
    public static void RunUntil(Func<bool> until, int max)
    {
        for (int i = 0; i < max && !until(); i++) Engine.Frame();
    }

    public static void Hold(KeyCode key, Func<bool> until, int max = 2000)
    {
        Input.SetKey(key, true);
        RunUntil(until, max);
        Input.SetKey(key, false);
    }

    public static T[] FindAll<T>() where T : Component =>
        Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();

    public static T Find<T>() where T : Component => FindAll<T>().FirstOrDefault();

    public static string[] Texts() =>
        Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>()).Where(t => t != null && t.text != "").Select(t => t.text).ToArray();

    public static string Map => MapManager.currentMap == null ? null : MapManager.currentMap.name;

    public static Transform Player => GameObject.FindWithTag("Player").transform;

    // Runs until the player is free and no dialog is open, pressing Z through every dialog.
    public static void Idle(int max = 3000)
    {
        int calm = 0;
        for (int i = 0; i < max && calm < 10; i++)
        {
            bool dialog = Find<Dialog>() != null;
            // Z is held only on even steps and released after every frame, so each hold is a
            // separate press. calm counts steps in a row with no dialog and the player enabled,
            // and ten such steps are needed.
            if (dialog && i % 2 == 0) Input.SetKey(KeyCode.Z, true);
            Engine.Frame();
            Input.SetKey(KeyCode.Z, false);
            calm = !dialog && GameManager.enabledPlayer ? calm + 1 : 0;
        }
        if (calm < 10) throw new TimeoutException("the game did not come to rest");
    }

    // Walks until the player's x passes the given one.
    public static void WalkTo(float x)
    {
        // The direction is fixed once, from the start position. The walk stops on the first frame
        // past x, and then one more frame runs.
        KeyCode key = x < Player.position.x ? KeyCode.LeftArrow : KeyCode.RightArrow;
        Hold(key, () => key == KeyCode.LeftArrow ? Player.position.x <= x : Player.position.x >= x, 1000);
        Run(1);
    }

    public static void Survey()
    {
        Press(KeyCode.Z);
        Idle();
    }
}
