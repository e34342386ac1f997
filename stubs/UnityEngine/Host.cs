// Stand-in for the engine's player loop: lifecycle messages, the frame step and destruction.
// The host program (the example) calls Build and Step; scripts never do.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal struct PendingInvoke
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Animator> animators = new List<Animator>();
        private static readonly List<Object> _pendingDestroy = new List<Object>();
        private static readonly List<List<GameObject>> _builds = new List<List<GameObject>>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Scripts' exceptions are logged and the frame goes on, as in the engine; they are also kept here.
        /// </summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        internal static Scene buildingScene;

        /// <summary>
        /// Runs a builder with lifecycle messages held back; then, in creation order, the new objects
        /// that are active get Awake and OnEnable, as a loaded scene or an instantiated copy does.
        /// </summary>
        public static void Build(Action builder)
        {
            List<GameObject> created = new List<GameObject>();
            _builds.Add(created);
            try
            {
                builder();
            }
            finally
            {
                _builds.Remove(created);
            }
            foreach (GameObject go in created)
            {
                Refresh(go, false);
            }
        }

        internal static void Created(GameObject go)
        {
            if (_builds.Count > 0)
            {
                _builds[_builds.Count - 1].Add(go);
            }
        }

        internal static Scene NewObjectScene()
        {
            return buildingScene ?? SceneManager.activeScene;
        }

        private static bool Suspended(GameObject go)
        {
            foreach (List<GameObject> b in _builds)
            {
                if (b.Contains(go))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Brings every behaviour of the object (and its children) in line with its active state.
        /// </summary>
        internal static void Refresh(GameObject go, bool recurse = true)
        {
            if (go.destroyed || Suspended(go))
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || b.destroyed)
                {
                    continue;
                }
                if (go.activeInHierarchy && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                bool should = !go.destroyed && go.activeInHierarchy && b.enabled;
                if (should && !b.enabledState)
                {
                    b.enabledState = true;
                    Call(b, "OnEnable");
                }
                else if (!should && b.enabledState)
                {
                    b.enabledState = false;
                    Call(b, "OnDisable");
                }
            }
            if (!go.activeInHierarchy)
            {
                foreach (Coroutine co in coroutines)
                {
                    if (co.owner.gameObject == go)
                    {
                        co.done = true;
                    }
                }
            }
            if (recurse)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Refresh(child.gameObject);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int args = 0)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (_methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && n <= 1 && (found == null || n == args))
                    {
                        found = m;
                    }
                }
            }
            _methods[key] = found;
            return found;
        }

        internal static void Call(object target, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = FindMethod(target.GetType(), name, hasArg ? 1 : 0);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                exceptions.Add(e.InnerException);
                Debug.LogException(e.InnerException);
            }
        }

        private static void CallAll(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.enabledState && b.started && !b.destroyed)
                {
                    Call(b, message);
                }
            }
        }

        /// <summary>
        /// Runs one frame of the given length in seconds.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.Advance(seconds);
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.enabledState && !b.started && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // FixedUpdate runs here at most once per frame, and only when the frame has a nonzero
            // length; Unity instead runs it on its fixed timestep, zero or more times per frame,
            // ahead of Update.
            if (Time.deltaTime > 0f)
            {
                CallAll("FixedUpdate");
            }
            CallAll("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.Due && !c.owner.destroyed)
                {
                    c.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (PendingInvoke i in invokes.ToArray())
            {
                if (i.due <= Time.time)
                {
                    invokes.Remove(i);
                    if (i.target)
                    {
                        Call(i.target, i.method);
                    }
                }
            }
            foreach (Animator a in animators.ToArray())
            {
                a.Step();
            }
            DG.Tweening.Tween.StepAll();
            CallAll("LateUpdate");
            // Each active object's Rigidbody is stepped once with the whole frame length, after
            // LateUpdate; in Unity, physics advances in fixed steps alongside FixedUpdate, before
            // Update.
            foreach (GameObject go in objects.ToArray())
            {
                Rigidbody body = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
                if (body != null)
                {
                    body.Step(Time.deltaTime);
                }
            }
            SceneManager.Step();
            foreach (Object o in _pendingDestroy.ToArray())
            {
                Destroy(o, true);
            }
            _pendingDestroy.Clear();
            Input.EndFrame();
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (!obj)
            {
                return;
            }
            if (!immediate)
            {
                _pendingDestroy.Add(obj);
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> all = new List<GameObject>();
                Collect(go, all);
                bool wasActive = go.activeInHierarchy;
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                foreach (GameObject g in all)
                {
                    if (wasActive)
                    {
                        foreach (Component c in g.components)
                        {
                            if (c is Behaviour b && b.enabledState)
                            {
                                b.enabledState = false;
                                Call(b, "OnDisable");
                            }
                        }
                    }
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components)
                    {
                        DestroyComponent(c);
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                }
                return;
            }
            if (obj is Component comp)
            {
                if (comp is Behaviour b && b.enabledState)
                {
                    b.enabledState = false;
                    Call(b, "OnDisable");
                }
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
                return;
            }
            Call(obj, "OnDisable");
            Call(obj, "OnDestroy");
            obj.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                behaviours.Remove(b);
                coroutines.RemoveAll(co => co.owner == b);
                // As in the engine, the behaviour is still a live object (not null) within its OnDestroy.
                if (b.awoken)
                {
                    Call(b, "OnDestroy");
                }
            }
            c.destroyed = true;
            if (c is Animator a)
            {
                animators.Remove(a);
            }
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, all);
            }
        }
    }
}
