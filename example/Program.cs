// The host's part: starts a scene and reads commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Falls back to the built-in URL when FARM_SERVER_URL is not set.
            Scenes.rootUrl = Environment.GetEnvironmentVariable("FARM_SERVER_URL") ?? Scenes.rootUrl;
            Engine.Reset();
            // Player prefs come from the file named by PLAYERPREFS, or from playerprefs.json.
            PlayerPrefs.Reset(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json");
            Scenes.Register();
            // The scene named by the first argument is loaded, or "splash" without one, and one
            // frame runs before any command is read.
            Engine.LoadNow(args.Length > 0 ? args[0] : "splash");
            Engine.Frame();
            string line;
            // Reads until end of input; each line is trimmed and blank lines are skipped.
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length > 0) Run(line.Trim());
            }
        }

        /// <summary>An object by name; NAME#K is the K-th active object of that name, from 0.</summary>
        static GameObject Find(string name)
        {
            string[] parts = name.Split('#');
            // "Btn#2" gives parts "Btn" and "2" and picks the third active match; with no "#" it
            // picks the first; past the last match ElementAtOrDefault gives null, and a
            // non-numeric K makes int.Parse throw.
            GameObject go = Engine.Active().Where(g => g.name == parts[0]).ElementAtOrDefault(parts.Length > 1 ? int.Parse(parts[1]) : 0);
            if (go == null) Console.WriteLine("no active object " + name);
            return go;
        }

        /// <summary>Runs one command; every one but show, seed and wait ends with a frame of the player loop.</summary>
        public static void Run(string command)
        {
            // Splitting on single spaces means two spaces in a row give an empty word; rest joins
            // everything after the second word, so "type PhoneNum 138 000" sets rest to "138 000".
            string[] words = command.Split(' ');
            string rest = words.Length > 2 ? string.Join(" ", words.Skip(2)) : "";
            GameObject go;
            switch (words[0])
            {
                case "click":
                    go = Find(words[1]);
                    // The frame runs even when the object or its button is not found.
                    if (go != null && !Engine.Click(go)) Console.WriteLine("no button to click on " + words[1]);
                    Engine.Frame();
                    break;
                case "type":
                    go = Find(words[1]);
                    InputField field = go != null ? go.GetComponent<InputField>() : null;
                    if (field != null)
                    {
                        field.text = rest;
                        // Sets the text and then raises onEndEdit with the same string, so
                        // end-of-edit listeners run as they would after real typing.
                        field.onEndEdit.Invoke(rest);
                    }
                    Engine.Frame();
                    break;
                case "toggle":
                    go = Find(words[1]);
                    // Any rest other than "on" turns the toggle off; the object found must have a
                    // Toggle.
                    if (go != null) go.GetComponent<Toggle>().isOn = rest == "on";
                    Engine.Frame();
                    break;
                case "tap":
                    Engine.Tap(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
                    break;
                case "drag":
                    // Drop targets are resolved before the dragged object, and if any name is not
                    // found the drag is dropped, though the not-found messages are still printed.
                    List<GameObject> over = words.Skip(2).Select(Find).ToList();
                    go = Find(words[1]);
                    if (go != null && !over.Contains(null)) Engine.Drag(go, over);
                    break;
                case "key":
                    // The key name must match a KeyCode member exactly, or Enum.Parse throws.
                    Engine.Key(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "seed":
                    // Fixes UnityEngine.Random's sequence, for example the cannons' random places.
                    UnityEngine.Random.InitState(int.Parse(words[1]));
                    break;
                case "wait":
                    // Advances the player loop by the given number of seconds.
                    Engine.Run(float.Parse(words[1]));
                    break;
                case "show":
                    Console.WriteLine(Show());
                    break;
                default:
                    Console.WriteLine("unknown command: " + command);
                    break;
            }
        }

        /// <summary>The scene's name, then every active Text, InputField, Toggle and Slider with its value, and the sprite of every active Image that is not a button's and of every SpriteRenderer.</summary>
        public static string Show()
        {
            // The first line is the current scene name, then one line per reported component, in
            // the order of Engine.Active().
            var lines = new List<string> { "scene: " + Engine.scene };
            foreach (GameObject go in Engine.Active())
            {
                Text text = go.GetComponent<Text>();
                InputField field = go.GetComponent<InputField>();
                Toggle toggle = go.GetComponent<Toggle>();
                Slider slider = go.GetComponent<Slider>();
                if (text != null) lines.Add(go.name + ": " + text.text);
                if (field != null) lines.Add(go.name + ": " + field.text);
                if (toggle != null) lines.Add(go.name + ": " + (toggle.isOn ? "on" : "off"));
                if (slider != null) lines.Add(go.name + ": " + slider.value);
                Image image = go.GetComponent<Image>();
                // Images on Selectables are left out, so buttons, toggles and fields do not list
                // their sprite.
                if (image != null && image.sprite != null && go.GetComponent<Selectable>() == null) lines.Add(go.name + ": " + image.sprite.name);
                SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
                if (renderer != null && renderer.sprite != null) lines.Add(go.name + ": " + renderer.sprite.name);
            }
            // Newlines inside values are written as \n, so "60金币\n购买" stays on one output line.
            return string.Join("\n", lines.Select(l => l.Replace("\n", "\\n")));
        }
    }
}
