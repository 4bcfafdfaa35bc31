// Stand-in for the game engine's player loop (Unity 4 behaviour): object lifecycle, messages,
// coroutines, plain trigger physics and scene loading. Not part of the engine's API: the host in
// example/ drives it (AddScene, LoadLevelNow, Frame, Reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        internal object waitFor;
        internal int frame;
        internal double resumeAt;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Engine
    {
        class Scene
        {
            public string[] names;
            public Action build;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<int, Scene> scenes = new Dictionary<int, Scene>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static bool building;
        static int pendingLoad = -1;
        static string pendingName;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested;

        /// <summary>Forgets every object, scene, coroutine, key, click, log line and saved pref.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            scenes.Clear();
            touching.Clear();
            pendingLoad = -1;
            building = false;
            quitRequested = false;
            Application.loadedLevel = 0;
            Application.loadedLevelName = string.Empty;
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Debug.Reset();
            PlayerPrefs.DeleteAll();
        }

        /// <summary>Adds a scene of the build: its index, the names that load it and the code that builds it.</summary>
        public static void AddScene(int index, Action build, params string[] names)
        {
            scenes[index] = new Scene { names = names, build = build };
        }

        internal static IEnumerable<GameObject> Objects() { return objects.ToArray(); }

        /// <summary>Every live object, in creation order.</summary>
        public static IList<GameObject> AllObjects { get { return objects.AsReadOnly(); } }

        internal static void Register(GameObject go)
        {
            go.pending = building;
            objects.Add(go);
        }

        // ---- lifecycle ----

        /// <summary>Brings behaviours alive (Awake, OnEnable) or puts them to sleep (OnDisable,
        /// coroutines stopped) to match the object's state.</summary>
        internal static void Refresh(GameObject go, bool withChildren)
        {
            if (go.destroyed || go.pending)
                return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                    continue;
                // Read per behaviour: an earlier one's Awake or OnEnable may have switched the object off.
                if (go.activeInHierarchy)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Invoke(mb, "Awake", null, false);
                    }
                    if (mb.enabled && !mb.live && go.activeInHierarchy && !mb.destroyed)
                    {
                        mb.live = true;
                        Invoke(mb, "OnEnable", null, false);
                    }
                    else if (!mb.enabled && mb.live)
                    {
                        mb.live = false;
                        Invoke(mb, "OnDisable", null, false);
                    }
                }
                else
                {
                    if (mb.live)
                    {
                        mb.live = false;
                        Invoke(mb, "OnDisable", null, false);
                    }
                    StopCoroutines(mb, null);
                }
            }
            if (withChildren)
                foreach (Transform child in go.transform)
                    Refresh(child.gameObject, true);
        }

        // ---- reflection: messages and callbacks ----

        static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (methods.TryGetValue((type, name), out found))
                return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            found = list.ToArray();
            methods[(type, name)] = found;
            return found;
        }

        static bool Accepts(MethodInfo m, object value, bool hasValue)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (!hasValue)
                return ps.Length == 0;
            return ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value) || Convertible(value, ps[0].ParameterType));
        }

        static bool Convertible(object value, Type to)
        {
            return value is IConvertible && (to.IsPrimitive || to == typeof(string)) && !to.IsEnum;
        }

        /// <summary>Calls the method of that name on the behaviour; returns its result, or null when
        /// it has none. An exception is logged as an error.</summary>
        internal static object Invoke(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            bool found;
            return Invoke(mb, name, value, hasValue, out found);
        }

        static object Invoke(MonoBehaviour mb, string name, object value, bool hasValue, out bool found)
        {
            MethodInfo[] candidates = Find(mb.GetType(), name);
            MethodInfo method = Array.Find(candidates, m => Accepts(m, value, hasValue))
                ?? Array.Find(candidates, m => m.GetParameters().Length <= 1);
            found = method != null;
            if (method == null)
                return null;
            ParameterInfo[] ps = method.GetParameters();
            object[] args = new object[ps.Length];
            if (ps.Length == 1)
            {
                Type to = ps[0].ParameterType;
                if (!hasValue)
                    args[0] = to.IsValueType ? Activator.CreateInstance(to) : null;
                else if (value != null && !to.IsInstanceOfType(value) && Convertible(value, to))
                    args[0] = Convert.ChangeType(value, to, System.Globalization.CultureInfo.InvariantCulture);
                else
                    args[0] = value;
            }
            try
            {
                return method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        /// <summary>Calls the method on every behaviour of an active object; a method returning
        /// IEnumerator runs as a coroutine.</summary>
        internal static void SendMessage(GameObject go, string name, object value, bool requireReceiver)
        {
            bool received = false;
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed)
                        continue;
                    bool found;
                    object result = Invoke(mb, name, value, value != null, out found);
                    received |= found;
                    if (result is IEnumerator)
                        StartCoroutine(mb, (IEnumerator)result, name);
                }
            }
            if (!received && requireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = mb, routine = routine, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, string name)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)mb && (name == null || c.name == name))
                    c.done = true;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogException(e);
                return;
            }
            object y = c.routine.Current;
            if (y is IEnumerator)
                y = StartCoroutine(c.owner, (IEnumerator)y, null);
            c.waitFor = y;
            c.frame = Time.frameCount;
            if (y is WaitForSeconds)
                c.resumeAt = Time.preciseTime + ((WaitForSeconds)y).seconds - 1e-6;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.waitFor is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (c.waitFor is WaitForSeconds)
                return Time.preciseTime >= c.resumeAt;
            if (c.waitFor is Coroutine)
                return ((Coroutine)c.waitFor).done;
            return c.frame < Time.frameCount;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                    continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                    c.done = true;
                else if (Ready(c, endOfFrame))
                    Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- the frame ----

        /// <summary>Runs one frame of step seconds (scaled by Time.timeScale): physics, Start,
        /// Update, coroutines, OnGUI, end of frame, destroys, then a requested scene load.</summary>
        public static void Frame(float step)
        {
            Time.Advance(step);
            Physics();
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.live && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    object result = Invoke(mb, "Start", null, false);
                    if (result is IEnumerator)
                        StartCoroutine(mb, (IEnumerator)result, "Start");
                }
            }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.live && mb.started && !mb.destroyed)
                    Invoke(mb, "Update", null, false);
            RunCoroutines(false);
            GUI.BeginFrame();
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.live && !mb.destroyed)
                    Invoke(mb, "OnGUI", null, false);
            RunCoroutines(true);
            GUI.EndFrame();
            Input.EndFrame();
            DestroyPending();
            if (pendingLoad >= 0)
                LoadLevelNow(pendingLoad, pendingName);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour)
                            list.Add((MonoBehaviour)c);
            return list;
        }

        // ---- destroying ----

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj))
                toDestroy.Add(obj);
        }

        static void DestroyPending()
        {
            Object[] list = toDestroy.ToArray();
            toDestroy.Clear();
            foreach (Object obj in list)
                DestroyNow(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            Component c = obj as Component;
            if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.live)
                {
                    mb.live = false;
                    Invoke(mb, "OnDisable", null, false);
                }
                if (mb != null)
                    StopCoroutines(mb, null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                obj.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform)
                DestroyNow(child.gameObject);
            foreach (Component part in go.components.ToArray())
                DestroyNow(part);
            go.destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
        }

        // ---- cloning ----

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object made in new List<Object>(map.Values))
                if (made is Component && !(made is Transform))
                    Remap(made, map);
            Refresh(copy, true);
            return map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.CopyPlacement(source.transform);
            copy.transform.parent = parent;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component part = (Component)c.ShallowCopy();
                part.owner = copy;
                MonoBehaviour mb = part as MonoBehaviour;
                if (mb != null)
                    mb.awoken = mb.live = mb.started = false;
                copy.components.Add(part);
                map[c] = part;
            }
            foreach (Transform child in source.transform)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Fields of a clone that pointed inside the original now point at the clones.</summary>
        static void Remap(Object made, Dictionary<Object, Object> map)
        {
            for (Type t = made.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(made);
                    Object target;
                    if (value is Object && map.TryGetValue((Object)value, out target))
                        f.SetValue(made, target);
                    else if (value is Array && typeof(Object).IsAssignableFrom(value.GetType().GetElementType()))
                    {
                        Array copy = (Array)((Array)value).Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object && map.TryGetValue((Object)copy.GetValue(i), out target))
                                copy.SetValue(target, i);
                        f.SetValue(made, copy);
                    }
                }
            }
        }

        // ---- physics ----

        static void Physics()
        {
            // Bodies move once per frame by that frame's deltaTime rather than on Unity's fixed
            // timestep, and solid colliders are never pushed apart as Unity's physics would do.
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    Rigidbody body = c as Rigidbody;
                    if (body != null && !body.isKinematic)
                    {
                        if (body.useGravity)
                            body.velocity = body.velocity + new Vector3(0, -9.81f * Time.deltaTime, 0);
                        if (body.velocity != Vector3.zero)
                            go.transform.position = go.transform.position + body.velocity * Time.deltaTime;
                    }
                    if (c is Collider && ((Collider)c).enabled)
                        colliders.Add((Collider)c);
                }
            }
            int n = colliders.Count;
            Vector3[] centres = new Vector3[n], extents = new Vector3[n];
            bool[] bodies = new bool[n];
            for (int i = 0; i < n; i++)
            {
                colliders[i].WorldBox(out centres[i], out extents[i]);
                bodies[i] = colliders[i].attachedRigidbody != null;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < n; i++)
            {
                Collider a = colliders[i];
                for (int j = i + 1; j < n; j++)
                {
                    Collider b = colliders[j];
                    if (!(bodies[i] || bodies[j]) || !(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject)
                        continue;
                    if (!Overlap(centres[i], extents[i], centres[j], extents[j]))
                        continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                        entered.Add((a, b));
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            // Only OnTriggerEnter is sent, once per newly touching pair. Unity also sends
            // OnTriggerStay and OnTriggerExit, which nothing here raises.
            foreach ((Collider a, Collider b) in entered)
            {
                SendMessage(a.gameObject, "OnTriggerEnter", b, false);
                SendMessage(b.gameObject, "OnTriggerEnter", a, false);
            }
        }

        /// <summary>Boxes overlap by more than 0.01 on every axis.</summary>
        static bool Overlap(Vector3 ca, Vector3 ea, Vector3 cb, Vector3 eb)
        {
            return Math.Abs(ca.x - cb.x) < ea.x + eb.x - 0.01f
                && Math.Abs(ca.y - cb.y) < ea.y + eb.y - 0.01f
                && Math.Abs(ca.z - cb.z) < ea.z + eb.z - 0.01f;
        }

        // ---- scenes ----

        internal static void RequestLoad(int index, string name)
        {
            pendingLoad = index;
            pendingName = name;
        }

        internal static bool TryFindScene(string name, out int index)
        {
            foreach (KeyValuePair<int, Scene> s in scenes)
                if (Array.IndexOf(s.Value.names, name) >= 0)
                {
                    index = s.Key;
                    return true;
                }
            index = -1;
            return false;
        }

        /// <summary>Loads a scene at once: destroys all that is not kept, builds the scene, then
        /// brings its objects alive. The host calls it for the first scene.</summary>
        public static void LoadLevelNow(int index, string name = null)
        {
            pendingLoad = -1;
            Scene scene;
            if (!scenes.TryGetValue(index, out scene))
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it is not in the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.kept)
                    DestroyNow(go);
            touching.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = name ?? scene.names[0];
            building = true;
            try
            {
                scene.build();
            }
            finally
            {
                building = false;
            }
            List<GameObject> made = objects.FindAll(go => go.pending);
            foreach (GameObject go in made)
                go.pending = false;
            foreach (GameObject go in made)
                Refresh(go, false);
        }
    }
}
