// The console player: it does the engine's part for the game. It builds each scene (Scenes.cs),
// runs the frames (60 to a second of game time) and turns typed commands into taps, holds, drags,
// clicks and keys. It starts in scene 0 and reads commands until their end, quit, or the game quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game without the engine's own loop, turning typed command lines into frames of input.
/// Run wires the output and scene builder into Engine, starts the scene, then passes each line to
/// Do, which picks the input to fake. Every step of game time goes through Frame, so a click or key
/// lasts exactly one frame. Press and Drag aim the shared Engine.Mouse at an object before sending
/// its messages. Show prints a line of state for each object it finds.
/// </summary>
public static class Player
{
    public static void Main() => Run(Console.In, Console.Out);

    /// <summary>A run of the game from scene N, with the commands read from input.</summary>
    public static void Run(TextReader input, TextWriter output, int scene = 0)
    {
        // Output and the scene builder must be set before Start, which builds the first scene
        // through them.
        Engine.Out = output;
        Engine.BuildScene = Scenes.Build;
        Engine.Start(scene);
        string line;
        // Reading stops at end of input or once the game quits, even with lines left.
        while (!Engine.Quitting && (line = input.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try
            {
                Do(words);
            }
            catch (Exception e)
            {
                // A bad or short command is reported here and the loop goes on to the next line.
                // Examples are an unparsable number or a missing word that makes the index run
                // past the array.
                output.WriteLine($"error in '{line}': {e.Message}");
            }
        }
    }

    static void Do(string[] words)
    {
        // Numbers are read with the invariant culture, so "0.5" means a half whatever the
        // machine's locale.
        float[] Numbers(int from) => words.Skip(from).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        switch (words[0])
        {
            // A tap passes 0 seconds to Press, so the button is released straight after its one
            // down frame.
            case "tap": Press(words[1], words.Length > 2 ? int.Parse(words[2]) : 0, 0); break;
            case "hold": Press(words[1], 0, Numbers(2)[0]); break;
            case "drag": Drag(words[1], Numbers(2)); break;
            case "click":
                var at = Numbers(1);
                Engine.Mouse = new Vector3(at[0], at[1]);
                Engine.MouseDown = true;
                Frame();
                break;
            case "key":
                // Key names are matched without regard to case, so "space" works as well as
                // "Space".
                Engine.Keys.Add(Enum.Parse<KeyCode>(words[1], true));
                Frame();
                break;
            case "wait": Frames(Numbers(1)[0]); break;
            case "show": Show(words.Skip(1).ToArray()); break;
            default: Engine.Print($"no command '{words[0]}'"); break;
        }
    }

    static void Frame()
    {
        Engine.Frame();
        // Clearing after the frame limits the mouse-down flag and pressed keys to the frame they
        // were set for.
        Engine.MouseDown = false;
        Engine.Keys.Clear();
    }

    static void Frames(float seconds)
    {
        // The count is rounded, so at 60 frames a second, 0.5 s gives 30 frames. A zero or
        // negative time gives none.
        for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0 && !Engine.Quitting; i--) Frame();
    }

    /// <summary>An active object inside the view (x -3..3, y -5..5), or null.</summary>
    static GameObject OnScreen(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) return null;
        var p = go.transform.position;
        return Math.Abs(p.x) <= 3 && Math.Abs(p.y) <= 5 ? go : null;
    }

    /// <summary>Presses a button, sending its down message to the scene's script, and lets it go after that many seconds.</summary>
    static void Press(string name, int number, float seconds)
    {
        var go = OnScreen(name);
        // A name works only if it is on screen and has down and up messages wired in
        // Scenes.Buttons.
        if (go == null || !Scenes.Buttons.TryGetValue(name, out var messages))
        {
            Engine.Print($"{name} is not on screen");
            return;
        }
        if (go.GetComponent<tk2dButton>() is tk2dButton button && !button.enabled)
        {
            Engine.Print($"{name} does not respond");
            return;
        }
        // The mouse is put on the button so the scene's script sees the press where the button is.
        Engine.Mouse = go.transform.position;
        var script = Scenes.Script;
        script.SendMessage(messages.down, number);
        Frame();
        // The down frame already used one frame of time. For a 1 s hold, 1 - 1/60 rounds to 59
        // more frames, 60 in all. For a tap, -1/60 rounds to -1, so no frames run.
        Frames(seconds - Engine.FrameTime);
        if (messages.up != null) script.SendMessage(messages.up);
    }

    /// <summary>Mouse down on the object, then half a second a leg to each point, then up.</summary>
    static void Drag(string name, float[] points)
    {
        var go = OnScreen(name);
        if (go == null)
        {
            Engine.Print($"{name} is not on screen");
            return;
        }
        Engine.Mouse = go.transform.position;
        Engine.MouseDown = true;
        go.SendMessage("OnMouseDown");
        Frame();
        // The numbers are read as x,y pairs, and a lone number at the end is ignored.
        for (int i = 0; i + 1 < points.Length; i += 2)
        {
            var from = Engine.Mouse;
            var to = new Vector3(points[i], points[i + 1]);
            for (int f = 1; f <= 30; f++)
            {
                // Each leg starts where the last ended. Going from (0,0) to (3,0), frame 10 puts
                // the mouse at (1,0).
                Engine.Mouse = from + (to - from) * (f / 30f);
                go.SendMessage("OnMouseDrag");
                Frame();
            }
        }
        go.SendMessage("OnMouseUp");
        Frame();
    }

    static void Show(string[] names)
    {
        var found = names.Length == 0 ? Engine.Objects.Where(o => o.activeInHierarchy).ToList()
            : names.Select(n => Engine.Objects.FirstOrDefault(o => o.name == n)).ToList();
        for (int i = 0; i < found.Count; i++)
        {
            var go = found[i];
            if (go == null)
            {
                Engine.Print($"{names[i]} is not in the scene");
                continue;
            }
            var t = go.transform;
            var line = $"{go.name} at ({Engine.F(t.position.x)}, {Engine.F(t.position.y)}) scale ({Engine.F(t.localScale.x)}, {Engine.F(t.localScale.y)}) turn {Engine.F(t.eulerAngles.z)}";
            var renderer = go.GetComponent<SpriteRenderer>();
            var image = go.GetComponent<Image>();
            var sprite = renderer?.sprite ?? image?.sprite;
            if (sprite != null) line += $" sprite {sprite.name}";
            // The alpha comes from the SpriteRenderer's colour, or from the tk2dSprite's when
            // there is no renderer.
            var colour = renderer?.color ?? go.GetComponent<tk2dSprite>()?.color;
            if (colour != null) line += $" alpha {Engine.F(colour.Value.a)}";
            if (image != null) line += $" fill {Engine.F(image.fillAmount)}";
            if (go.GetComponent<Renderer>() is Renderer r) line += $" order {r.sortingOrder}";
            if (go.GetComponent<tk2dButton>() is tk2dButton b) line += b.enabled ? " button on" : " button off";
            if (t.childCount > 0) line += $" children {t.childCount}";
            if (!go.activeInHierarchy) line += " inactive";
            Engine.Print(line);
        }
    }
}
