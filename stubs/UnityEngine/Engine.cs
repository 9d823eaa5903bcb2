// Stand-in for the Unity engine: the player loop that the host drives (lifecycle, time, Invoke,
// coroutines, triggers, Instantiate/Destroy and scene loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        internal static float time;
        internal static int frame, phase;
        internal static bool building;
        internal static string sceneName;
        static string pendingScene;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        /// <summary>Exceptions thrown by scripts: logged and kept, as the engine goes on after them.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
            public bool cancelled;
        }

        public static string scene { get { return sceneName; } }

        public static void Register(string name, Action build) { builders[name] = build; }

        /// <summary>Destroys everything and starts again at time 0, with empty PlayerPrefs, input and resources.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear(); toDestroy.Clear(); invokes.Clear(); coroutines.Clear(); loads.Clear(); errors.Clear();
            touching.Clear();
            time = 0; frame = 0; phase = 0; pendingScene = null; sceneName = null;
            PlayerPrefs.Reset(null);
            Input.Release();
            Resources.registered.Clear();
        }

        /// <summary>Makes a tree built by the host a prefab: kept outside the scene with no lifecycle.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                go.prefab = true;
                objects.Remove(go);
            }
            return root;
        }

        /// <summary>The first active object of the scene with that name.</summary>
        public static GameObject Find(string name)
        {
            // Only a plain name is matched, whereas Unity's GameObject.Find also takes a path such
            // as a/b through the hierarchy.
            return objects.FirstOrDefault(go => !go.destroyed && go.name == name && go.activeInHierarchy);
        }

        public static IEnumerable<GameObject> Active()
        {
            return objects.Where(go => !go.destroyed && go.activeInHierarchy).ToList();
        }

        // ---- the loop ----

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / step);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            phase = 0;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.awoken && !b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            time += step;
            phase = 1;
            // FixedUpdate runs exactly once a frame here, whereas Unity runs it zero or more times
            // per frame to keep its fixed step.
            Each("FixedUpdate");
            Triggers();
            Resume();
            phase = 2;
            Each("Update");
            foreach (Invocation i in invokes.ToList()) RunInvoke(i);
            Resume();
            // No LateUpdate is sent in this loop, unlike Unity, which calls it after Update.
            phase = 3;
            Resume();
            foreach (AsyncOperation op in loads.ToList())
            {
                if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    pendingScene = op.sceneName;
                    op.Done();
                }
            }
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            if (pendingScene != null) LoadNow(pendingScene);
            Input.EndFrame();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => !go.destroyed).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Runs(b)) Call(b, message);
            }
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The most derived method of that name with that many parameters, public or not.</summary>
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void Call(Object target, string name, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour b) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Fail(e.InnerException);
            }
        }

        static void Fail(Exception e)
        {
            errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        // ---- objects ----

        internal static void Created(GameObject go) { objects.Add(go); }

        static bool Live(GameObject go) { return !go.prefab && !go.destroyed && !building; }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour b) || !Live(c.gameObject) || !c.gameObject.activeInHierarchy) return;
            c.gameObject.live = true;
            Wake(b);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            bool was = go.activeInHierarchy;
            go.active = value;
            ActiveChanged(go, was);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!Live(go)) return;
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            if (was && !now) Deactivate(go);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        static void Activate(GameObject go)
        {
            if (!go.live)
            {
                go.live = true;
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (go.activeInHierarchy) Wake(b);
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
            }
        }

        static void Deactivate(GameObject go)
        {
            if (!go.live) return;
            go.live = false;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken && b.enabled) Call(b, "OnDisable");
                StopCoroutines(b);
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform)
            {
                foreach (GameObject go in Tree(child.gameObject)) yield return go;
            }
        }

        internal static GameObject[] FindWithTag(string tag)
        {
            // A tag that no object uses gives an empty array here, unlike Unity, which throws for
            // an undefined tag.
            return objects.Where(go => !go.destroyed && go.tag == tag && go.activeInHierarchy).ToArray();
        }

        internal static void Destroy(Object obj)
        {
            if (obj is object && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            // No OnDisable or OnDestroy is sent here, whereas Unity sends them to the scripts of a
            // destroyed object.
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in Tree(go).ToList())
                {
                    g.destroyed = true;
                    objects.Remove(g);
                    foreach (Component c in g.components) c.destroyed = true;
                }
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static void Keep(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            while (go.transform.parent is object) go = go.transform.parent.gameObject;
            go.kept = true;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            }
            if (!building && copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c != source.transform) map[c] = go.Attach(c.GetType());
            }
            foreach (Transform child in source.transform)
            {
                Transform t = CloneTree(child.gameObject, map).transform;
                t.parentTransform = go.transform;
                go.transform.children.Add(t);
            }
            return go;
        }

        /// <summary>Copies what the engine serialises (public and [SerializeField] fields), pointing references inside the tree at the clones.</summary>
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    f.SetValue(target, Remap(f.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case UnityEventBase e:
                    return e.Copy(x => (Object)Remap(x, map));
                case Array a:
                    Array array = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Remap(item, map));
                    return copy;
                default:
                    // Other reference values, such as instances of [Serializable] classes, are
                    // shared with the original here, whereas Unity's Instantiate gives the clone
                    // its own copies.
                    return value;
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (Invocation i in invokes.Where(i => i.owner == (object)owner && (method == null || i.method == method)).ToList())
            {
                i.cancelled = true;
                invokes.Remove(i);
            }
        }

        static void RunInvoke(Invocation i)
        {
            if (i.cancelled || time < i.due) return;
            if (i.owner.destroyed)
            {
                invokes.Remove(i);
                return;
            }
            if (i.rate < 0) invokes.Remove(i);
            else i.due += Math.Max(i.rate, 0.0001f);
            Call(i.owner, i.method);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner)) c.stopped = true;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Fail(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frame;
            c.phase = phase;
            if (c.wait is WaitForSeconds w) c.until = time + w.seconds;
            if (c.wait is IEnumerator nested) c.wait = StartCoroutine(c.owner, nested);
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForFixedUpdate _:
                    return phase == 1 && frame > c.frame;
                case WaitForEndOfFrame _:
                    return phase == 3 && (frame > c.frame || c.phase < 3);
                case WaitForSeconds _:
                    return phase == 2 && frame > c.frame && time >= c.until - 0.0001f;
                case AsyncOperation op:
                    return phase == 2 && op.isDone;
                case Coroutine nested:
                    return phase == 2 && nested.done;
                default:
                    return phase == 2 && frame > c.frame;
            }
        }

        static void Resume()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.stopped || c.owner.destroyed)
                {
                    coroutines.Remove(c);
                    continue;
                }
                if (Ready(c)) Step(c);
            }
        }

        // ---- 2D triggers ----

        static void Triggers()
        {
            // Every pair of enabled colliders is tested as circles, with no Rigidbody2D or
            // isTrigger needed and no OnTriggerStay2D or OnTriggerExit2D sent, whereas Unity needs
            // a Rigidbody2D and a trigger collider and sends all three messages.
            var colliders = objects.Where(go => !go.destroyed && go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    float reach = a.radius * Mathf.Abs(a.transform.lossyScale.x) + b.radius * Mathf.Abs(b.transform.lossyScale.x);
                    if (Vector2.Distance(a.transform.position, b.transform.position) > reach) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", b);
                    foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", a);
                }
            }
            touching = now;
        }

        // ---- scenes ----

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Destroys the scene's objects (but those kept across loads) and builds the named scene, then wakes it.</summary>
        public static void LoadNow(string name)
        {
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                pendingScene = null;
                return;
            }
            pendingScene = null;
            foreach (GameObject go in objects.Where(go => go.transform.parent is null && !go.kept).ToList()) DestroyNow(go);
            touching.Clear();
            sceneName = name;
            int first = objects.Count;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.Skip(first).Where(go => go.transform.parent is null).ToList())
            {
                if (go.activeInHierarchy) Activate(go);
            }
        }

        // ---- input from the host ----

        static Vector3 ScreenPoint(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

        static bool IsUI(GameObject go) { return go.GetComponent<Graphic>() is object || go.GetComponent<Selectable>() is object; }

        /// <summary>A touch (or a mouse click, with no touch) at a screen point for one frame.</summary>
        public static void Tap(Vector2 screenPoint, bool onUI = false, bool touch = true)
        {
            Input.Press(screenPoint, onUI, touch);
            Frame();
            Input.Release();
        }

        /// <summary>A tap on a UI button: its onClick, if the button is enabled.</summary>
        public static bool Click(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            // Only the component's enabled flag is checked, whereas a Unity button also has to be
            // active and interactable.
            if (button is null || !button.enabled) return false;
            button.onClick.Invoke();
            return true;
        }

        /// <summary>Drags an object over others in turn, a frame each, calling its drag handlers.</summary>
        public static void Drag(GameObject go, IList<GameObject> over)
        {
            var data = new PointerEventData(EventSystem.current);
            data.pointerCurrentRaycast.gameObject = go;
            Input.Press(ScreenPoint(go), IsUI(go));
            data.position = Input.mousePosition;
            // Handlers are called directly on the dragged object, with no raycast or drag
            // threshold, whereas Unity's EventSystem finds its targets by raycast.
            foreach (IBeginDragHandler h in go.components.OfType<IBeginDragHandler>().ToList()) h.OnBeginDrag(data);
            Frame();
            Input.down = false;
            foreach (GameObject target in over)
            {
                Input.position = ScreenPoint(target);
                data.position = Input.mousePosition;
                data.pointerCurrentRaycast.gameObject = target;
                foreach (IDragHandler h in go.components.OfType<IDragHandler>().ToList()) h.OnDrag(data);
                Frame();
            }
            Input.Release();
            foreach (IEndDragHandler h in go.components.OfType<IEndDragHandler>().ToList()) h.OnEndDrag(data);
            Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.key = key;
            Frame();
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame, phase;
        internal float until;
        internal bool stopped, done;
    }
}
