/*
 * Drives the game from text commands. Start resets the engine, sets the screen size and registers
 * the scenes. It then parks an inactive fade object that survives loads as the scene manager's
 * TransitionPrefab, and loads scene 0 at once. Run splits a line into a verb and the rest and
 * dispatches it: a recognised key, click, send or show is followed by one Engine.Frame of Step
 * seconds, wait runs many frames, and gui runs one before checking what was drawn. Click and Send
 * reach scripts through SendMessage, and Show reports an object's state on one line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the engine's part: hands the engine the scene list, loads the title, and turns each
/// command into key presses, button clicks or messages, each followed by one 0.02 s frame.
/// </summary>
public class Host
{
    /// <summary>
    /// One frame's length in seconds; wait converts seconds into a count of these.
    /// </summary>
    public const float Step = 0.02f;

    public const string Usage = "Commands: wait S | key K | click NAME | send NAME METHOD [ARG] | gui TEXT | show NAME";

    /// <summary>True once the game has called Application.Quit.</summary>
    public bool Quit { get { return Engine.quitRequested; } }

    public void Start(int width, int height)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        Scenes.Register();
        GameObject fade = new GameObject("FadeTransition");
        // Kept inactive so it serves only as a template: SMSceneManager clones it for each load
        // and activates the clone.
        fade.SetActive(false);
        fade.AddComponent<SMFadeTransition>().overlayTexture = new Texture("overlayTexture");
        UnityEngine.Object.DontDestroyOnLoad(fade);
        SMGameEnvironment.Instance.SceneManager.TransitionPrefab = fade;
        // Builds scene 0 immediately rather than waiting for a frame.
        Engine.LoadLevelNow(0);
    }

    /// <summary>Runs one command line and returns what the host itself has to say.</summary>
    public string Run(string line)
    {
        // At most two pieces, so everything after the verb, spaces included, stays in rest; a
        // blank line returns at once and runs no frame.
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return string.Empty;
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        string reply = string.Empty;
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames of Step: "wait 1" gives 50 frames, and "wait 0"
                // still runs one.
                int frames = Math.Max(1, (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Step));
                // Stops early once the game has quit.
                for (int i = 0; i < frames && !Quit; i++)
                    Engine.Frame(Step);
                return string.Empty;
            case "key":
                KeyCode key;
                // Names match KeyCode ignoring case; an unknown name returns before any key is
                // pressed or frame is run.
                if (!Enum.TryParse(rest, true, out key))
                    return "no key " + rest;
                Input.Press(key);
                break;
            case "click":
                reply = Click(rest);
                break;
            case "send":
                reply = Send(rest);
                break;
            case "gui":
                GUI.Click(rest);
                Engine.Frame(Step);
                // GUI.Click comes before the frame, and the reply is checked against what that
                // frame drew: empty only when a button with exactly this text was drawn.
                return GUI.drawn.Contains("button " + rest) ? string.Empty : "no button " + rest + " on screen";
            case "show":
                reply = Show(rest);
                break;
            default:
                return Usage;
        }
        Engine.Frame(Step);
        return reply;
    }

    static string Click(string name)
    {
        GameObject button = GameObject.Find(name);
        BoxCollider collider = button == null ? null : button.GetComponentInChildren<BoxCollider>();
        // An object GameObject.Find misses, or one with no enabled BoxCollider on itself or a
        // child, gets no messages.
        if (collider == null || !collider.enabled)
            return name + " does not respond";
        // Every ButtonMessage on the object fires, in the order added, and each target gets its
        // method with no argument.
        foreach (ButtonMessage wire in button.GetComponents<ButtonMessage>())
            wire.target.SendMessage(wire.method);
        return string.Empty;
    }

    static string Send(string rest)
    {
        // Three pieces at most: NAME, METHOD and an optional ARG that keeps any spaces.
        string[] parts = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 2)
            return Usage;
        GameObject target = GameObject.Find(parts[0]);
        if (target == null)
            return "no active object " + parts[0];
        if (parts.Length == 2)
        {
            target.SendMessage(parts[1]);
            return string.Empty;
        }
        int number;
        float real;
        // The argument's type is tried as int, then float, then string: "3" sends 3, "0.5" sends
        // 0.5f, and "on" sends the text itself.
        if (int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            target.SendMessage(parts[1], number);
        else if (float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out real))
            target.SendMessage(parts[1], real);
        else
            target.SendMessage(parts[1], parts[2]);
        return string.Empty;
    }

    /// <summary>One line: active or not, position, and the label, sprite, panel, collider and
    /// audio of the object (or, for label, sprite and collider, of its first child with one).</summary>
    public static string Show(string name)
    {
        GameObject found = GameObject.Find(name);
        // Falls back to every live object so that inactive ones can be shown too; with duplicate
        // names, the last in creation order wins.
        if (found == null)
            foreach (GameObject go in Engine.AllObjects)
                if (go.name == name)
                    found = go;
        if (found == null)
            return "no object " + name;
        StringBuilder text = new StringBuilder(name);
        text.Append(found.activeInHierarchy ? ": active" : ": inactive");
        text.Append(" at ").Append(found.transform.position);
        UILabel label = Own<UILabel>(found);
        if (label != null)
            text.Append(", label \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        UISprite sprite = Own<UISprite>(found);
        if (sprite != null)
            text.Append(", sprite ").Append(sprite.spriteName).Append(' ').Append(sprite.color);
        UIPanel panel = found.GetComponent<UIPanel>();
        if (panel != null)
            text.Append(", panel alpha ").Append(panel.alpha.ToString("F2", CultureInfo.InvariantCulture));
        Collider collider = Own<Collider>(found);
        if (collider != null)
            text.Append(", collider ").Append(collider.enabled ? "on" : "off");
        AudioSource audio = found.GetComponent<AudioSource>();
        if (audio != null)
            text.Append(", volume ").Append(audio.volume.ToString("F2", CultureInfo.InvariantCulture));
        return text.ToString();
    }

    /// <summary>
    /// Looks at the object, then at its direct children in order; grandchildren are not searched.
    /// </summary>
    static T Own<T>(GameObject go) where T : Component
    {
        T own = go.GetComponent<T>();
        if (own != null)
            return own;
        foreach (Transform child in go.transform)
        {
            own = child.gameObject.GetComponent<T>();
            if (own != null)
                return own;
        }
        return null;
    }
}
