// Stand-in for the engine's player loop: one world with static state that creates components, calls
// the life-cycle messages, copies prefabs, runs coroutines and loads scenes. The engine is not here;
// the host (Host.cs) steps this world frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class World
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static List<Object> objects = new List<Object>();
        internal static List<GameObject> gameObjects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static string activeScene = "Main", pendingScene;
        internal static int frame;
        internal static double time, realtime;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A class with no parameterless constructor is made without running one.</summary>
        internal static object Create(Type type)
        {
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            var obj = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
            if (obj is Object o && ctor == null) { objects.Add(o); }
            InitSerialized(obj, 0);
            return obj;
        }

        /// <summary>As the engine's serializer does: serialized strings, lists, arrays and plain classes are never null.</summary>
        static void InitSerialized(object obj, int depth)
        {
            for (var t = obj.GetType(); t != null && t != typeof(object) && depth < 4; t = t.BaseType)
            {
                foreach (var f in t.GetFields(Declared))
                {
                    var type = f.FieldType;
                    bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField));
                    if (!serialized || f.GetValue(obj) != null || type.IsValueType || typeof(Object).IsAssignableFrom(type)) { continue; }
                    if (type == typeof(string)) { f.SetValue(obj, ""); }
                    else if (type.IsArray) { f.SetValue(obj, Array.CreateInstance(type.GetElementType(), 0)); }
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(obj, Activator.CreateInstance(type)); }
                    else if (type.IsDefined(typeof(SerializableAttribute)) && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var value = Activator.CreateInstance(type);
                        InitSerialized(value, depth + 1);
                        f.SetValue(obj, value);
                    }
                }
            }
        }

        /// <summary>Calls a message by name, with the argument where the method takes one; none is passed over.</summary>
        internal static void Call(object target, string name, object arg = null)
        {
            var method = arg != null ? Find(target.GetType(), name, 1) : null;
            if (method != null) { method.Invoke(target, new[] { arg }); }
            else { Find(target.GetType(), name, 0)?.Invoke(target, null); }
        }

        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out var found))
            {
                for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(Declared).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[(type, name, parameters)] = found;
            }
            return found;
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go) =>
            go.components.OfType<MonoBehaviour>().Concat(go.transform.children.SelectMany(c => Behaviours(c.gameObject))).ToList();

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.InScene && mb.gameObject.activeInHierarchy;

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) { Call(mb, "OnEnable"); }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.InScene && c.gameObject.activeInHierarchy) { Wake(mb); }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.gameObject.InScene && mb.gameObject.activeInHierarchy)
            {
                if (mb.enabled) { Wake(mb); } else { Call(mb, "OnDisable"); }
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelf == value) { return; }
            if (!value)
            {
                var live = Behaviours(go).Where(Live).ToList();
                go.inactive = true;
                foreach (var mb in live)
                {
                    StopAll(mb);
                    Call(mb, "OnDisable");
                }
                return;
            }
            go.inactive = false;
            if (!go.InScene || !go.activeInHierarchy) { return; }
            foreach (var mb in Behaviours(go).Where(b => !b.destroyed && b.gameObject.activeInHierarchy)) { Wake(mb); }
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null) { return; }
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) { Destroy(child.gameObject); }
                foreach (var c in go.components.ToArray()) { Destroy(c); }
                go.transform.parentTransform?.children.Remove(go.transform);
                gameObjects.Remove(go);
                go.destroyed = true;
                return;
            }
            if (obj is MonoBehaviour mb)
            {
                StopAll(mb);
                if (Live(mb)) { Call(mb, "OnDisable"); }
                if (mb.awoken && mb.gameObject.InScene) { Call(mb, "OnDestroy"); }
            }
            if (obj is Component component && !(obj is Transform)) { component.gameObject.components.Remove(component); }
            obj.destroyed = true;
        }

        /// <summary>Copies a hierarchy; every reference inside it (fields, lists, arrays) points at the copy.</summary>
        internal static Dictionary<Object, Object> Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            CopyTree(original, map);
            foreach (var copy in map.Values.ToList()) { Remap(copy, map); }
            var root = (GameObject)map[original];
            root.name = original.name + "(Clone)";
            root.prefab = root.keep = false;
            root.transform.parentTransform = parent;
            parent?.children.Add(root.transform);
            gameObjects.AddRange(map.Values.OfType<GameObject>());
            if (root.InScene && root.activeInHierarchy)
            {
                foreach (var mb in Behaviours(root).Where(b => b.gameObject.activeInHierarchy)) { Wake(mb); }
            }
            return map;
        }

        static void CopyTree(GameObject go, Dictionary<Object, Object> map)
        {
            map[go] = (Object)go.Copy();
            foreach (var c in go.components)
            {
                var copy = (Component)c.Copy();
                if (copy is MonoBehaviour mb) { mb.awoken = mb.started = false; }
                map[c] = copy;
            }
            foreach (var child in go.transform.children) { CopyTree(child.gameObject, map); }
        }

        static void Remap(object obj, Dictionary<Object, Object> map)
        {
            objects.Add((Object)obj);
            for (var t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(Declared))
                {
                    var value = f.GetValue(obj);
                    if (value is Object o && map.TryGetValue(o, out var copy)) { f.SetValue(obj, copy); }
                    else if (value is IList list && ElementType(f.FieldType) is Type element && typeof(Object).IsAssignableFrom(element))
                    {
                        var mapped = list.Cast<object>().Select(v => v is Object ov && map.TryGetValue(ov, out var c) ? c : v).ToList();
                        IList fresh = f.FieldType.IsArray ? Array.CreateInstance(element, mapped.Count) : (IList)Activator.CreateInstance(f.FieldType);
                        for (int i = 0; i < mapped.Count; i++) { if (fresh.IsFixedSize) { fresh[i] = mapped[i]; } else { fresh.Add(mapped[i]); } }
                        f.SetValue(obj, fresh);
                    }
                }
            }
        }

        static Type ElementType(Type type) =>
            type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null) { return; }
            co.done = true;
            coroutines.Remove(co);
        }

        static void StopAll(MonoBehaviour mb)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)mb).ToList()) { StopCoroutine(co); }
        }

        static void Advance(Coroutine co)
        {
            if (!co.routine.MoveNext())
            {
                StopCoroutine(co);
                return;
            }
            co.wait = co.routine.Current;
            co.frame = frame;
            if (co.wait is WaitForSeconds w) { co.until = time + w.seconds; }
            if (co.wait is WaitForSecondsRealtime r) { co.until = realtime + r.seconds; }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return time + 1e-4 >= co.until;
                case WaitForSecondsRealtime _: return realtime + 1e-4 >= co.until;
                case Coroutine other: return other.done;
                default: return frame > co.frame;
            }
        }

        /// <summary>One frame: Start where due, FixedUpdate and physics, Update, coroutines, then a scene load.</summary>
        internal static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            realtime += seconds;
            foreach (var mb in gameObjects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Live).ToList())
            {
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            Each("FixedUpdate");
            foreach (var body in gameObjects.Where(g => g.InScene && g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
            {
                body.Step(Time.deltaTime);
            }
            Each("Update");
            foreach (var co in coroutines.ToList())
            {
                if (!co.done && Ready(co)) { Advance(co); }
            }
            if (pendingScene != null)
            {
                foreach (var go in gameObjects.Where(g => g.transform.parent == null && !g.prefab && !g.keep).ToList()) { Destroy(go); }
                activeScene = pendingScene;
                pendingScene = null;
            }
            Input.EndFrame();
        }

        static void Each(string message)
        {
            foreach (var mb in gameObjects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.started && Live(b)).ToList())
            {
                if (Live(mb)) { Call(mb, message); }
            }
        }

        internal static void Reset(string scene)
        {
            foreach (var go in gameObjects.Where(g => g.transform.parent == null).ToList())
            {
                try { Destroy(go); } catch (Exception) { }
            }
            foreach (var o in objects) { o.destroyed = true; }
            objects.Clear();
            gameObjects.Clear();
            coroutines.Clear();
            activeScene = scene;
            pendingScene = null;
            frame = 0;
            time = realtime = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0;
            Input.EndFrame();
            PlayerPrefs.values.Clear();
            Resources.assets.Clear();
            Screen.width = 1080;
            Screen.height = 1920;
            Application.openedUrl = null;
            Random.InitState(Environment.TickCount);
            DG.Tweening.DOTween.defaultTimeScaleIndependent = false;
            AdController_General.ResetEvents();
        }
    }
}
