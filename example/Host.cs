// The host's part: runs the game from typed commands, one a line; game time moves only on wait,
// at 60 frames a second. It stops at the end of input or when the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Firebase.Firestore;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Application.quitting sets this, and Main checks it before reading each line, so a command
    /// that quits the game ends the loop once that command returns.
    /// </summary>
    public static bool quit;

    static Host()
    {
        Application.quitting += () => quit = true;
    }

    static void Main()
    {
        Scenes.Boot();
        Console.WriteLine("scene 0: the menu (commands: click, type, pick, slide, tap, wait, look, server)");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // A mistyped name or number
                Console.WriteLine(e.Message);
            }
        }
    }

    public static void Run(string line)
    {
        // The line splits into at most three words, so the third keeps its spaces: "type
        // Username_txtField Ann Lee" gives the field name and the text "Ann Lee".
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // With a one-word command, target is null; tap and wait ignore it and read their numbers
        // from the words.
        var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words.FirstOrDefault())
        {
            case "click":
                // The ?. gives null when no object has that name, so this one check covers both a
                // missing object and an object without a Button.
                var button = target?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine("no button " + words.ElementAtOrDefault(1) + " on screen");
                }
                else if (!button.interactable)
                {
                    Console.WriteLine(button.name + " is not interactable");
                }
                else
                {
                    // The listeners run at once, as a press on the button would run them, but only
                    // past the interactable check above.
                    button.onClick.Invoke();
                }
                break;
            case "type":
                // A missing third word sets the field to empty, so "type Email_txtField" clears
                // it.
                target.GetComponent<TMP_InputField>().text = words.ElementAtOrDefault(2) ?? "";
                break;
            case "pick":
                // N is the zero-based option index: "pick PlayFrequency 1" selects Weekly of
                // Daily, Weekly, Rarely.
                target.GetComponent<TMP_Dropdown>().value = int.Parse(words[2]);
                break;
            case "slide":
                target.GetComponent<Slider>().value = Number(words[2]);
                break;
            case "tap":
                // The touch starts and ends within this one call, with no frame between them; X
                // and Y are screen pixels, the same units Look prints.
                Touchscreen.Press(new Vector2(Number(words[1]), Number(words[2])));
                Touchscreen.Release();
                break;
            case "wait":
                // The frame count is the seconds times 60, rounded: wait 0.5 runs 30 frames of
                // 1/60 s, wait 0.01 rounds 0.6 up to 1 frame, and wait 0.008 rounds 0.48 down to
                // none.
                for (int frame = 0; frame < Math.Round(Number(words[1]) * 60); frame++)
                {
                    Engine.Frame(1 / 60f);
                }
                break;
            case "look":
                Console.Write(Look());
                break;
            case "server":
                var path = words[1].Split('/');
                // The fields are read from the whole line, since words keeps only three parts.
                // Each one splits at its first '=', so "a=b=c" gives field a the value "b=c", and
                // a field with no '=' makes f[1] throw, which Main prints.
                var fields = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(2).Select(f => f.Split('=', 2));
                // Every value is written as a string, and SetAsync replaces the whole document at
                // that path; a path without a slash throws on path[1].
                FirebaseFirestore.DefaultInstance.Collection(path[0]).Document(path[1]).SetAsync(fields.ToDictionary(f => f[0], f => (object)f[1]));
                break;
            default:
                Console.WriteLine("commands: click NAME, type NAME TEXT, pick NAME N, slide NAME V, tap X Y, wait S, look, server COLLECTION/DOCUMENT FIELD=VALUE ...");
                break;
        }
    }

    // What the screen shows
    public static string Look()
    {
        // The active scene's build index comes first, then one group of lines for each kind of
        // component, each group in the order Engine.Components gives.
        var screen = new StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex + "\n");
        foreach (var text in Engine.Components<TextMeshProUGUI>())
        {
            screen.AppendLine(text.name + ": " + text.text);
        }
        foreach (var button in Engine.Components<Button>())
        {
            screen.AppendLine("button " + button.name + (button.interactable ? "" : " (not interactable)"));
        }
        // Panels are found only by the _panel suffix, and Components skips inactive objects, so
        // GameWon_panel is listed only while it is active.
        foreach (var panel in Engine.Components<Transform>().Where(t => t.name.EndsWith("_panel")))
        {
            screen.AppendLine("panel " + panel.name);
        }
        foreach (var animator in Engine.Components<Animator>())
        {
            screen.AppendLine("animator " + animator.name + ": " + string.Join(" ", animator.triggers));
        }
        foreach (var glove in Engine.Components<PlayerController>())
        {
            screen.AppendLine("glove " + glove.name + " at " + OnScreen(glove.transform) + " turned " + glove.transform.rotation.eulerAngles.z.ToString("F0"));
        }
        foreach (var piece in Engine.Components<ZodiacPieceController>())
        {
            screen.AppendLine("piece " + piece.name + " at " + OnScreen(piece.transform));
        }
        foreach (var boss in Engine.Components<ZodiacBossPieceController>())
        {
            // This reads the x scale of the HealthBar/Bar child that Scenes adds under the boss
            // prefab.
            var bar = boss.transform.Find("HealthBar/Bar").localScale.x;
            screen.AppendLine("boss " + boss.name + " at " + OnScreen(boss.transform) + " health bar " + bar.ToString("F2"));
        }
        return screen.ToString();
    }

    static string OnScreen(Transform transform)
    {
        // The world position is projected through Camera.main, and x and y are rounded to whole
        // pixels.
        var point = Camera.main.WorldToScreenPoint(transform.position);
        return point.x.ToString("F0") + " " + point.y.ToString("F0");
    }

    static float Number(string word)
    {
        // The invariant culture makes "0.5" parse the same whatever the machine's culture is.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
