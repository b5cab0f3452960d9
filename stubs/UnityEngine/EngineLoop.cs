// Stand-in for the Unity player loop (not Unity API): the clock that the start and the tests advance
// frame by frame, the MonoBehaviour lifecycle, coroutines, Invoke, Destroy at the end of the frame
// and Instantiate's copy of a hierarchy. An exception in a lifecycle call is logged and the frame
// goes on, as in Unity; EngineLoop.Exceptions keeps them for the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int steppedFrame = -1;
        internal bool done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool BuildingAssets;
        internal static bool Deferred;
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Builds prefabs: objects made inside are assets, outside every scene, never awake.</summary>
        public static void BuildAssets(Action build)
        {
            BuildingAssets = true;
            try { build(); } finally { BuildingAssets = false; }
        }

        public static void Run(float seconds, float step = 0.1f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += step)
            {
                RunFrame(Math.Min(step, seconds - t));
            }
        }

        /// <summary>
        /// A frame runs Start for behaviours not yet started, then Update, due Invoke calls,
        /// coroutines, LateUpdate, end-of-frame coroutines and due destroys; there is no
        /// FixedUpdate, physics or rendering pass, unlike Unity's player loop.
        /// </summary>
        public static void RunFrame(float dt)
        {
            Time.Advance(dt);
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            ForEachLive("Update");
            RunInvokes();
            RunCoroutines(false);
            ForEachLive("LateUpdate");
            RunCoroutines(true);
            FlushDestroy();
            Input.EndFrame();
            SceneManagement.SceneManager.ProcessPending();
        }

        static void ForEachLive(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    Call(mb, method);
                }
            }
        }

        internal static void Call(MonoBehaviour mb, string method)
        {
            try
            {
                // Only parameterless methods are found, and a Start or other message that returns
                // IEnumerator is called but its enumerator is dropped, whereas Unity runs such a
                // Start as a coroutine.
                Method(mb.GetType(), method)?.Invoke(mb, null);
            }
            catch (Exception e)
            {
                Exceptions.Add(e is TargetInvocationException t ? t.InnerException : e);
                Debug.LogError($"{mb.GetType().Name}.{method}: {Exceptions[Exceptions.Count - 1]}");
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Register(GameObject g) => objects.Add(g);
        internal static List<GameObject> LiveObjects() => objects.Where(g => !g.isAsset && !g.destroyed).ToList();
        static List<MonoBehaviour> Behaviours() => LiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        #region Lifecycle

        static bool Dormant(GameObject g) => Deferred || g.isAsset;

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && mb.gameObject.activeInHierarchy && !mb.destroyed)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && !Dormant(c.gameObject) && c.gameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && !Dormant(b.gameObject) && b.gameObject.activeInHierarchy)
            {
                if (mb.enabled) Wake(mb); else Disable(mb);
            }
        }

        internal static void ActiveChanged(GameObject g)
        {
            if (Dormant(g))
            {
                return;
            }
            foreach (Transform t in g.transform.SelfAndDescendants())
            {
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (t.gameObject.activeInHierarchy)
                    {
                        Wake(mb);
                    }
                    else
                    {
                        Disable(mb);
                        StopCoroutines(mb, null);
                    }
                }
            }
        }

        /// <summary>Wakes what a scene build made while the lifecycle was held back.</summary>
        internal static void WakeAll(IEnumerable<GameObject> built)
        {
            foreach (GameObject g in built.ToList())
            {
                if (g.activeInHierarchy)
                {
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        Wake(mb);
                    }
                }
            }
        }

        #endregion

        #region Coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Coroutine which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && (which == null || c == which)).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static void Step(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Exceptions.Add(e);
                    Debug.LogError($"Coroutine of {co.owner.GetType().Name}: {e}");
                    moved = false;
                    co.stack.Clear();
                }
                if (!moved)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        coroutines.Remove(co);
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = current;
                co.resumeAt = current is WaitForSeconds w ? Time.time + w.seconds
                    : current is WaitForSecondsRealtime r ? Time.unscaledTime + r.seconds : 0;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || (co.wait is WaitForEndOfFrame) != endOfFrame)
                {
                    continue;
                }
                // A yield of null or of any value not matched here resumes on the next frame,
                // whatever that value is.
                bool ready = co.wait switch
                {
                    WaitForSeconds _ => Time.time >= co.resumeAt - 1e-4f,
                    WaitForSecondsRealtime _ => Time.unscaledTime >= co.resumeAt - 1e-4f,
                    Coroutine other => other.done,
                    _ => co.steppedFrame < Time.frameCount || endOfFrame
                };
                if (ready)
                {
                    Step(co);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time) => invokes.Add((mb, method, Time.time + time));

        internal static void CancelInvokes(MonoBehaviour mb, string method) =>
            invokes.RemoveAll(i => i.mb == (object)mb && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var due in invokes.Where(i => Time.time >= i.at - 1e-4f).ToList())
            {
                invokes.Remove(due);
                if (!due.mb.destroyed)
                {
                    Call(due.mb, due.method);
                }
            }
        }

        #endregion

        #region Destroy

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null))
            {
                doomed.Add((obj, Time.time + t));
            }
        }

        static void FlushDestroy()
        {
            foreach (var due in doomed.Where(d => Time.time >= d.at - 1e-4f).ToList())
            {
                doomed.Remove(due);
                DestroyNow(due.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject g)
            {
                foreach (Transform t in g.transform.SelfAndDescendants().Reverse().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToList())
                    {
                        DestroyNow(c);
                    }
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken)
                    {
                        Call(mb, "OnDestroy");
                    }
                    StopCoroutines(mb, null);
                    CancelInvokes(mb, null);
                }
                // Destroying a Transform alone marks it destroyed but leaves it on its object,
                // where Unity refuses with an error; the Transform is removed only along with its
                // GameObject.
                if (!(c is Transform) || c.gameObject.destroyed)
                {
                    c.gameObject.components.Remove(c);
                }
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        #endregion

        #region Instantiate

        /// <summary>
        /// Copies a hierarchy with its components and their serialized fields; references into the
        /// copied hierarchy point into the copy. The copy wakes as Instantiate does in Unity. Returns
        /// each original object's copy.
        /// </summary>
        internal static Dictionary<Object, Object> Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, parent, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            if (!Dormant(root))
            {
                WakeAll(root.transform.SelfAndDescendants().Select(t => t.gameObject));
            }
            return map;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name);
            g.SetActive(source.activeSelf);
            // Of the transform, only local position, scale, rotation and sizeDelta are copied,
            // where Unity's Instantiate copies every serialized transform value.
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)g.transform;
            to.SetParent(parent, false);
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.rotation = from.rotation;
            to.sizeDelta = from.sizeDelta;
            map[source] = g;
            map[from] = to;
            foreach (Component c in source.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).SetEnabledSilently(b.enabled);
                }
            }
            foreach (Transform child in from.children.ToList())
            {
                CopyTree(child.gameObject, to, map);
            }
            return g;
        }

        /// <summary>The fields Unity serializes: public ones and [SerializeField] ones, not delegates.</summary>
        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t.Name != "NetworkBehaviour"; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                object value = f.GetValue(from);
                if (value is Object o)
                {
                    value = map.TryGetValue(o, out Object mapped) ? mapped : o;
                }
                else if (value is Array array)
                {
                    Array copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                    {
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                    }
                    value = copy;
                }
                else if (value is IList list && value.GetType().IsGenericType)
                {
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object e in list)
                    {
                        copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                    }
                    value = copy;
                }
                else if (value != null && !f.FieldType.IsValueType && value.GetType() != typeof(string) && !value.GetType().IsSerializable)
                {
                    continue;
                }
                f.SetValue(to, value);
            }
        }

        #endregion
    }
}
