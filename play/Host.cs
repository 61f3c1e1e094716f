/*
 * Turns one typed line into an action on the running game and returns the text to print. Do splits
 * the line into a command word and its argument, checks the argument, acts through Engine, then
 * runs one frame, or two when the scene changed, so the effect is in place for the next command. A
 * rejected command returns its message at once and runs no frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The typed commands: each one runs one frame after it, and returns what it prints.
public static class Host
{
    public static string Do(string line)
    {
        // The count of 2 keeps the rest of the line whole: "slide Panel/Slider 0.5" gives "slide"
        // and "Panel/Slider 0.5". A blank line gives no words and returns "" without a frame.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1] : "";
        string output = "";
        switch (words[0])
        {
            case "scene":
                if (!Engine.Scenes.ContainsKey(arg)) return "no scene " + arg + "\n";
                SceneManager.LoadScene(arg);
                break;
            case "click":
                var target = Engine.Find(arg);
                if (target?.GetComponent<Button>() == null) return "no button " + arg + "\n";
                // A found button that Engine.Click refuses still gets its frame; only the printed
                // message differs.
                if (!Engine.Click(target)) output = arg + " can't be touched\n";
                break;
            case "spin":
                if (!Number(arg, out float dx)) return "spin takes pixels\n";
                Spin(dx);
                break;
            case "key":
                if (!Enum.TryParse(arg, out KeyCode key)) return "no key " + arg + "\n";
                Engine.PressKey(key);
                break;
            case "wait":
                if (!Number(arg, out float seconds)) return "wait takes seconds\n";
                Engine.Run(seconds);
                break;
            case "slide":
                string[] slide = arg.Split(' ');
                var slider = Engine.Find(slide[0])?.GetComponent<Slider>();
                // With no value after the path, slide has one entry, so the length check returns
                // this message.
                if (slider == null || slide.Length < 2 || !Number(slide[1], out float value)) return "slide takes a slider's path and a value\n";
                slider.value = value;
                break;
            case "show":
                output = Show();
                break;
            default:
                return "no command " + words[0] + "\n";
        }
        var scene = Engine.Objects;
        Engine.Frame();
        // The list captured before the frame is compared by reference, so any other list object
        // after the frame counts as a scene change.
        if (Engine.Objects != scene) Engine.Frame(); // a new scene starts before the next command
        return output;
    }

    // Presses on the wheel, drags dx pixels, lets go, and runs until the wheel has stopped.
    private static void Spin(float dx)
    {
        // The drag starts at the screen centre and moves only along x: dx 200 on a 1080 by 1920
        // screen goes from (540, 960) to (740, 960).
        var centre = new Vector3(Screen.width / 2f, Screen.height / 2f);
        var end = centre + new Vector3(dx, 0f);
        Engine.SetMouse(centre, down: true);
        Engine.Frame();
        Engine.SetMouse(end);
        Engine.Frame();
        Engine.SetMouse(end, up: true);
        Engine.Frame();
        Engine.Run(4.5f);
    }

    // The screen as text: every active Text and button, and whether the wheel is shown.
    public static string Show()
    {
        var screen = new StringBuilder("scene " + Engine.Scene + "\n");
        foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            var text = g.GetComponent<Text>();
            if (text != null) screen.Append("  " + Path(g) + ": " + text.text + "\n");
            // An object with both a Text and a Button gives two lines, the button's in brackets.
            if (g.GetComponent<Button>() != null) screen.Append("  [" + Path(g) + "] " + (Engine.CanTouch(g) ? "on" : "off") + "\n");
        }
        var wheel = Engine.Find("Wheel")?.GetComponent<Animator>();
        if (wheel != null) screen.Append("  wheel " + (wheel.GetBool("isHidden") ? "hidden" : "shown") + "\n");
        return screen.ToString();
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse on any machine locale, while "0,5" is rejected.
    /// </summary>
    private static bool Number(string text, out float number) =>
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);

    /// <summary>
    /// Walks up to the root, so a child reads like "CanvasInterface/SpinButton".
    /// </summary>
    private static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
}
