// Stand-in of the Unity player itself: the host's part. It keeps the objects of the loaded scene,
// calls the scripts' messages (Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, the 2D
// physics messages), runs coroutines and tweens, destroys objects at the end of the frame and
// loads the scenes that the host registers. Time is virtual: a frame is 1/60 s. Nothing is drawn
// and nothing is heard: what would reach a screen, speaker or the system prints one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;
        public const float FixedTime = 0.02f;

        /// <summary>Where the stand-in prints what a screen, speaker or the system would show.</summary>
        public static TextWriter Output = Console.Out;

        /// <summary>Exceptions thrown by the scripts; Unity logs them and goes on, and so does this.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static long created;
        private static bool building;
        private static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        private static int? sceneToLoad;
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<LTDescr> tweens = new List<LTDescr>();
        private static readonly List<(double at, Action action)> timers = new List<(double, Action)>();
        private static readonly List<(string path, float value)> inputQueue = new List<(string, float)>();
        private static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static double fixedAccumulator;

        internal static long frameCount;
        internal static double time, realTime;
        internal static float deltaTime;

        public static string ActiveScene { get; private set; } = "";

        internal static void Log(string line) => Output.WriteLine(line);

        // ---- the host's calls ----

        /// <summary>Forgets every object, scene and state, as a new start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear();
            scenes.Clear();
            sceneToLoad = null;
            toDestroy.Clear();
            coroutines.Clear();
            tweens.Clear();
            timers.Clear();
            inputQueue.Clear();
            contacts.Clear();
            Errors.Clear();
            QuitRequested = false;
            frameCount = 0;
            time = realTime = fixedAccumulator = 0;
            deltaTime = 0;
            ActiveScene = "";
            Time.timeScale = 1;
            Input.Reset();
            EventSystem.Reset();
            UnityEngine.Localization.Settings.LocalizationSettings.Reset();
            Screen.Reset();
            QualitySettings.Reset();
        }

        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);

        /// <summary>Marks a root object built by the host as an asset (a prefab): outside every scene.</summary>
        public static GameObject Prefab(GameObject root)
        {
            root.asset = true;
            return root;
        }

        /// <summary>The display's resolutions, as the system reports them.</summary>
        public static void SetResolutions(params Resolution[] resolutions) => Screen.available = resolutions;

        public static void Press(string controlPath) => inputQueue.Add((controlPath, 1f));
        public static void Release(string controlPath) => inputQueue.Add((controlPath, 0f));

        public static IEnumerable<GameObject> Roots() => InScene().Where(go => go.transform.parent is null);

        public static void Click(GameObject target, PointerEventData.InputButton button)
        {
            var data = new PointerEventData(EventSystem.current) { button = button };
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }

        public static void Drag(GameObject dragged, GameObject target)
        {
            var data = new PointerEventData(EventSystem.current) { pointerDrag = dragged, position = target.transform.position };
            Send<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data));
            Send<IDragHandler>(dragged, h => h.OnDrag(data));
            Send<IDropHandler>(target, h => h.OnDrop(data));
            Send<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            deltaTime = FrameTime * Time.timeScale;
            realTime += FrameTime;
            time += deltaTime;
            Input.NewFrame();

            RunStarts();
            List<(string path, float value)> changes = new List<(string, float)>(inputQueue);
            inputQueue.Clear();
            foreach ((string path, float value) in changes) Input.Change(path, value);

            fixedAccumulator += deltaTime;
            while (fixedAccumulator >= FixedTime - 1e-6)
            {
                fixedAccumulator -= FixedTime;
                RunStarts();
                Broadcast("FixedUpdate");
                PhysicsStep();
            }

            RunStarts();
            Broadcast("Update");
            RunCoroutines();
            foreach (LTDescr tween in new List<LTDescr>(tweens)) tween.Advance(deltaTime);
            foreach (var timer in timers.Where(t => t.at <= realTime + 1e-6).ToList())
            {
                timers.Remove(timer);
                Guard(timer.action);
            }

            DestroyPending();
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                Load(index);
                DestroyPending();
            }
        }

        // ---- objects and their lifecycle ----

        internal static void Register(GameObject go)
        {
            go.order = created++;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> InScene()
            => objects.Where(go => !go.destroyed && !go.transform.root.gameObject.asset).ToList();

        /// <summary>Sends a message to the started behaviours that are still active and enabled when their turn comes.</summary>
        private static void Broadcast(string message)
        {
            List<Behaviour> started = objects.Where(go => go.notified).SelectMany(go => go.components).OfType<Behaviour>()
                .Where(b => b.started).ToList();
            foreach (Behaviour b in started)
            {
                if (b.gameObject.notified && b.enabledOwn && !b.destroyed) Call(b, message);
            }
        }

        private static void RunStarts()
        {
            foreach (GameObject go in objects.ToList())
            {
                foreach (Component c in go.components.ToList())
                {
                    if (c is Behaviour b && go.notified && b.enabledOwn && b.awoken && !b.started && !b.destroyed)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                }
            }
        }

        internal static void Sync(GameObject go)
        {
            if (building) return;
            foreach (GameObject g in Subtree(go)) Notify(g);
        }

        private static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            return list;
        }

        /// <summary>Tells a GameObject's scripts whether it became active or inactive in the scene.</summary>
        private static void Notify(GameObject go)
        {
            if (go.destroyed) return;
            bool now = go.activeInHierarchy && !go.transform.root.gameObject.asset;
            if (now == go.notified) return;
            go.notified = now;
            foreach (Component c in go.components.ToList())
            {
                if (c.destroyed) continue;
                if (now)
                {
                    if (!go.notified) break;
                    if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
                    if (go.notified && On(c)) Call(c, "OnEnable");
                }
                else
                {
                    if (c.awoken && On(c)) Call(c, "OnDisable");
                    StopCoroutines(c as MonoBehaviour);
                }
            }
        }

        private static bool On(Component c) => !(c is Behaviour b) || b.enabledOwn;

        internal static void Added(Component c)
        {
            if (building || !c.gameObject.notified) return;
            c.awoken = true;
            Call(c, "Awake");
            if (On(c)) Call(c, "OnEnable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.notified || !b.awoken) return;
            Call(b, b.enabledOwn ? "OnEnable" : "OnDisable");
        }

        internal static void Reparent(Transform child, Transform parent)
        {
            child.parentOwn?.children.Remove(child);
            child.parentOwn = parent;
            parent?.children.Add(child);
        }

        internal static void Destroy(Object obj)
        {
            if (Object.Alive(obj) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        private static void DestroyPending()
        {
            List<Object> list = new List<Object>(toDestroy);
            toDestroy.Clear();
            foreach (Object obj in list)
            {
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c && !c.destroyed)
                {
                    if (c.gameObject.notified && c.awoken && On(c)) Call(c, "OnDisable");
                    StopCoroutines(c as MonoBehaviour);
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            go.activeOwn = false;
            Sync(go);
            foreach (GameObject g in Subtree(go))
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
            Reparent(go.transform, null);
        }

        private static void Load(int index)
        {
            (string name, Action build) = scenes[index];
            Log("[scene] load " + index + " " + name);
            foreach (GameObject root in Roots().Where(r => !r.kept).ToList()) DestroyNow(root);
            ActiveScene = name;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in objects.OrderBy(o => o.order).ToList()) Notify(go);
        }

        internal static void LoadScene(int index) => sceneToLoad = index;

        internal static void LoadScene(string name)
            => sceneToLoad = scenes.First(s => s.Value.name == name).Key;

        // ---- Instantiate ----

        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position)
        {
            var map = new Dictionary<Object, Object>();
            bool was = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(original, map);
                copy.name = original.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                }
                if (parent != null)
                {
                    Reparent(copy.transform, parent);
                    copy.transform.localPosition = original.transform.localPosition;
                }
                else copy.transform.localPosition = position ?? original.transform.position;
            }
            finally { building = was; }
            Sync(copy);
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeOwn = original.activeOwn };
            var from = (RectTransform)original.transform;
            var to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.anchorMin = from.anchorMin;
            to.anchorMax = from.anchorMax;
            map[original] = copy;
            map[from] = to;
            foreach (Component c in original.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in from.children)
            {
                Reparent(CloneTree(child.gameObject, map).transform, to);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o when map.TryGetValue(o, out Object copy):
                    return copy;
                case Array array:
                    Array newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(Remap(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Remap(item, map));
                    return newList;
                default:
                    return value;
            }
        }

        // ---- messages ----

        internal static void Call(Component c, string message, params object[] args)
        {
            if (!messages.TryGetValue((c.GetType(), message), out MethodInfo m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                }
                messages[(c.GetType(), message)] = m;
            }
            if (m == null) return;
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        private static void Report(Exception e)
        {
            Errors.Add(e);
            Log("[exception] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        private static void Send<T>(GameObject target, Action<T> action)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<T> handlers = t.gameObject.components.OfType<T>().ToList();
                if (handlers.Count == 0) continue;
                foreach (T h in handlers) Guard(() => action(h));
                return;
            }
        }

        // ---- coroutines and timers ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Log("[error] Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            if (owner is null) return;
            foreach (Coroutine co in coroutines.Where(c => ReferenceEquals(c.owner, owner))) co.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in new List<Coroutine>(coroutines))
            {
                if (co.done) continue;
                bool ready = co.waiting switch
                {
                    WaitForSeconds _ => time >= co.until - 1e-6,
                    WaitForSecondsRealtime _ => realTime >= co.until - 1e-6,
                    _ => frameCount > co.frame,
                };
                if (ready) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { co.done = true; return; }
            co.waiting = co.routine.Current;
            co.frame = frameCount;
            if (co.waiting is WaitForSeconds w) co.until = time + w.seconds;
            if (co.waiting is WaitForSecondsRealtime r) co.until = realTime + r.seconds;
        }

        internal static void After(float realSeconds, Action action) => timers.Add((realTime + realSeconds, action));

        // ---- 2D physics, plain ----

        private static void PhysicsStep()
        {
            foreach (GameObject go in objects.Where(o => o.notified).ToList())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null) go.transform.position += (Vector3)(body.velocity * FixedTime);
            }
            List<BoxCollider2D> boxes = objects.Where(o => o.notified)
                .SelectMany(o => o.components.OfType<BoxCollider2D>())
                .Where(b => b.enabledOwn && !b.destroyed).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D a in boxes.Where(b => b.GetComponent<Rigidbody2D>() != null))
            {
                foreach (BoxCollider2D b in boxes)
                {
                    if (b.gameObject != a.gameObject && Overlap(a, b)) now.Add(Pair(a, b));
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (trigger && !contacts.Contains((a, b))) Message(a, b, "OnTriggerEnter2D");
                if (!trigger) Message(a, b, "OnCollisionStay2D");
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in contacts.Except(now).ToList())
            {
                Message(a, b, a.isTrigger || b.isTrigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        // The same contact whichever of the two found it: the one created first goes first.
        private static (BoxCollider2D, BoxCollider2D) Pair(BoxCollider2D a, BoxCollider2D b)
            => a.gameObject.order < b.gameObject.order ? (a, b) : (b, a);

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2;
        }

        private static void Message(BoxCollider2D a, BoxCollider2D b, string message)
        {
            bool collision = message.StartsWith("OnCollision");
            foreach ((BoxCollider2D self, BoxCollider2D other) in new[] { (a, b), (b, a) })
            {
                if (self.destroyed || !self.gameObject.notified) continue;
                object arg = collision ? new Collision2D(other) : (object)other;
                foreach (Component c in self.gameObject.components.ToList()) Call(c, message, arg);
            }
        }
    }
}
