// The start: does the engine's part for the game in src/. It registers the scenes, runs the frames
// and turns typed commands, one a line, into the engine's input, printing the state after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Loads build index 0, prints it, then runs one command per line, printing the state after
    /// each known one.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.Load(0);
        Print();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            bool known;
            try
            {
                // A missing word, a bad number or ui with no menu in the scene throws a caught
                // exception and counts as unknown; frames already stepped stay stepped.
                known = Command(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException)
            {
                known = false;
            }
            if (known)
            {
                Print();
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
    }

    /// <summary>
    /// Returns false for an unknown word or ui method; each other command steps at least one frame,
    /// except right, left or wait with a count below 1.
    /// </summary>
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // "right 5" gives 5 frames; "right" or "right x" gives 1.
        int frames = words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1;
        // A blank line yields no words and falls to default.
        switch (words.FirstOrDefault())
        {
            case "right":
            case "left":
                for (int i = 0; i < frames; i++)
                {
                    // Set on every pass because each Engine.Step clears all input after its frame.
                    Input.axes["Horizontal"] = words[0] == "right" ? 1 : -1;
                    Engine.Step();
                }
                return true;
            case "wait":
                for (int i = 0; i < frames; i++)
                {
                    Engine.Step();
                }
                return true;
            case "jump":
                // One-shot input; the Engine.Step after the switch is the frame that sees it.
                Input.buttons.Add("Jump");
                break;
            case "fire1":
                Input.buttons.Add("Fire1");
                break;
            case "fire2":
                Input.axes["Fire2"] = 1;
                break;
            case "esc":
                Input.keys.Add(KeyCode.Escape);
                break;
            case "zoom":
                Input.axes["Vertical"] = float.Parse(words[1], CultureInfo.InvariantCulture);
                break;
            case "ui":
                UIELEMENTS ui = Engine.objects.Select(o => o.GetComponent<UIELEMENTS>()).First(u => u != null);
                MethodInfo method = typeof(UIELEMENTS).GetMethod(words[1]);
                if (method == null)
                {
                    return false;
                }
                // A click comes after the menu's first frame has started it.
                Engine.Step();
                // A third word becomes the one int argument; the Step after the switch ends by
                // loading any scene the method requested.
                method.Invoke(ui, words.Length > 2 ? new object[] { int.Parse(words[2]) } : null);
                break;
            default:
                return false;
        }
        Engine.Step();
        return true;
    }

    static void Print()
    {
        Console.WriteLine($"scene {Engine.scene} time {Time.time:0.00}");
        foreach (GameObject o in Engine.objects)
        {
            Console.WriteLine($"  {o.name} {o.transform.position}" + string.Concat(o.transform.GetComponents<Component>().Select(Describe)));
        }
    }

    /// <summary>
    /// Arms are tried in order; other component types add nothing.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        PLAYER_ANIM_MOVE p => $" input_rl={p.input_rl:0.##}",
        Animator a => " " + a,
        SpawThrower s => $" empty={s.empty} type={s.type}",
        BackpackActions b => $" empty={b.empty}",
        game_control g => $" rescued={g.num_of_rescued_fens}/{g.num_of_fens_in_scene}",
        Camera m => $" size={m.orthographicSize}",
        AudioSource s => $" plays={s.plays}",
        _ => ""
    };
}
