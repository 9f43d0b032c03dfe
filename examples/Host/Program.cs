/*
 * Drives the game from a text script. Run sets up the engine, player prefs, random seed and
 * platform from the arguments, loads the StartUp scene and then executes one command per input
 * line until quit or end of input. Command turns words into clicks, taps, drags, pinches, keys and
 * waits; each input is set on Input fields and followed by Step, which advances Engine frames and
 * clears the input after every frame. Show and ShowObject print the scene's texts, controls and
 * object state to the same writer. output and android are static and are set by Run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    // Starts the game as the Unity player would and reads one command a line (see README).
    public static class Program
    {
        /// <summary>
        /// Writer for every command reply; Run sets it from its parameter.
        /// </summary>
        static TextWriter output;
        static bool android;

        public static int Main(string[] args)
        {
            return Run(args, Console.In, Console.Out);
        }

        /// <summary>
        /// Options: --prefs takes a file (default playerprefs.txt), --seed takes an integer
        /// (default 0), and --android switches to touch input; other words are ignored. A flag that
        /// comes last with no value makes args[++i] throw outside the try, which ends Run.
        /// </summary>
        public static int Run(string[] args, TextReader input, TextWriter output)
        {
            string prefs = "playerprefs.txt";
            int seed = 0;
            android = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--prefs")
                {
                    prefs = args[++i];
                }
                else if (args[i] == "--seed")
                {
                    seed = int.Parse(args[++i], CultureInfo.InvariantCulture);
                }
                else if (args[i] == "--android")
                {
                    android = true;
                }
            }
            Program.output = output;
            // Engine.Reset runs first and everything else is set after it. Scenes are registered
            // before StartUp is loaded, and at least three frames run before any command is read.
            Engine.Reset();
            Debug.output = output;
            PlayerPrefs.Open(prefs);
            UnityEngine.Random.InitState(seed);
            Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
            Scenes.Register();
            Application.LoadLevel("StartUp");
            Step(3);
            string line;
            while (!Engine.quitting && (line = input.ReadLine()) != null)
            {
                // Bad numbers, missing words and unknown key names throw FormatException,
                // IndexOutOfRangeException or ArgumentException; these print a message and the
                // loop moves to the next line, while any other exception ends Run.
                try
                {
                    Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
                {
                    output.WriteLine("cannot read " + line + ": " + e.Message);
                }
            }
            Engine.Quit();
            return 0;
        }

        /// <summary>
        /// Parses with the invariant culture, so "0.5" reads the same under any locale.
        /// </summary>
        static float F(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        static void Command(string[] w)
        {
            if (w.Length == 0)
            {
                return;
            }
            // rest is every word after the command joined by single spaces, so a name with spaces
            // still matches once Split has removed repeated blanks.
            string rest = string.Join(" ", w, 1, w.Length - 1);
            switch (w[0])
            {
                case "click":
                    Click(rest);
                    break;
                case "tap":
                    // tap needs an active object with exactly that name and a camera from
                    // CameraShowing for its position; if either is null a message is printed
                    // instead. The press goes to that camera's screen point.
                    GameObject go = Active(rest);
                    Camera cam = go == null ? null : Scenes.CameraShowing(go.transform.position);
                    if (cam == null)
                    {
                        output.WriteLine(go == null ? "no active " + rest : rest + " is off screen");
                        return;
                    }
                    Press(cam.WorldToScreenPoint(go.transform.position));
                    break;
                // tapat and drag take world coordinates and convert them through Camera.main, not
                // the GUI camera.
                case "tapat":
                    Press(Camera.main.WorldToScreenPoint(new Vector3(F(w[1]), F(w[2]), 0)));
                    break;
                case "drag":
                    Drag(Camera.main.WorldToScreenPoint(new Vector3(F(w[1]), F(w[2]), 0)), Camera.main.WorldToScreenPoint(new Vector3(F(w[3]), F(w[4]), 0)));
                    break;
                case "scroll":
                    Input.scrollWheel = F(w[1]);
                    Step(1);
                    break;
                case "pinch":
                    Pinch(F(w[1]));
                    break;
                // The key goes down on one frame and comes up on the next.
                case "key":
                    KeyCode key = Enum.Parse<KeyCode>(w[1]);
                    Input.keysDown.Add(key);
                    Step(1);
                    Input.keysUp.Add(key);
                    Step(1);
                    break;
                case "wait":
                    // Seconds are counted at 30 frames each, so "wait 1.5" runs 45 frames.
                    Step((int)Math.Round(F(w[1]) * 30));
                    break;
                case "focus":
                    Engine.Broadcast("OnApplicationFocus", w[1] == "on");
                    Step(1);
                    break;
                case "show":
                    Show(rest);
                    break;
                case "quit":
                    Engine.quitting = true;
                    break;
                default:
                    output.WriteLine("unknown command " + w[0]);
                    break;
            }
        }

        /// <summary>
        /// Input is cleared after each frame, so anything injected lasts exactly one frame. When a
        /// frame leaves Time.timeSinceLevelLoad at 0, one extra frame runs that is not counted in
        /// frames. The loop stops early once quitting is set.
        /// </summary>
        static void Step(int frames)
        {
            for (int i = 0; i < frames && !Engine.quitting; i++)
            {
                Engine.Frame();
                Input.Clear();
                if (Time.timeSinceLevelLoad == 0)
                {
                    Engine.Frame();
                }
            }
        }

        /// <summary>
        /// Returns the first active object with that name in Engine.objects order, or null when
        /// there is none.
        /// </summary>
        static GameObject Active(string name)
        {
            return Engine.objects.Find(go => go.activeInHierarchy && go.name == name);
        }

        /// <summary>
        /// Only active objects with a Selectable count, and a non-interactable one is reported
        /// rather than used. A Toggle has isOn flipped; anything else is cast to Button and its
        /// onClick invoked. One frame then runs.
        /// </summary>
        static void Click(string name)
        {
            GameObject go = Engine.objects.Find(o => o.activeInHierarchy && o.name == name && o.GetComponent<Selectable>() != null);
            Selectable control = go == null ? null : go.GetComponent<Selectable>();
            if (control == null)
            {
                output.WriteLine("no active button or toggle " + name);
                return;
            }
            if (!control.interactable)
            {
                output.WriteLine(name + " is not interactable");
                return;
            }
            if (control is Toggle toggle)
            {
                toggle.isOn = !toggle.isOn;
            }
            else
            {
                ((Button)control).onClick.Invoke();
            }
            Step(1);
        }

        static Touch Finger(int id, Vector2 position, Vector2 delta, TouchPhase phase)
        {
            return new Touch { fingerId = id, position = position, deltaPosition = delta, phase = phase };
        }

        // Mouse down, then up a frame later; with --android a touch that begins and ends.
        static void Press(Vector2 p)
        {
            Drag(p, p, 0);
        }

        /// <summary>
        /// Runs moves + 2 frames: Began at from, then moves Moved frames at i/moves of the way,
        /// then Ended at to. With 8 moves the Moved points are at 1/8 to 8/8, so the last of them
        /// already sits at to. With 0 moves, as Press uses, Math.Max keeps the divisor at 1, giving
        /// one Began frame and one Ended frame at the same point.
        /// </summary>
        static void Drag(Vector2 from, Vector2 to, int moves = 8)
        {
            Vector2 last = from;
            for (int i = 0; i <= moves + 1; i++)
            {
                Vector2 p = i > moves ? to : from + (to - from) * (i / (float)Math.Max(1, moves));
                TouchPhase phase = i == 0 ? TouchPhase.Began : i > moves ? TouchPhase.Ended : TouchPhase.Moved;
                if (android)
                {
                    // The touch delta is the step from the previous point, which is zero on the
                    // first frame.
                    Input.touches = new[] { Finger(0, p, p - last, phase) };
                }
                else
                {
                    // The mouse button is down only on the Began frame, held until the Ended
                    // frame, and up on that frame.
                    Input.mousePosition = p;
                    Input.buttonDown = phase == TouchPhase.Began;
                    Input.button = phase != TouchPhase.Ended;
                    Input.buttonUp = phase == TouchPhase.Ended;
                }
                last = p;
                Step(1);
            }
        }

        // Two fingers about the screen's centre, opening by d pixels (closing when d is negative).
        static void Pinch(float d)
        {
            // The fingers end 200 + d apart on the horizontal line through the centre and report
            // moves of -d/2 and +d/2, so they started 200 apart; d = 40 puts them 120 left and
            // right of the centre.
            Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Vector2 half = new Vector2(100 + d / 2, 0);
            Vector2 delta = new Vector2(d / 2, 0);
            Input.touches = new[] { Finger(0, c - half, -1 * delta, TouchPhase.Moved), Finger(1, c + half, delta, TouchPhase.Moved) };
            Step(1);
        }

        /// <summary>
        /// With a name, shows that object, preferring an active one and falling back to an inactive
        /// one. With no name, prints the scene name and, for each active object, its text, toggle
        /// state or button state.
        /// </summary>
        static void Show(string name)
        {
            if (name.Length > 0)
            {
                GameObject go = Active(name) ?? Engine.objects.Find(o => o.name == name);
                ShowObject(go, name);
                return;
            }
            output.WriteLine("scene " + Application.loadedLevelName);
            SortedDictionary<string, int> pooled = new SortedDictionary<string, int>();
            HashSet<string> poolNames = new HashSet<string>(TrashMan.names);
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                // Objects whose names are pool names are only counted. The counts print after
                // everything else, sorted by name, as "name xN".
                if (poolNames.Contains(go.name))
                {
                    pooled[go.name] = pooled.GetValueOrDefault(go.name) + 1;
                    continue;
                }
                string text = Scenes.TextOf(go);
                if (text != null)
                {
                    output.WriteLine("text " + go.name + ": " + text);
                }
                if (go.GetComponent<Toggle>() is Toggle toggle)
                {
                    output.WriteLine("toggle " + go.name + ": " + (toggle.isOn ? "on" : "off") + (toggle.interactable ? string.Empty : ", not interactable"));
                }
                else if (go.GetComponent<Button>() is Button button)
                {
                    output.WriteLine("button " + go.name + (button.interactable ? string.Empty : ": not interactable"));
                }
            }
            foreach (KeyValuePair<string, int> pair in pooled)
            {
                output.WriteLine(pair.Key + " x" + pair.Value);
            }
        }

        static void ShowObject(GameObject go, string name)
        {
            if (go == null)
            {
                output.WriteLine("no object " + name);
                return;
            }
            Transform t = go.transform;
            string line = name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + t.position + ", rotation " + t.eulerAngles.z.ToString("F1", CultureInfo.InvariantCulture) + ", scale " + t.localScale;
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            // The sprite comes from the SpriteRenderer, or from an Image when there is no
            // SpriteRenderer. Colour and hidden state are added only with a SpriteRenderer, and
            // size only for a camera, as its orthographic size.
            Sprite sprite = sr != null ? sr.sprite : go.GetComponent<Image>() is Image image ? image.sprite : null;
            if (sprite != null)
            {
                line += ", sprite " + sprite.name;
            }
            if (sr != null)
            {
                line += ", colour " + sr.color + (sr.enabled ? string.Empty : ", hidden");
            }
            if (go.GetComponent<Camera>() is Camera camera)
            {
                line += ", size " + camera.orthographicSize.ToString("F2", CultureInfo.InvariantCulture);
            }
            string text = Scenes.TextOf(go);
            if (text != null)
            {
                line += ", text " + text;
            }
            output.WriteLine(line);
        }
    }
}
