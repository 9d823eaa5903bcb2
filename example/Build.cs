// The host's part: helpers that put a scene's objects together as the engine would load them,
// with blank placeholder art and buttons wired as persistent listeners (target and method name).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Build
    {
        /// <summary>
        /// Creates the object with all the listed components at once; SetParent with
        /// worldPositionStays false keeps local values as set, and a null parent leaves the object
        /// at the root.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null) where T : Component
        {
            // Obj has just added T, so GetComponent returns that new component.
            return Obj(name, parent, typeof(T)).GetComponent<T>();
        }

        public static T UI<T>(string name, Transform parent) where T : Component
        {
            // RectTransform is listed first so that the UI component sits on a rect-based object.
            return Obj(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();
        }

        /// <summary>
        /// Sets the tag before the active state; panels start inactive unless the caller asks
        /// otherwise, and the popups pass the "UIPanel" tag.
        /// </summary>
        public static GameObject Panel(string name, Transform parent, bool active = false, string tag = "Untagged")
        {
            GameObject go = Obj(name, parent, typeof(RectTransform), typeof(Image));
            go.tag = tag;
            go.SetActive(active);
            return go;
        }

        public static Text Label(string name, Transform parent, string text = "")
        {
            Text t = UI<Text>(name, parent);
            t.text = text;
            return t;
        }

        public static Button Btn(string name, Transform parent, UnityEngine.Object target = null, string method = null, object argument = null)
        {
            GameObject go = Obj(name, parent, typeof(RectTransform), typeof(Image), typeof(Button));
            // The button's Image gets a blank sprite whose texture has the button's name;
            // Program.Show leaves out images on Selectables, so this sprite never appears in its
            // output.
            go.GetComponent<Image>().sprite = Sprite(name);
            Button b = go.GetComponent<Button>();
            // A listener is added only when a method name is given; the optional argument is
            // stored with it, as when Scenes passes an animal index or the icon Image.
            if (method != null) b.onClick.AddPersistentListener(target, method, argument);
            return b;
        }

        public static Toggle Tog(string name, Transform parent, UnityEngine.Object target = null, string method = null)
        {
            Toggle t = Obj(name, parent, typeof(RectTransform), typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
            // Toggle listeners are stored without an argument.
            if (method != null) t.onValueChanged.AddPersistentListener(target, method);
            return t;
        }

        public static InputField Field(string name, Transform parent)
        {
            return Obj(name, parent, typeof(RectTransform), typeof(Image), typeof(InputField)).GetComponent<InputField>();
        }

        public static Sprite Sprite(string name, int width = 100, int height = 100)
        {
            // Builds a blank texture of the given size (100 by 100 by default) and makes a sprite
            // from the whole texture, pivoted at its centre.
            Texture2D texture = new Texture2D(width, height) { name = name };
            return UnityEngine.Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
        }

        public static Sprite[] Sprites(string prefix, int count)
        {
            var sprites = new Sprite[count];
            // Names run from prefix0 to prefix followed by count minus 1, for example
            // Sprites("head", 4) gives head0 to head3; a count of 0 gives an empty array.
            for (int i = 0; i < count; i++) sprites[i] = Sprite(prefix + i);
            return sprites;
        }

        public static T Named<T>(string name) where T : UnityEngine.Object, new()
        {
            // Needs a parameterless constructor; only the name is set.
            return new T { name = name };
        }

        /// <summary>Camera.main: orthographic, size 5, at (0, 0, -10).</summary>
        public static Camera Camera()
        {
            GameObject go = Obj("Main Camera", null, typeof(Camera));
            // The MainCamera tag is what Camera.main looks up.
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0, 0, -10);
            return go.GetComponent<Camera>();
        }

        public static Transform Canvas()
        {
            // Every call makes a new root object with only a RectTransform, so scenes that call
            // Canvas() twice get two separate roots.
            return Obj("Canvas", null, typeof(RectTransform)).transform;
        }

        public static MessageBoxPanel MessageBox(Transform canvas)
        {
            MessageBoxPanel panel = UI<MessageBoxPanel>("MessageBoxPanel", canvas);
            // The inner box is a Panel and so starts inactive; the two buttons get no listeners
            // here.
            GameObject box = Panel("MessageBox", panel.transform);
            panel.MessageBox = box;
            panel.messageText = Label("messageText", box.transform);
            panel.PositiveButton = Btn("PositiveButton", box.transform);
            panel.NegativeButton = Btn("NegativeButton", box.transform);
            return panel;
        }

        public static API Api()
        {
            API api = Add<API>("API");
            // Copies rootUrl at build time, so an override of Scenes.rootUrl must happen before
            // the scene is built.
            api.rootUrl = Scenes.rootUrl;
            return api;
        }
    }
}
