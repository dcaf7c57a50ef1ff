// Stand-in only: the engine loop that Unity runs and the host drives. Frame(seconds) plays one
// frame: Start, Update, coroutines, LateUpdate, then the destroys, unloads and loads asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static Scene.Data building;
        internal static int frameCount;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The live objects of the loaded scenes, prefabs left out.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(go => !go.destroyed && go.scene != null).ToList();

        /// <summary>A prefab: an asset that takes no part in frames or in Find.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.ownScene = null;
            return go;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
                DestroyNow(go, false);
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.mousePosition = Vector3.zero;
        }

        public static void Frame(float seconds)
        {
            frameCount++;
            Time.Advance(seconds);
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b))
                    Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                Step(c);
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b))
                    Call(b, "LateUpdate");
            EndOfFrame();
        }

        static List<MonoBehaviour> Behaviours() => Objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy && b.gameObject.scene != null;

        internal static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                List<Object> due = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in due)
                    if (o is GameObject go)
                        DestroyNow(go, true);
                    else if (o is Component c)
                        DestroyNow(c);
                    else
                        o.destroyed = true;
            }
            SceneManager.ApplyPending();
        }

        internal static void DestroyNow(GameObject go, bool detach)
        {
            if (go.destroyed)
                return;
            foreach (Transform child in go.transform)
                DestroyNow(child.gameObject, false);
            foreach (Component c in go.components.ToList())
                DestroyNow(c);
            go.destroyed = true;
            if (detach)
                go.transform.SetParent(null, false);
            objects.Remove(go);
        }

        static void DestroyNow(Component c)
        {
            if (c.destroyed)
                return;
            if (c is MonoBehaviour b && b.awoken)
                Call(b, "OnDestroy");
            c.destroyed = true;
            if (!(c is Transform))
                c.gameObject.components.Remove(c);
        }

        internal static void AwakeIfLive(Component c)
        {
            GameObject go = c.gameObject;
            if (c is MonoBehaviour b && !b.awoken && go.activeInHierarchy && go.scene != null && (building == null || go.scene != building))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                AwakeIfLive(c);
            foreach (Transform child in go.transform)
                AwakeTree(child.gameObject);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            return m;
        }

        /// <summary>Calls a script's message method by name; an exception is logged and play goes on.</summary>
        internal static bool Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null || m.GetParameters().Length > 0)
                return false;
            Run(() => m.Invoke(b, null));
            return true;
        }

        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
            }
        }

        static void Step(Coroutine c)
        {
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
                coroutines.Remove(c);
            else if (frameCount >= c.resumeFrame && Time.exactTime + 1e-6 >= c.resumeTime)
                Advance(c);
        }

        internal static void Advance(Coroutine c)
        {
            bool running = true;
            Run(() =>
            {
                running = false;
                while (c.stack.Count > 0)
                {
                    IEnumerator top = c.stack.Peek();
                    if (!top.MoveNext())
                    {
                        c.stack.Pop();
                        continue;
                    }
                    if (top.Current is IEnumerator nested)
                    {
                        c.stack.Push(nested);
                        continue;
                    }
                    c.resumeFrame = frameCount + 1;
                    c.resumeTime = top.Current is WaitForSeconds wait ? Time.exactTime + wait.seconds : 0;
                    running = true;
                    return;
                }
            });
            if (!running)
                coroutines.Remove(c);
        }
    }
}
