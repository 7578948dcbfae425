// The example host: starts at the logo, takes one command a line from standard input, runs the
// engine stand-in's frames and prints the screen after each command.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Help text, printed by Command's default case for any first word it does not know.
    /// </summary>
    public const string Commands = "run N | click TAG | click X Y | hold Arrow_X|Arrow_Y 1|-1 | hold Pause | release NAME | touch TAG N | touch X Y N | type NAME | send";

    public static void Main(string[] args)
    {
        // Any argument equal to --touch makes the program see a touch device from the first scene
        // on.
        Start(args.Contains("--touch"));
        // The screen is printed once before any input, so the logo scene shows before the first
        // command.
        Console.Write(Screen());
        // The loop ends when standard input ends and ReadLine gives null.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Blank lines are skipped because splitting them with RemoveEmptyEntries gives no
            // words, and Command reads words[0].
            if (line.Trim() == "") continue;
            Command(line);
            Console.Write(Screen());
        }
    }

    /// <summary>Starts the program anew at the first scene; touch stands for a touch device.</summary>
    public static void Start(bool touch = false)
    {
        // Scenes are registered only on the first start, so later starts reuse the same builders
        // and the Player prefab.
        if (Engine.scenes.Count == 0) Scenes.Register();
        // Input is reset here so that a restart keeps no held axis, held button or touch from the
        // previous run.
        Input.touchSupported = touch;
        Input.touches = new Touch[0];
        Input.axes.Clear();
        Input.buttons.Clear();
        // Open clears every object before building the logo scene, so a second Start does not mix
        // in objects from the last run.
        Engine.Open("logo");
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "run":
                Run(int.Parse(words[1]));
                break;
            case "click":
                // The world point becomes a screen position for the mouse, which is down for
                // exactly one frame; for example, "click Button_OK" presses at the first object
                // tagged Button_OK.
                Input.mousePosition = Camera.main.WorldToScreenPoint(Point(words));
                Input.mouseDown = true;
                Run(1);
                Input.mouseDown = false;
                break;
            // Pause is held as a button and any other name as an axis; words after "Pause" are
            // ignored.
            case "hold" when words[1] == "Pause":
                Input.buttons.Add("Pause");
                break;
            case "hold":
                // For example, "hold Arrow_X -1" keeps axis Arrow_X at -1 in every frame until
                // "release Arrow_X".
                Input.axes[words[1]] = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "release":
                // Release removes the name from both sets, so it ends either kind of hold.
                Input.buttons.Remove(words[1]);
                Input.axes.Remove(words[1]);
                break;
            case "touch":
                Vector3 at = Camera.main.WorldToScreenPoint(Point(words));
                // The last word is the frame count in both "touch TAG N" and "touch X Y N"; "touch
                // Button_Pause 3" gives one Began frame, then two Stationary ones, and N of 0 runs
                // no frame.
                for (int i = 0; i < int.Parse(words[^1]); i++)
                {
                    Input.touches = new[] { new Touch { position = at, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary } };
                    Run(1);
                }
                // The touch list is emptied afterwards so that no touch lingers into later frames.
                Input.touches = new Touch[0];
                break;
            case "type":
                // The words after "type" are joined with single spaces, so runs of spaces
                // collapse; only the submit scene builds a NameSpace object.
                GameObject.Find("NameSpace").GetComponent<InputField>().text = string.Join(" ", words.Skip(1));
                break;
            case "send":
                GameObject.FindObjectsOfType<Submit_NameSend>()[0].NSend();
                break;
            default:
                Console.WriteLine("commands: " + Commands);
                break;
        }
    }

    /// <summary>The scene, each CharParent's drawn text, each UI text, every tagged object, the music
    /// playing and the sound effects played since the last call.</summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
        foreach (CharParent chars in GameObject.FindObjectsOfType<CharParent>())
        {
            // Each letter sprite is named by its own character, so joining the children's sprite
            // names in child order gives back the text that was drawn.
            string text = string.Concat(Enumerable.Range(0, chars.transform.childCount).Select(i => chars.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite.name));
            screen.Append(chars.gameObject.name + ": " + text + "\n");
        }
        foreach (Text text in GameObject.FindObjectsOfType<Text>())
        {
            screen.Append(text.gameObject.name + ": " + text.text + "\n");
        }
        foreach (InputField field in GameObject.FindObjectsOfType<InputField>())
        {
            screen.Append(field.gameObject.name + ": [" + field.text + "]\n");
        }
        foreach (Transform tagged in GameObject.FindObjectsOfType<Transform>().Where(t => t.tag != "Untagged"))
        {
            // Positions are written with two decimals and invariant culture, so the output does
            // not depend on the machine's locale.
            screen.Append(FormattableString.Invariant($"{tagged.tag} ({tagged.position.x:0.00}, {tagged.position.y:0.00})\n"));
        }
        // Every scene's Common call makes or keeps a SoundManager, and the first one found is
        // read.
        SoundManager sound = GameObject.FindObjectsOfType<SoundManager>()[0];
        screen.Append("music: " + (sound.bgmSource.isPlaying ? sound.bgmSource.clip.name : "none") + "\n");
        screen.Append("se: " + string.Join(" ", sound.seSource.oneShots.Select(c => c.name)) + "\n");
        // The one-shot list is cleared so that the next screen lists only the effects played after
        // this one.
        sound.seSource.oneShots.Clear();
        return screen.ToString();
    }

    private static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    // A tag names the first object that has it; otherwise two numbers are a world point.
    private static Vector3 Point(string[] words)
    {
        // A first word that parses as a number starts an X Y pair, so "click 0.8 -0.8" is a point;
        // any other word is a tag, and First throws when no object has that tag.
        if (float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
        {
            return new Vector3(x, float.Parse(words[2], CultureInfo.InvariantCulture), 0);
        }
        return GameObject.FindObjectsOfType<Transform>().First(t => t.tag == words[1]).position;
    }
}
