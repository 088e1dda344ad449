// 替身：Unity 引擎的帧循环。按 Unity 的顺序调用 Awake、Start、Update、OnDestroy，推进协程，
// 在帧末执行 Destroy 与场景切换。场景内容由宿主（example）按场景名注册。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool building;
        internal static bool loadingAsset;
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;
        internal static bool quit;

        internal static void Send(MonoBehaviour target, string message)
        {
            for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try
                {
                    object result = m.Invoke(target, null);
                    if (result is IEnumerator routine) target.StartCoroutine(routine);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException);
                }
                return;
            }
        }

        internal static void Awake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            live.Add(mb);
            Send(mb, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Awake(c);
            foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            bool wasBuilding = building;
            building = true;
            GameObject clone = Build(source, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            }
            building = wasBuilding;
            return clone;
        }

        static GameObject Build(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, false);
            roots.Remove(clone);
            clone.tag = source.tag;
            if (!source.activeSelf) clone.SetActive(false);
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components.Skip(1))
            {
                map[c] = clone.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                Build(child.gameObject, map).transform.SetParent(clone.transform);
            }
            return clone;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field not marked NonSerialized is copied, private ones
                    // included, while Unity's Instantiate copies only serialized fields.
                    if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Events.UnityEventBase e:
                    // Events in the clone start with no listeners. Unity copies listeners set in
                    // the Inspector and drops only those added from code.
                    return Activator.CreateInstance(e.GetType());
                case Array a when typeof(Object).IsAssignableFrom(a.GetType().GetElementType()):
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList l when value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]):
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in l) list.Add(Remap(item, map));
                    return list;
                default:
                    return value;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            pendingDestroy.Remove(obj);
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else
            {
                DestroyComponent((Component)obj);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
            {
                Send(mb, "OnDestroy");
                live.Remove(mb);
                coroutines.RemoveAll(co => co.owner == mb);
            }
            if (!(c is Transform)) c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            if (Advance(co)) coroutines.Add(co);
            return co;
        }

        static bool Advance(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    moved = false;
                    co.stack.Clear();
                    co.stack.Push(top);
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        return false;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitUntil = current is WaitForSeconds w ? Time.time + w.seconds : 0;
                co.waitFor = current;
                return true;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForSeconds _:
                    return Time.time >= co.waitUntil;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine other:
                    return other.done;
                default:
                    return true;
            }
        }

        internal static void Frame()
        {
            foreach (MonoBehaviour mb in live.ToList())
            {
                if (!mb.started && Running(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in live.ToList())
            {
                if (mb.started && Running(mb)) Send(mb, "Update");
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(co);
                }
                else if (Ready(co) && !Advance(co))
                {
                    coroutines.Remove(co);
                }
            }
            while (pendingDestroy.Count > 0) DestroyNow(pendingDestroy[0]);
            if (pendingAsync != null)
            {
                // Async loads advance by a fixed 0.3 per frame, capped at 0.9, so the scene
                // switches on the third frame (0.3, 0.6, 0.9). In Unity, progress follows the real
                // loading work.
                pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.3f);
                if (pendingAsync.progress >= 0.9f && pendingScene == null) pendingScene = pendingAsync.scene;
            }
            if (pendingScene != null) LoadNow();
            // Time moves by a fixed Time.step each frame, not by real elapsed time as in Unity.
            Time.time += Time.step;
        }

        static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void LoadNow()
        {
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject root in roots.Where(r => !r.keep).ToList()) DestroyNow(root);
            var before = new HashSet<GameObject>(roots);
            building = true;
            try
            {
                scenes[scene]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in roots.Where(r => !before.Contains(r)).ToList()) AwakeTree(root);
            if (pendingAsync != null && pendingAsync.scene == scene)
            {
                pendingAsync.progress = 1;
                pendingAsync.isDone = true;
                pendingAsync = null;
            }
        }

        internal static GameObject FindPath(GameObject root, string path)
        {
            string[] parts = path.Split('/');
            if (root.name != parts[0]) return null;
            Transform current = root.transform;
            foreach (string part in parts.Skip(1))
            {
                Transform next = current.children.FirstOrDefault(c => c.name == part && c.gameObject.activeSelf)
                    ?? current.children.FirstOrDefault(c => c.name == part);
                // A numeric segment that names no child picks the child at that index, so Canvas/2
                // gives the third child. Unity's path lookups have no such rule.
                if (next == null && int.TryParse(part, out int index) && index >= 0 && index < current.childCount) next = current.GetChild(index);
                if (next == null) return null;
                current = next;
            }
            return current.gameObject;
        }

        internal static void Reset()
        {
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            roots.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            live.Clear();
            pendingScene = null;
            pendingAsync = null;
            quit = false;
            Time.time = 0;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float waitUntil;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
