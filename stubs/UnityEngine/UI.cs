// Stand-in for the Unity engine: UnityEvent, the UI components, the event system's pointer and
// drag handlers, and SceneManager.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Persistent listeners are what a scene wires (a target and a method name, with an optional
    /// argument): an instantiated copy points them at the copied targets, and RemoveAllListeners
    /// leaves them. Runtime listeners are the ones AddListener adds.
    /// </summary>
    public abstract class UnityEventBase
    {
        readonly List<(Object target, string method, object argument)> persistent = new List<(Object, string, object)>();

        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            persistent.Add((target, method, argument));
        }

        protected void InvokePersistent()
        {
            foreach (var (target, method, argument) in persistent.ToArray())
            {
                if (target == null) continue;
                if (argument == null) Engine.Call(target, method);
                else Engine.Call(target, method, argument);
            }
        }

        internal UnityEventBase Copy(Func<object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var (target, method, argument) in persistent)
            {
                copy.persistent.Add((remap(target), method, argument is Object o ? remap(o) : argument));
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
        public TextAnchor alignment;
    }

    public class Selectable : Behaviour
    {
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>Setting isOn to a new value sends onValueChanged.</summary>
    public class Toggle : Selectable
    {
        [SerializeField] bool m_IsOn = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>Setting text to a new value sends onValueChanged; the host ends an edit with onEndEdit.</summary>
    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The pointer is over a UI object only when the host's last tap or drag started on one.</summary>
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject() { return Input.overUI; }
        public bool IsPointerOverGameObject(int pointerId) { return Input.overUI; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public RaycastResult pointerCurrentRaycast;
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }

    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built by the host's builder at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}
