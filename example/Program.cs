/*
 * Runs the game from typed lines: Main boots the scenes, with the optional first argument picking
 * the level screen, then hands each console line to Run until Engine.quit is set or input ends.
 * Run turns a verb into frames: key and wait step the engine directly, while click, send and touch
 * first act on an active object found by name and then step one frame, so whatever they asked for,
 * such as a scene load, takes effect; show prints the active object tree.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part, which Unity plays in the real game: builds the scenes (Scenes), loads scene 0,
/// steps frames and takes a player's typed commands, one a line, until Application.Quit or the end
/// of input.
/// </summary>
public static class Program
{
    // A power of two, so the timers of the scripts land on whole frames.
    public const float Frame = 1f / 32;

    public static void Main(string[] args)
    {
        Scenes.Boot(args.Length > 0 ? args[0] : "LevelSelection");
        string line;
        // Engine.quit is tested before reading, so a quit stops the loop without waiting for
        // another line.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // The key is the verb plus its argument count, so "send Enemy ApplyDamage 40" becomes
        // "send 3" and a wrong count falls through to Unknown command.
        string command = words[0] + " " + (words.Length - 1);
        KeyCode key;
        float number;
        if (command == "show 0")
        {
            Console.WriteLine("Scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale);
            foreach (GameObject o in Engine.objects)
                if (o.transform.parent == null)
                    Show(o, "");
        }
        else if (command == "click 1")
            Click(Named(words[1]));
        else if (command == "key 1" && Enum.TryParse(words[1], out key))
            Engine.Step(Frame, key);
        else if (command == "wait 1" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            // Seconds become whole frames by rounding: wait 2.4 gives 76.8, so 77 frames, and wait
            // 0.1 gives 3. Under a time scale of zero these frames add no scaled time.
            for (int i = (int)Math.Round(number / Frame); i > 0 && !Engine.quit; i--)
                Engine.Step(Frame);
        }
        else if (command == "send 2" || command == "send 3")
        {
            object value = null;
            // A fourth word must parse; with three words value stays null and SendMessage calls
            // the method with no argument.
            if (words.Length == 4 && !Value(words[3], out value))
                Console.WriteLine("Not a number or true/false: " + words[3]);
            else
                Send(Named(words[1]), words[2], value);
        }
        else if (command == "touch 2")
            Touch(Named(words[1]), Named(words[2]));
        else
            Console.WriteLine("Unknown command: " + line);
    }

    static GameObject Named(string name)
    {
        GameObject o = GameObject.Find(name);
        // Find sees only objects active in the hierarchy; the caller gets null and each action
        // returns early on it.
        if (!o)
            Console.WriteLine("No active object named " + name);
        return o;
    }

    static bool Value(string word, out object value)
    {
        bool flag;
        float number;
        // bool is tried before float, so "true" stays a bool and "40" becomes 40f, which
        // Engine.Send converts to the parameter's type.
        value = bool.TryParse(word, out flag) ? (object)flag
            : float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : null;
        return value != null;
    }

    // The event system selects the button, then its onClick runs, within a frame.
    static void Click(GameObject o)
    {
        if (!o)
            return;
        Button button = o.GetComponent<Button>();
        if (!button)
            Console.WriteLine(o.name + " is not a button");
        else if (button.enabled && button.interactable)
        {
            // Selection is set before the handlers run, so a handler that reads the selected
            // object sees this button.
            EventSystem.current.SetSelectedGameObject(o);
            button.onClick.Invoke();
            Engine.Step(Frame);
        }
    }

    // As a weapon's hit would, within a frame.
    static void Send(GameObject o, string methodName, object value)
    {
        if (!o)
            return;
        o.SendMessage(methodName, value);
        Engine.Step(Frame);
    }

    static void Touch(GameObject o, GameObject other)
    {
        if (!o || !other)
            return;
        Collider collider = other.GetComponent<Collider>();
        if (!collider)
        {
            Console.WriteLine(other.name + " has no collider");
            return;
        }
        // Both messages go out; a script answers only the one it defines, since Engine.Send skips
        // methods that are missing or take a different number of arguments.
        o.SendMessage("OnTriggerEnter", collider);
        o.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
        Engine.Step(Frame);
    }

    static void Show(GameObject o, string indent)
    {
        // An inactive object is skipped with its whole subtree, matching what Find can see.
        if (!o.activeSelf)
            return;
        string line = indent + o.name;
        Text text = o.GetComponent<Text>();
        if (text)
            line += " \"" + text.text + "\"";
        Image image = o.GetComponent<Image>();
        if (image && !image.enabled)
            line += " (hidden image)";
        Button button = o.GetComponent<Button>();
        if (button && !(button.enabled && button.interactable))
            line += " (not interactable)";
        Animation animation = o.GetComponent<Animation>();
        if (animation && animation.playing != null)
            line += " plays " + animation.playing + string.Concat(animation.queued.ConvertAll(clip => ", then " + clip));
        Console.WriteLine(line);
        for (int i = 0; i < o.transform.childCount; i++)
            Show(o.transform.GetChild(i).gameObject, indent + "  ");
    }
}
