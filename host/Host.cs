/*
 * Drives the game from text commands. The constructor registers every scene builder with the
 * SceneManager once per process, Start loads one scene, and Run parses a line, executes one
 * command and ends the frame. The frame, wait, click and type commands run whole frames; the
 * others act at once without one. Typed finger names map to TouchManager touches, and objects are
 * found by name in the same depth-first order that show lists them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TouchScript;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace CarromHost
{
    /// <summary>
    /// The engine's part of a run: builds each scene in code, takes typed commands as the engine
    /// would take input, runs frames and prints what the game shows.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Static, so a second Host skips registration instead of adding the scenes again.
        /// </summary>
        static bool registered;
        /// <summary>
        /// Maps a typed finger name to the touch begun for it. A later touch command with the same
        /// name overwrites the entry.
        /// </summary>
        readonly Dictionary<string, TouchPoint> fingers = new Dictionary<string, TouchPoint>();

        public Host()
        {
            if (registered) return;
            registered = true;
            SceneManager.AddScene("Turn_Choose", CarromScenes.TurnChoose);
            SceneManager.AddScene("Gameplay Modes", CarromScenes.GameplayModes);
            SceneManager.AddScene("Match Gameplay", CarromScenes.MatchGameplay);
            SceneManager.AddScene("Photos", ExampleScenes.Photos);
            SceneManager.AddScene("UI", ExampleScenes.UI);
            SceneManager.AddScene("Multiuser", ExampleScenes.Multiuser);
            SceneManager.AddScene("Cube", ExampleScenes.Cube);
            SceneManager.AddScene("Colors", ExampleScenes.Colors);
            SceneManager.AddScene("Checkers", ExampleScenes.Checkers);
        }

        public bool Quit { get { return Application.quitting; } }

        public void Start(string scene)
        {
            // Clears the quit flag so a run can start after an earlier one quit. With no scene
            // named, level 0's name is used.
            Application.quitting = false;
            SceneManager.Load(scene ?? SceneManager.SceneName(0));
        }

        /// <summary>Runs one command line; a mistake prints an error line and the run goes on.</summary>
        public void Run(string line)
        {
            // A # starts a comment only at the line's start or after whitespace. So "click Coin#2
            // Done # note" keeps Coin#2 and drops "# note".
            string text = Regex.Replace(line, "(^|\\s)#.*$", "");
            // Double-quoted text becomes one word with its quotes removed: click "Main Camera" X
            // gives click, Main Camera, X.
            List<string> words = Regex.Matches(text, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToList();
            if (words.Count == 0) return;
            // An exception thrown inside a clicked method arrives wrapped by reflection, so its
            // inner exception is logged instead. Any other error prints as one error line.
            try { Execute(words[0], words.Skip(1).ToList()); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.Log("error: " + e.Message); }
            // Reached after every command, failed or not. A blank or comment-only line returns
            // earlier and ends no frame.
            SceneManager.EndOfFrame();
        }

        void Execute(string command, List<string> args)
        {
            switch (command)
            {
                case "frame": Frames(args.Count > 0 ? int.Parse(args[0]) : 1); break;
                // Seconds become frames at 60 per second, divided by timeScale and rounded up.
                // wait 0.5 gives 30 frames at timeScale 1 and 60 at timeScale 0.5. Subtracting
                // 0.001 stops a product like 30.0000005 from rounding up to 31.
                case "wait": Frames((int)Math.Ceiling(Number(args[0]) * 60 / Time.timeScale - 1e-3)); break;
                case "click": Click(Find(args[0]), args[1], args.Count > 2 ? args[2] : null); Frames(1); break;
                case "type": Find(args[0]).GetComponent<InputField>().text = string.Join(" ", args.Skip(1)); Frames(1); break;
                // touch FINGER OBJECT X Y begins a touch on that object at screen point (X, Y) and
                // runs no frame. The finger name is kept for move, release and cancel.
                case "touch": fingers[args[0]] = TouchManager.BeginTouch(args[0], Find(args[1]), new Vector2(Number(args[2]), Number(args[3])), null, null); break;
                case "move": Touched(TouchManager.MoveTouch(Finger(args[0]), new Vector2(Number(args[1]), Number(args[2]))), args[0]); break;
                case "release": Touched(TouchManager.EndTouch(Finger(args[0]), false), args[0]); break;
                case "cancel": Touched(TouchManager.EndTouch(Finger(args[0]), true), args[0]); break;
                case "trigger": Contact(Find(args[0]), Find(args[1]), "OnTrigger", args[2]); break;
                case "collide": Contact(Find(args[0]), Find(args[1]), "OnCollision", args[2]); break;
                // The key name must match a KeyCode member name exactly.
                case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), args[0])); break;
                case "show": if (args.Count == 0) List(); else Show(Find(args[0])); break;
                default: throw new ArgumentException("unknown command " + command);
            }
        }

        /// <summary>
        /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
        /// </summary>
        static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

        void Frames(int count)
        {
            // Stops early once the game quits.
            for (int i = 0; i < count && !Quit; i++) SceneManager.Frame();
        }

        /// <summary>The id of the touch a typed finger number means now: the one it began, or the one that replaced it.</summary>
        int Finger(string finger)
        {
            TouchPoint touch;
            // An unknown finger passes -1 to the manager call. Touched reports it if that call
            // returns false.
            if (!fingers.TryGetValue(finger, out touch)) return -1;
            while (touch.Replacement != null) touch = touch.Replacement;
            return touch.Id;
        }

        static void Touched(bool known, string finger)
        {
            if (!known) throw new ArgumentException("no touch " + finger);
        }

        /// <summary>An object by name; NAME#N is the Nth of that name, in the order show lists them.</summary>
        public static GameObject Find(string name)
        {
            Match m = Regex.Match(name, "^(.*)#(\\d+)$");
            string plain = m.Success ? m.Groups[1].Value : name;
            // With no #N suffix the first match is taken. #0 acts like #1, since Skip treats a
            // negative count as zero.
            int nth = m.Success ? int.Parse(m.Groups[2].Value) : 1;
            GameObject found = Ordered().Where(go => go.name == plain).Skip(nth - 1).FirstOrDefault();
            if (found == null) throw new ArgumentException("no object " + name);
            return found;
        }

        static IEnumerable<GameObject> Ordered()
        {
            // Roots come in the SceneManager's order, each followed depth-first by its children.
            return SceneManager.Objects.Where(go => go.transform.parent == null).SelectMany(Tree);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            for (int i = 0; i < go.transform.childCount; i++)
                foreach (GameObject child in Tree(go.transform.GetChild(i).gameObject)) yield return child;
        }

        /// <summary>A UI button's click: the public method of the component on the object that has it.</summary>
        static void Click(GameObject go, string method, string arg)
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
                // The first component with a public instance method of that name and a matching
                // parameter count wins: none with no typed argument, one with an argument. An int
                // parameter gets the argument parsed; any other gets the string.
                if (m == null || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
                object[] args = arg == null ? new object[0] : new object[] { m.GetParameters()[0].ParameterType == typeof(int) ? (object)int.Parse(arg) : arg };
                m.Invoke(c, args);
                return;
            }
            throw new ArgumentException("no method " + method + " on " + go.name);
        }

        /// <summary>A contact between two objects, delivered to both as physics would.</summary>
        static void Contact(GameObject a, GameObject b, string kind, string phase)
        {
            // Only the first letter is capitalised, so enter and Enter both work, while ENTER or
            // any other phase fails.
            string when = char.ToUpper(phase[0]) + phase.Substring(1);
            if (when != "Enter" && when != "Stay" && when != "Exit") throw new ArgumentException("no contact " + phase);
            Deliver(a, b, kind + when);
            Deliver(b, a, kind + when);
        }

        static void Deliver(GameObject to, GameObject from, string message)
        {
            Collider collider = from.GetComponent<Collider>();
            Collider2D collider2D = from.GetComponent<Collider2D>();
            if (collider == null && collider2D == null) throw new ArgumentException(from.name + " has no collider");
            // A 3D collider is used ahead of a 2D one. OnCollision messages get a Collision
            // holding the sender's collider; OnTrigger messages get the collider itself. With only
            // a 2D collider, the message gains the 2D suffix and receives the Collider2D for
            // either kind.
            object arg = collider == null ? collider2D : message.StartsWith("OnCollision") ? new Collision { collider = collider } : (object)collider;
            if (collider == null) message += "2D";
            to.SendMessage(message, arg);
        }

        static void List()
        {
            foreach (GameObject go in Ordered())
            {
                int depth = 0;
                // Two spaces of indent per ancestor.
                for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
                Debug.Log(new string(' ', depth * 2) + go.name + (go.activeInHierarchy ? "" : " (inactive)"));
            }
        }

        static void Show(GameObject go)
        {
            Transform t = go.transform;
            // Position and rotation are world values; scale is local.
            Debug.Log(string.Format("{0}: {1}, position {2}, rotation {3}, scale {4}", go.name, go.activeInHierarchy ? "active" : "inactive", t.position, t.rotation.eulerAngles, t.localScale));
            foreach (Component c in go.GetComponents<Component>())
                if (!(c is Transform)) Debug.Log("  " + c.GetType().Name + (c.Describe() == null ? "" : ": " + c.Describe()));
        }
    }
}
