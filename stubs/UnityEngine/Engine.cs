// Stand-in for the Unity engine's player loop (not the engine): the host's calls that run the scene frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: runs frames, holds the scene's roots and the prefabs kept outside it.
    /// </summary>
    public static class Engine
    {
        internal record Invocation(MonoBehaviour owner, string methodName, double due);

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        internal static double time;
        internal static int frameCount;
        internal static string pendingScene;

        /// <summary>Scene names in build order; a loaded name not in the list is appended.</summary>
        public static readonly List<string> scenes = new List<string>();

        // Calls due at the same moment may differ by float rounding of their delays.
        const double Epsilon = 1e-6;

        /// <summary>Takes an object out of the scene, as a prefab asset: never run or found, but copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        /// <summary>Clears the world: scene, queues, clock, saved prefs, ads, and the collision matrix.</summary>
        public static void Reset()
        {
            roots.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); scenes.Clear();
            time = 0; frameCount = 0; pendingScene = null;
            SceneManager.Reset();
            PlayerPrefs.DeleteAll();
            Physics2D.ignored.Clear();
            Advertisement.Reset();
            Application.platform = RuntimePlatform.LinuxPlayer;
        }

        /// <summary>Runs frames of length dt for the given seconds.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (double end = time + seconds - Epsilon; time < end;) Frame(dt);
        }

        /// <summary>
        /// One frame: Awake and Start of new behaviours, Update, bodies move, due Invokes and coroutines,
        /// then deferred Destroys (OnDestroy of the behaviours that woke) and a pending scene load.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            time += dt;
            frameCount++;
            for (bool any = true; any;)
            {
                any = false;
                foreach (var b in Behaviours().Where(b => !b.awoken))
                {
                    any = b.awoken = true;
                    Call(b, "Awake");
                }
                foreach (var b in Behaviours().Where(b => !b.started && b.enabled))
                {
                    any = b.started = true;
                    if (Call(b, "Start") is System.Collections.IEnumerator routine) b.StartCoroutine(routine);
                }
            }
            foreach (var b in Behaviours().Where(b => b.started))
                if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "Update");
            foreach (var body in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()))
                body.transform.position += (Vector3)(body.velocity * dt);

            var due = invokes.Where(i => i.due <= time + Epsilon).OrderBy(i => i.due).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var invocation in due)
                if (!invocation.owner.destroyed) Call(invocation.owner, invocation.methodName);
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.yieldFrame < frameCount && c.resumeAt <= time + Epsilon && !Guard(c.owner, "coroutine", c.Step)) coroutines.Remove(c);
            }

            foreach (var d in destroys.Where(d => d.due <= time + Epsilon).ToList())
            {
                destroys.Remove(d);
                Remove(d.target);
            }
            if (pendingScene != null) LoadPending();
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var go in roots.Where(g => !g.kept).ToList()) Remove(go);
            SceneManager.Activate(name);
        }

        static void Remove(Object target)
        {
            if (target.destroyed) return;
            target.destroyed = true;
            if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)target;
            if (go.transform.parent == null) roots.Remove(go);
            else go.transform.parent.children.Remove(go.transform);
            foreach (var c in go.components)
            {
                if (c is MonoBehaviour behaviour && behaviour.awoken) Call(behaviour, "OnDestroy");
                c.destroyed = true;
            }
            foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
        }

        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, false) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            if (parent != null) copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Skip(1))
            {
                var cc = c.Copy();
                cc.gameObject = copy;
                cc.awoken = cc.started = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Every object in the scene, depth first from the roots.</summary>
        internal static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].gameObject);
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static Transform FindPath(IEnumerable<GameObject> level, string path, bool activeOnly)
        {
            Transform found = null;
            foreach (var name in path.Split('/'))
            {
                found = level.FirstOrDefault(g => g.name == name && (!activeOnly || g.activeInHierarchy))?.transform;
                if (found == null) return null;
                level = found.children.Select(c => c.gameObject);
            }
            return found;
        }

        /// <summary>Calls a method by name, private too, with the argument if it takes one; as in Unity, an exception is logged and play goes on.</summary>
        internal static object Call(MonoBehaviour target, string methodName, object argument = null)
        {
            var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return null;
            object result = null;
            var args = method.GetParameters().Length == 0 ? null : new[] { argument };
            Guard(target, methodName, () => { result = method.Invoke(target, args); return true; });
            return result;
        }

        static bool Guard(MonoBehaviour target, string what, Func<bool> action)
        {
            try { return action(); }
            catch (Exception e)
            {
                var inner = (e as TargetInvocationException)?.InnerException ?? e;
                Console.Error.WriteLine($"{inner.GetType().Name} in {target.GetType().Name}.{what}: {inner.Message}");
                return false;
            }
        }
    }
}
