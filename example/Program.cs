/*
 * Runs the game from text commands. Main registers the scenes and loads Menu. It then passes each
 * standard-input line to Execute until input ends or a quit command returns false, and calls
 * Engine.Quit last. Execute turns each command into simulated frames: frames, key, click and hold
 * set Input through Frames for a count of frames, press clicks a named Button inside one frame,
 * load switches scene at once, and show prints the active objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console player: starts at Menu and reads commands, one a line (see README.md).
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Execute(line, Console.Out)) { }
        Engine.Quit();
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.LoadScene("Menu");
    }

    /// <summary>Carries out one command; false once it is quit.</summary>
    public static bool Execute(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing and keep the loop reading.
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        switch (words[0])
        {
            case "frames":
                Frames(Count(words, 1), new KeyCode[0], false, Vector3.zero);
                break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                Frames(Count(words, 2), new[] { key }, false, Vector3.zero);
                break;
            case "click":
                Frames(1, new KeyCode[0], true, Point(words));
                break;
            case "hold":
                // The count is the fourth word, after x and y: "hold 100 200 30" touches (100,
                // 200) for 30 frames.
                Frames(Count(words, 3), new KeyCode[0], true, Point(words));
                break;
            case "press":
                GameObject go = GameObject.Find(words[1]);
                Button button = go == null ? null : go.GetComponent<Button>();
                // When the button is found, Engine.Frame runs the click after the frame's Start
                // calls and before Update, and a button that is not interactable ignores it.
                if (button == null) output.WriteLine("no button " + words[1]);
                else Engine.Frame(() => { if (button.interactable) button.onClick.Invoke(); });
                break;
            case "load":
                Engine.LoadScene(words[1]);
                break;
            case "show":
                Show(output);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    static int Count(string[] words, int index)
    {
        // A missing count means one frame: "frames" gives 1, and "frames 10" gives 10.
        return words.Length > index ? int.Parse(words[index]) : 1;
    }

    static Vector3 Point(string[] words)
    {
        // Invariant culture makes "1.5" read the same under any locale.
        return new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
    }

    // The first frame of a key or a tap is the one on which it goes down.
    static void Frames(int count, KeyCode[] keys, bool finger, Vector3 at)
    {
        for (int i = 0; i < count; i++)
        {
            Input.Set(keys, i == 0 ? keys : new KeyCode[0], finger, finger && i == 0, at);
            Engine.Frame();
        }
        // Clearing after the last frame keeps keys and touches from staying held into the next
        // command.
        Input.Clear();
    }

    /// <summary>The screen as text: each active object, its position and what it shows.</summary>
    public static void Show(TextWriter output)
    {
        output.WriteLine("== " + Engine.scene + " ==");
        foreach (GameObject go in Engine.ActiveObjects())
        {
            List<string> shows = new List<string>();
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.sprite != null) shows.Add("sprite " + sprite.sprite.name);
            Text text = go.GetComponent<Text>();
            // Newlines are escaped so that each object stays on one output line, and a null text
            // prints as empty quotes.
            if (text != null) shows.Add("text \"" + (text.text ?? "").Replace("\n", "\\n") + "\"");
            Image image = go.GetComponent<Image>();
            if (image != null) shows.Add("fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + (image.sprite != null ? " image " + image.sprite.name : ""));
            Button button = go.GetComponent<Button>();
            if (button != null) shows.Add(button.interactable ? "button on" : "button off");
            output.WriteLine(go.name + " " + go.transform.position + (shows.Count > 0 ? ": " + string.Join(", ", shows) : ""));
        }
    }
}
