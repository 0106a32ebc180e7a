// Plays Unity's part and no more: sets the data folder, instantiates the start view, runs frames
// at a fixed step and reads typed lines:
//   tap NAME[@TEXT|#N] | hold SECONDS | type NAME TEXT | wait SECONDS | escape | background | foreground | print | quit
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public class Player
{
    public const float Step = 1f / 30f;
    readonly float speed;

    /// <summary>speed: how many times faster than real time the frames run.</summary>
    public Player(float speed = 1f) { this.speed = speed; }

    public void Start()
    {
        UnityEngine.Object.Instantiate(Resources.Load("scene"));
        Wait(Step);
    }

    /// <summary>Runs frames for this many seconds of game time, paced to the clock.</summary>
    public void Wait(float seconds)
    {
        for (float t = 0; t < seconds - Step / 2 && !Host.QuitRequested; t += Step)
        {
            Host.Step(Step);
            Thread.Sleep((int)(Step * 1000 / speed));
        }
    }

    /// <summary>Carries out one typed line; returns false once the game has quit.</summary>
    public bool Do(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0].ToLowerInvariant())
        {
            case "tap":
                if (!UICamera.Tap(Find(arg))) Console.WriteLine("nothing to tap named " + arg);
                break;
            case "hold": Host.HoldMouse(true); Wait(float.Parse(arg)); Host.HoldMouse(false); break;
            case "type":
                string[] field = arg.Split(new[] { ' ' }, 2);
                GameObject box = Find(field[0]);
                UIInput input = box ? box.GetComponent<UIInput>() : null;
                if (input == null) Console.WriteLine("nothing to type into named " + field[0]);
                else input.value = field.Length > 1 ? field[1] : "";
                break;
            case "wait": Wait(float.Parse(arg)); return !Host.QuitRequested;
            case "escape": Host.PressKey(KeyCode.Escape); break;
            case "background": Host.Focus(false); break;
            case "foreground": Host.Focus(true); break;
            case "print": Console.Write(Screen()); break;
            case "quit": Host.Quit(); return false;
            case "": break;
            default: Console.WriteLine("tap NAME[@TEXT|#N] | hold SECONDS | type NAME TEXT | wait SECONDS | escape | background | foreground | print | quit"); break;
        }
        Wait(Step);
        return !Host.QuitRequested;
    }

    /// <summary>The active object NAME; for NAME@TEXT, the one under the nearest parent of a label
    /// reading TEXT that has an active NAME under it; for NAME#N, the N-th active NAME.</summary>
    public static GameObject Find(string arg)
    {
        string[] at = arg.Split(new[] { '@' }, 2);
        List<GameObject> all = Host.ActiveObjects();
        string[] nth = arg.Split('#');
        if (nth.Length == 2) return all.FindAll(g => g.name == nth[0]).ElementAtOrDefault(int.Parse(nth[1]) - 1);
        if (at.Length == 1) return all.Find(g => g.name == arg);
        foreach (GameObject l in all)
            if (l.GetComponent<UILabel>() != null && l.GetComponent<UILabel>().text == at[1])
                for (Transform row = l.transform.parent; row != null; row = row.parent)
                {
                    GameObject go = all.Find(g => g.name == at[0] && Under(g.transform, row));
                    if (go != null) return go;
                }
        return null;
    }

    /// <summary>The active panels (objects whose UIBase has no UIBase above it) with their labels' texts.</summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject g in Host.ActiveObjects())
        {
            if (g.GetComponent<UIBase>() == null || HasPanelAbove(g.transform.parent)) continue;
            sb.AppendLine("[" + g.name + "]");
            foreach (GameObject l in Host.ActiveObjects())
            {
                UILabel label = l.GetComponent<UILabel>();
                if (label != null && label.enabled && label.text.Length > 0 && Under(l.transform, g.transform))
                    sb.AppendLine("  " + l.name + ": " + label.text);
            }
        }
        return sb.ToString();
    }

    static bool HasPanelAbove(Transform t) { return t != null && (t.GetComponent<UIBase>() != null || HasPanelAbove(t.parent)); }
    static bool Under(Transform t, Transform root) { return t != null && (t == root || Under(t.parent, root)); }

    public static void Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.GetFullPath(string.IsNullOrEmpty(data) ? "PlayerData" : data));
        Player player = new Player();
        player.Start();
        string line;
        while ((line = Console.ReadLine()) != null && player.Do(line)) { }
        if (!Host.QuitRequested) Host.Quit();
        // The game's network thread would keep the process alive, as the player ends it.
        Environment.Exit(0);
    }
}
