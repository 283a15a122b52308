// Stand-in for the Unity player loop (host side, not Unity API): the scene, the lifecycle calls,
// frames, coroutines, invokes, destroys and level loads, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 1f / 60f;

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static readonly List<GameObject> deferred = new List<GameObject>();
        static readonly List<GameObject> prefabs = new List<GameObject>();
        static string pendingLevel;
        static bool loading;
        static bool inStep;
        static bool inEndOfFrame;
        static int frameCount;

        /// <summary>Raised once per frame after every Update, before coroutines and invokes.</summary>
        public static event Action Frame;

        /// <summary>Every exception that game code threw into the engine, printed and kept.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Set by Application.Quit; the host then calls Quit and ends.</summary>
        public static bool QuitRequested { get; internal set; }

        class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public float due;
            public int frame;
        }

        // ---------------------------------------------------------------- host API

        public static void RegisterLevel(string name, Action build)
        {
            levels[name] = build;
        }

        /// <summary>
        /// Loads a level now: every object not kept by DontDestroyOnLoad is destroyed, the
        /// level's builder runs, then Awake and OnEnable reach what it built.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Action build;
            if (!levels.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in scene.ToArray())
            {
                if (go.transform.parent == null && !go.m_DontDestroy)
                {
                    DestroyNow(go);
                }
            }
            Application.loadedLevelName = name;
            loading = true;
            deferred.Clear();
            try
            {
                Guard(build);
            }
            finally
            {
                loading = false;
            }
            // Unity 4 sends OnLevelWasLoaded after a load, but nothing here sends it.
            GameObject[] built = deferred.ToArray();
            deferred.Clear();
            foreach (GameObject go in built)
            {
                if (go.activeInHierarchy && !go.m_IsPrefab)
                {
                    foreach (MonoBehaviour mb in Behaviours(go))
                    {
                        Awake(mb);
                    }
                }
            }
            // Here every Awake in the level runs before any OnEnable, whereas Unity calls each
            // script's OnEnable right after its own Awake.
            foreach (GameObject go in built)
            {
                if (go.activeInHierarchy && !go.m_IsPrefab)
                {
                    foreach (MonoBehaviour mb in Behaviours(go))
                    {
                        if (go.activeInHierarchy && mb.enabled && mb.m_Awoken && !mb.m_OnEnabled && !mb.m_Destroyed)
                        {
                            mb.m_OnEnabled = true;
                            Send(mb, "OnEnable");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks a built hierarchy as a prefab asset: outside the scene, no lifecycle, not found by
        /// Find*, kept across loads. Its clones enter the scene.
        /// </summary>
        public static GameObject MakePrefab(GameObject root)
        {
            prefabs.Add(root);
            foreach (GameObject go in Hierarchy(root))
            {
                go.m_IsPrefab = true;
                scene.Remove(go);
                deferred.Remove(go);
            }
            return root;
        }

        /// <summary>Runs one frame of 1/60 s of real time.</summary>
        public static void Step()
        {
            inStep = true;
            try
            {
                Time.Advance(FrameSeconds);
                Input.BeginFrame();
                // Starts, then Updates, of active and enabled behaviours.
                foreach (MonoBehaviour mb in LiveBehaviours())
                {
                    if (!mb.m_Started && IsLive(mb))
                    {
                        mb.m_Started = true;
                        Send(mb, "Start");
                    }
                }
                foreach (MonoBehaviour mb in LiveBehaviours())
                {
                    if (mb.m_Started && IsLive(mb))
                    {
                        // Only Start and Update are sent each frame here, so FixedUpdate and
                        // LateUpdate, which Unity also calls, never run.
                        Send(mb, "Update");
                    }
                }
                NavMeshAgent.MoveAll();
                if (Frame != null)
                {
                    Guard(() => Frame());
                }
                RunCoroutines(false);
                RunInvokes();
                // Contacts are handled here after Update, coroutines and invokes, while Unity
                // steps physics before Update.
                Physics.Contacts();
                inEndOfFrame = true;
                RunCoroutines(true);
                inEndOfFrame = false;
                DestroyPending();
            }
            finally
            {
                inStep = false;
                inEndOfFrame = false;
                frameCount++;
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevel(level);
            }
        }

        /// <summary>Runs frames for that many seconds of real time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameSeconds));
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step();
            }
        }

        /// <summary>What the host does when the application ends: OnApplicationQuit to everyone.</summary>
        public static void Quit()
        {
            QuitRequested = true;
            // Only OnApplicationQuit is sent here. On exit Unity then also sends OnDisable and
            // OnDestroy, which never happens here.
            foreach (GameObject go in scene.ToArray())
            {
                foreach (MonoBehaviour mb in Behaviours(go))
                {
                    if (mb.m_Awoken && !mb.m_Destroyed)
                    {
                        Send(mb, "OnApplicationQuit");
                    }
                }
            }
        }

        /// <summary>Destroys everything and resets time, input, prefs and services (tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            foreach (GameObject root in prefabs)
            {
                foreach (GameObject go in Hierarchy(root))
                {
                    go.m_Destroyed = true;
                    go.m_Components.ForEach(c => c.m_Destroyed = true);
                }
            }
            prefabs.Clear();
            scene.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            deferred.Clear();
            pendingLevel = null;
            loading = false;
            frameCount = 0;
            QuitRequested = false;
            Exceptions.Clear();
            Time.ResetClock();
            Input.ResetState();
            Physics.ResetState();
            PlayerPrefs.Detach();
            PlayerPrefs.DeleteAll();
            Social.ResetState();
            Application.loadedLevelName = string.Empty;
        }

        /// <summary>Runs game code as Unity does: an exception is printed with its stack and kept.</summary>
        public static void Guard(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Exceptions.Add(e);
                Console.WriteLine(e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace);
            }
        }

        public static void HoldKey(KeyCode key)
        {
            Input.Hold(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            Input.Release(key);
        }

        public static void SetMouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0f);
        }

        public static void Click(float x, float y)
        {
            SetMouse(x, y);
            Input.ClickButton(0);
        }

        /// <summary>The active scene objects, in creation order.</summary>
        public static GameObject[] SceneObjects()
        {
            return scene.ToArray();
        }

        // ---------------------------------------------------------------- scene and lifecycle

        internal static void Register(GameObject go)
        {
            scene.Add(go);
            if (loading)
            {
                deferred.Add(go);
            }
        }

        internal static void LoadLevelLater(string name)
        {
            pendingLevel = name;
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform)
            {
                foreach (GameObject go in Hierarchy(child.gameObject))
                {
                    yield return go;
                }
            }
        }

        static List<MonoBehaviour> Behaviours(GameObject go)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in go.m_Components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed)
                {
                    list.Add(mb);
                }
            }
            return list;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    foreach (MonoBehaviour mb in Behaviours(go))
                    {
                        if (mb.enabled)
                        {
                            list.Add(mb);
                        }
                    }
                }
            }
            return list;
        }

        static bool IsLive(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.enabled && mb.m_GameObject.activeInHierarchy;
        }

        static bool Lifecycle(GameObject go)
        {
            return !loading && !go.m_IsPrefab && !go.m_Destroyed;
        }

        static void Awake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken && !mb.m_Destroyed)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            GameObject go = c.m_GameObject;
            if (mb != null && Lifecycle(go) && go.activeInHierarchy)
            {
                Awake(mb);
                if (mb.enabled && go.activeInHierarchy && !mb.m_OnEnabled)
                {
                    mb.m_OnEnabled = true;
                    Send(mb, "OnEnable");
                }
            }
        }

        /// <summary>
        /// Called when an object's activeInHierarchy changed: OnEnable (with Awake the first
        /// time) or OnDisable down the hierarchy; deactivation stops the coroutines.
        /// </summary>
        internal static void ActiveChanged(GameObject root, bool nowActive)
        {
            if (!Lifecycle(root))
            {
                return;
            }
            List<GameObject> affected = new List<GameObject>();
            Collect(root, affected);
            foreach (GameObject go in affected)
            {
                foreach (MonoBehaviour mb in Behaviours(go))
                {
                    if (nowActive)
                    {
                        if (!go.activeInHierarchy)
                        {
                            break;
                        }
                        Awake(mb);
                        if (mb.enabled && !mb.m_OnEnabled && go.activeInHierarchy && !mb.m_Destroyed)
                        {
                            mb.m_OnEnabled = true;
                            Send(mb, "OnEnable");
                        }
                    }
                    else
                    {
                        if (go.activeInHierarchy)
                        {
                            break;
                        }
                        StopCoroutines(mb, co => true);
                        if (mb.m_OnEnabled)
                        {
                            mb.m_OnEnabled = false;
                            Send(mb, "OnDisable");
                        }
                    }
                }
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.m_Active)
                {
                    Collect(child.gameObject, into);
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            GameObject go = mb.m_GameObject;
            if (go == null || !Lifecycle(go) || !go.activeInHierarchy || !mb.m_Awoken)
            {
                return;
            }
            if (mb.enabled && !mb.m_OnEnabled)
            {
                mb.m_OnEnabled = true;
                Send(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.m_OnEnabled)
            {
                mb.m_OnEnabled = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = Messages.Find(mb.GetType(), message, 0);
            if (m != null)
            {
                Guard(() => Messages.Invoke(m, mb, null));
            }
        }

        // ---------------------------------------------------------------- destroy

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
            if (!inStep)
            {
                DestroyPending();
            }
        }

        static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                // A Transform passed to Destroy is dropped without a message here, while Unity
                // logs an error that destroying it is not allowed.
                GameObject go = obj as GameObject;
                if (go != null)
                {
                    DestroyNow(go);
                }
                else if (obj is Component c && !c.m_Destroyed && !(c is Transform))
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        Retire(mb);
                    }
                    c.m_Destroyed = true;
                    if (c.m_GameObject != null)
                    {
                        c.m_GameObject.m_Components.Remove(c);
                    }
                }
            }
        }

        static void Retire(MonoBehaviour mb)
        {
            StopCoroutines(mb, co => true);
            CancelInvokes(mb, null);
            if (mb.m_OnEnabled)
            {
                mb.m_OnEnabled = false;
                Send(mb, "OnDisable");
            }
            if (mb.m_Awoken)
            {
                Send(mb, "OnDestroy");
            }
        }

        static void DestroyNow(GameObject root)
        {
            if (root.m_Destroyed)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>(Hierarchy(root));
            foreach (GameObject go in all)
            {
                foreach (MonoBehaviour mb in Behaviours(go))
                {
                    Retire(mb);
                }
            }
            Transform parent = root.transform.parent;
            if (parent != null)
            {
                parent.m_Children.Remove(root.transform);
                root.transform.m_Parent = null;
            }
            foreach (GameObject go in all)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
                scene.Remove(go);
            }
        }

        // ---------------------------------------------------------------- coroutines and invokes

        internal static void StartCoroutine(Coroutine co)
        {
            Advance(co);
            if (!co.m_Done)
            {
                coroutines.Add(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.m_Owner == owner && which(co))
                {
                    co.m_Done = true;
                    coroutines.Remove(co);
                }
            }
        }

        /// <summary>Runs a routine to its next yield and records what it waits for.</summary>
        static void Advance(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.m_Routine.MoveNext());
            if (co.m_Done)
            {
                return;
            }
            if (!more)
            {
                co.m_Done = true;
                return;
            }
            object current = co.m_Routine.Current;
            int next = inStep ? frameCount + 2 : frameCount + 1;
            co.m_WaitingFor = null;
            co.m_AtEndOfFrame = false;
            co.m_ResumeTime = 0f;
            co.m_ResumeFrame = next;
            if (current is WaitForEndOfFrame)
            {
                co.m_AtEndOfFrame = true;
                co.m_ResumeFrame = inEndOfFrame ? frameCount + 2 : frameCount + 1;
            }
            else if (current is WaitForSeconds)
            {
                co.m_ResumeTime = Time.time + ((WaitForSeconds)current).m_Seconds;
            }
            else if (current is Coroutine)
            {
                co.m_WaitingFor = (Coroutine)current;
            }
            else if (current is IEnumerator && co.m_Owner != null)
            {
                co.m_WaitingFor = co.m_Owner.StartCoroutine((IEnumerator)current);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            int frame = frameCount + 1;
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.m_Done || co.m_AtEndOfFrame != endOfFrame || co.m_ResumeFrame > frame)
                {
                    continue;
                }
                if (co.m_ResumeTime > Time.time)
                {
                    continue;
                }
                if (co.m_WaitingFor != null && !co.m_WaitingFor.m_Done)
                {
                    continue;
                }
                if (co.m_Owner.m_Destroyed)
                {
                    co.m_Done = true;
                }
                else
                {
                    Advance(co);
                }
                if (co.m_Done)
                {
                    coroutines.Remove(co);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay)
        {
            invokes.Add(new Invocation { owner = owner, name = name, due = Time.time + delay, frame = inStep ? frameCount + 2 : frameCount + 1 });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(i => i.owner == owner && (name == null || i.name == name));
        }

        static void RunInvokes()
        {
            int frame = frameCount + 1;
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.frame > frame || inv.due > Time.time || !invokes.Contains(inv))
                {
                    continue;
                }
                invokes.Remove(inv);
                if (inv.owner.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = Messages.Find(inv.owner.GetType(), inv.name, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called.");
                    continue;
                }
                Guard(() => Messages.Invoke(m, inv.owner, null));
            }
        }
    }
}
