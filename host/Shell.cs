// The host's typed commands (click, type, tap, drag, wait, resume, openurl, show, tree, quit) over the running game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace NurieHost
{
    public class Shell
    {
        /// <summary>Simulated time run after each command.</summary>
        public const float AfterCommandSeconds = 1f;

        /// <summary>The commands, for help lines.</summary>
        public const string Commands = "click PATH, type PATH TEXT|#RRGGBB, tap X Y [right], drag X1 Y1 X2 Y2, wait SECONDS, resume, openurl URL, show, tree, quit";

        /// <summary>Frames a drag takes to move from its start to its end.</summary>
        const int DragFrames = 5;

        readonly TextWriter _out;

        public Shell(TextWriter output)
        {
            _out = output;
        }

        /// <summary>Loads the first scene and runs it for one simulated second.</summary>
        public void Start(string scene)
        {
            SceneManager.LoadScene(scene);
            Engine.Run(AfterCommandSeconds);
        }

        /// <summary>Runs one command line; false when the session should end.</summary>
        public bool Execute(string line)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return true;
            }
            string[] parts = line.Split(new[] { ' ' }, 2);
            string cmd = parts[0].ToLowerInvariant();
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            try
            {
                switch (cmd)
                {
                    case "quit":
                    case "exit":
                        return false;
                    case "click":
                        Click(rest);
                        break;
                    case "type":
                        Type(rest);
                        break;
                    case "tap":
                        Tap(rest);
                        break;
                    case "drag":
                        Drag(rest);
                        break;
                    case "wait":
                        Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                        break;
                    case "resume":
                        // The phone sends the app to the background and brings it back.
                        Engine.SendApplicationPause(true);
                        Engine.SendApplicationPause(false);
                        break;
                    case "openurl":
                        OpenUrl(rest);
                        break;
                    case "show":
                        _out.Write(Show());
                        return true;
                    case "tree":
                        _out.Write(Tree());
                        return true;
                    default:
                        _out.WriteLine("unknown command: " + cmd + " (" + Commands + ")");
                        return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                _out.WriteLine("bad arguments: " + line);
                return true;
            }
            Engine.Run(AfterCommandSeconds);
            return true;
        }

        /// <summary>click PATH: the Button's onClick at that object, a Toggle's flip, or its wired pointer handler.</summary>
        public bool Click(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go == null)
            {
                _out.WriteLine("no active object: " + path);
                return false;
            }
            Button button = go.components.OfType<Button>().FirstOrDefault();
            if (button != null)
            {
                _out.WriteLine("click " + PathOf(go.transform));
                if (!button.Press())
                {
                    _out.WriteLine("not interactable: " + path);
                    return false;
                }
                return true;
            }
            Toggle toggle = go.components.OfType<Toggle>().FirstOrDefault();
            if (toggle != null)
            {
                _out.WriteLine("toggle " + PathOf(go.transform));
                if (!toggle.Press())
                {
                    _out.WriteLine("not interactable: " + path);
                    return false;
                }
                return true;
            }
            NurieDrawAreaCheck area = go.components.OfType<NurieDrawAreaCheck>().FirstOrDefault();
            if (area != null)
            {
                area.OnClickFunc();
                return true;
            }
            _out.WriteLine("nothing to click at " + path);
            return false;
        }

        /// <summary>type PATH TEXT: sets the Text at PATH (or its child Text), as typing into its input field;
        /// type PATH #RRGGBB on a colour picker drags it to that colour.</summary>
        public bool Type(string rest)
        {
            string[] p = rest.Split(new[] { ' ' }, 2);
            GameObject go = GameObject.Find(p[0]);
            if (go == null)
            {
                _out.WriteLine("no active object: " + p[0]);
                return false;
            }
            AdvancedColorPicker.ColorPicker picker = go.components.OfType<AdvancedColorPicker.ColorPicker>().FirstOrDefault();
            if (picker != null)
            {
                PickColour(picker, p.Length > 1 ? p[1] : "");
                return true;
            }
            Text text = go.components.OfType<Text>().FirstOrDefault()
                ?? go.GetComponentsInChildren<Text>().FirstOrDefault();
            if (text == null)
            {
                _out.WriteLine("no Text at " + p[0]);
                return false;
            }
            text.text = p.Length > 1 ? p[1] : "";
            return true;
        }

        /// <summary>tap X Y [right]: pointer down at X,Y, then up on a later frame (the right button: mouse button 1);
        /// the drawing area gets its pointer events.</summary>
        public void Tap(string rest)
        {
            string[] p = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float x = float.Parse(p[0], CultureInfo.InvariantCulture);
            float y = float.Parse(p[1], CultureInfo.InvariantCulture);
            if (p.Length > 2 && p[2] != "right")
            {
                throw new FormatException();
            }
            Tap(x, y, p.Length > 2 ? 1 : 0);
        }

        public static void Tap(float x, float y, int button = 0)
        {
            Touch(button, new Vector3(x, y, 0));
        }

        /// <summary>drag X1 Y1 X2 Y2: one finger down at X1,Y1, moved to X2,Y2 over a few frames, then lifted.</summary>
        public void Drag(string rest)
        {
            float[] n = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (n.Length != 4)
            {
                throw new FormatException();
            }
            var points = new Vector3[DragFrames + 1];
            for (int i = 0; i <= DragFrames; i++)
            {
                float t = (float)i / DragFrames;
                points[i] = new Vector3(n[0] + (n[2] - n[0]) * t, n[1] + (n[3] - n[1]) * t, 0);
            }
            Touch(0, points);
        }

        /// <summary>Button down at the first point, moved through the others a frame each, up at the last; the drawing area
        /// gets its pointer events (a click only when the pointer did not move).</summary>
        static void Touch(int button, params Vector3[] points)
        {
            NurieDrawAreaCheck area = DrawArea();
            Input.SetMouse(points[0], true, button);
            if (area != null)
            {
                area.InAreaFunc();
            }
            Engine.Step();
            for (int i = 1; i < points.Length; i++)
            {
                Input.SetMouse(points[i], true, button);
                Engine.Step();
            }
            Input.SetMouse(points[points.Length - 1], false, button);
            if (area != null && points.Length == 1)
            {
                area.OnClickFunc();
            }
            Engine.Step();
            if (area != null && area)
            {
                area.OnExitPointerFunc();
            }
        }

        /// <summary>A finger down on the picker, the picker moved to the colour "#RRGGBB" while held, then lifted.</summary>
        static void PickColour(AdvancedColorPicker.ColorPicker picker, string hex)
        {
            if (hex.Length != 7 || hex[0] != '#')
            {
                throw new FormatException();
            }
            int rgb = int.Parse(hex.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            Input.SetMouse(Input.mousePosition, true);
            Engine.Step();
            picker.CurrentColor = new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f, 1f);
            Engine.Step();
            Input.SetMouse(Input.mousePosition, false);
            Engine.Step();
        }

        /// <summary>openurl URL: what Android's URL plugin does when another app opens the game's scheme
        /// (UnitySendMessage to the UrlReceiver object's OnOpenUrl).</summary>
        void OpenUrl(string url)
        {
            GameObject go = GameObject.Find("UrlReceiver");
            if (go == null)
            {
                _out.WriteLine("no active object: UrlReceiver");
                return;
            }
            Engine.SendMessage(go, "OnOpenUrl", url);
        }

        static NurieDrawAreaCheck DrawArea()
        {
            NurieDrawAreaCheck area = Scenes.DrawArea;
            if (area != null && area && area.gameObject.activeInHierarchy)
            {
                return area;
            }
            return null;
        }

        /// <summary>The active scene's name, each active Text with its text, and the active buttons.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
            var buttons = new List<string>();
            foreach (GameObject go in Shown())
            {
                foreach (Component c in go.components)
                {
                    if (c is Text t && t.enabled)
                    {
                        sb.AppendLine("  text " + PathOf(go.transform) + ": " + (t.text ?? "").Replace("\n", "\\n"));
                    }
                    else if (c is Button)
                    {
                        buttons.Add(PathOf(go.transform));
                    }
                }
            }
            if (buttons.Count > 0)
            {
                sb.AppendLine("  buttons: " + string.Join(", ", buttons));
            }
            return sb.ToString();
        }

        /// <summary>The active objects in hierarchy order, without the placeholders made for unset inspector fields
        /// (named after the field, "_..."); placeholders from prefabs the code loads are kept.</summary>
        static IEnumerable<GameObject> Shown()
        {
            return Engine.LiveObjects(true).Where(go => !FieldPlaceholder(go.transform));
        }

        static bool FieldPlaceholder(Transform t)
        {
            for (; t != null && t.gameObject.placeholder; t = t.parent)
            {
                if (t.name.StartsWith("_", StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The active hierarchy, one object a line with its components; placeholders marked "(placeholder)".</summary>
        public static string Tree()
        {
            var sb = new StringBuilder();
            foreach (GameObject go in Engine.LiveObjects(true))
            {
                int depth = 0;
                for (Transform p = go.transform.parent; p != null; p = p.parent)
                {
                    depth++;
                }
                sb.Append(' ', depth * 2).Append(go.name);
                string list = string.Join(", ", go.components.Where(c => c != null && !(c is Transform)).Select(c => c.GetType().Name));
                if (list.Length > 0)
                {
                    sb.Append(" [").Append(list).Append(']');
                }
                if (go.placeholder)
                {
                    sb.Append(" (placeholder)");
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>The "a/b/c" path of an object from its root.</summary>
        public static string PathOf(Transform t)
        {
            var names = new List<string>();
            for (; t != null; t = t.parent)
            {
                names.Add(t.name);
            }
            names.Reverse();
            return string.Join("/", names);
        }
    }
}
