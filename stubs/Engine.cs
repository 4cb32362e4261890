// Stand-in for the Unity engine's player loop: scene loading, the scripts' lifecycle messages,
// coroutines, a plain physics step and the frames. The host registers the scene builders and runs
// the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();

        private static Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static string _sceneToLoad;
        private static bool _building;
        private static int _frame;

        public static void registerScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        /// <summary>
        /// Marks an object the scene refers to but does not contain: it gets no lifecycle calls.
        /// </summary>
        public static GameObject prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        internal static void loadSceneAtEndOfFrame(string name)
        {
            _sceneToLoad = name;
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad and builds the named scene.
        /// </summary>
        public static void loadScene(string name)
        {
            foreach (GameObject go in roots.ToArray())
                if (!go.kept) destroy(go);
            _building = true;
            _scenes[name]();
            _building = false;
            awaken(objects());
        }

        /// <summary>
        /// Ends the run: every object is destroyed, the kept ones too.
        /// </summary>
        public static void quit()
        {
            // Unity sends OnApplicationQuit before quitting, but this stub sends none. Only the
            // OnDisable and OnDestroy that come from destroying are sent.
            foreach (GameObject go in roots.ToArray()) destroy(go);
            coroutines.Clear();
            _sceneToLoad = null;
        }

        public static List<GameObject> objects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) all.AddRange(walk(root, false));
            return all;
        }

        internal static List<GameObject> walk(GameObject go, bool activeOnly)
        {
            List<GameObject> all = new List<GameObject> { go };
            foreach (Transform child in go.transform.children)
                if (!activeOnly || child.gameObject.activeSelf) all.AddRange(walk(child.gameObject, activeOnly));
            return all;
        }

        private static List<MonoBehaviour> scripts(IEnumerable<GameObject> gos)
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in gos)
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>()) all.Add(m);
            return all;
        }

        private static bool live(MonoBehaviour m)
        {
            return m.alive() && m.enabled && m.gameObject.activeInHierarchy;
        }

        private static void send(MonoBehaviour m, string message, params object[] args)
        {
            if (!m.alive()) return;
            MethodInfo method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Awake, OnEnable, then OnApplicationPause(false), for the scripts not yet awoken.
        private static void awaken(List<GameObject> gos)
        {
            List<MonoBehaviour> woken = new List<MonoBehaviour>();
            foreach (MonoBehaviour m in scripts(gos))
            {
                if (m.awoken) continue;
                m.awoken = true;
                send(m, "Awake");
                if (m.enabled) send(m, "OnEnable");
                woken.Add(m);
            }
            foreach (MonoBehaviour m in woken) send(m, "OnApplicationPause", false);
        }

        private static bool inScene(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return roots.Contains(go);
        }

        internal static void activeChanged(GameObject go, bool active)
        {
            if (_building || !inScene(go)) return;
            List<GameObject> gos = walk(go, true);
            if (active)
            {
                foreach (MonoBehaviour m in scripts(gos))
                    if (m.awoken && m.enabled) send(m, "OnEnable");
                awaken(gos);
                return;
            }
            foreach (GameObject g in gos)
                foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
                {
                    if (m.awoken && m.enabled) send(m, "OnDisable");
                    coroutines.RemoveAll(c => c.owner == m);
                }
        }

        /// <summary>
        /// Destruction here happens at once, while Unity's Object.Destroy waits until after the
        /// current Update loop.
        /// </summary>
        internal static void destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.destroyed) return;
                if (go.activeInHierarchy) go.SetActive(false);
                foreach (GameObject g in walk(go, false))
                {
                    foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
                        if (m.awoken) send(m, "OnDestroy");
                    g.destroyed = true;
                }
                go.transform.SetParent(null);
                roots.Remove(go);
            }
            else if (obj is Component c && c.alive())
            {
                if (c is MonoBehaviour m && m.awoken)
                {
                    if (m.enabled && c.gameObject.activeInHierarchy) send(m, "OnDisable");
                    send(m, "OnDestroy");
                    coroutines.RemoveAll(r => r.owner == m);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (obj != null)
            {
                obj.destroyed = true;
            }
        }

        /// <summary>
        /// Clones the object with its children and components; references inside the clone point at
        /// the clone's own parts.
        /// </summary>
        internal static T instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = cloneTree(source, null, map);
            foreach (Object part in map.Values)
            {
                if (part is GameObject || part is Transform) continue;
                for (Type t = part.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(part);
                        if (value is Object o && map.ContainsKey(o)) f.SetValue(part, map[o]);
                        if (value is UnityEvent e) f.SetValue(part, e.copy(map));
                    }
            }
            if (clone.activeSelf) awaken(walk(clone, true));
            return (T)map[original];
        }

        private static GameObject cloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { activeSelf = source.activeSelf };
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)go.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.size = from.size;
            if (parent != null) to.SetParent(parent, false);
            map[source] = go;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)c.copy();
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray()) cloneTree(child.gameObject, to, map);
            return go;
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            step(c);
            return c;
        }

        private static void step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = _frame + 1;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            // WaitForSeconds is timed here against realtimeSinceStartup. Unity times it with
            // scaled game time, so Time.timeScale does not stretch the wait in this stub.
            c.time = wait == null ? 0 : Time.realtimeSinceStartup + wait.seconds;
        }

        /// <summary>
        /// One frame: Start, Update, coroutines, the physics step, LateUpdate, then a scene
        /// load asked for during the frame.
        /// </summary>
        public static void frame()
        {
            Time.tick();
            List<MonoBehaviour> all = scripts(objects()).FindAll(m => m.awoken);
            foreach (MonoBehaviour m in all)
                if (!m.started && live(m))
                {
                    m.started = true;
                    send(m, "Start");
                }
            foreach (MonoBehaviour m in all) if (live(m)) send(m, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c) && _frame >= c.frame && Time.realtimeSinceStartup >= c.time) step(c);
            // Physics takes one step per frame here, after Update and the coroutines, and
            // FixedUpdate is never sent. Unity steps physics on a fixed timestep before Update and
            // calls FixedUpdate.
            foreach (GameObject go in objects())
                if (go.activeInHierarchy && go.GetComponent<Rigidbody2D>() != null) go.GetComponent<Rigidbody2D>().step(Time.deltaTime);
            foreach (MonoBehaviour m in all) if (live(m)) send(m, "LateUpdate");
            Input.released.Clear();
            _frame++;
            if (_sceneToLoad != null)
            {
                string name = _sceneToLoad;
                _sceneToLoad = null;
                loadScene(name);
            }
        }

        /// <summary>
        /// Frames in real time, about 60 a second, for the given seconds.
        /// </summary>
        public static void run(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            do
            {
                Thread.Sleep(16);
                frame();
            } while (Time.realtimeSinceStartup < end);
        }

        /// <summary>
        /// The application goes to the background (true) or comes back (false).
        /// </summary>
        public static void pause(bool paused)
        {
            foreach (MonoBehaviour m in scripts(objects())) send(m, "OnApplicationPause", paused);
        }

        public static void releaseKey(KeyCode key)
        {
            Input.released.Add(key);
        }
    }
}
