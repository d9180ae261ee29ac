/*
 * Stand-in for the Unity engine loop, written for this project's scripts: it keeps the live
 * objects, calls the scripts' Awake, OnEnable, OnDisable, Start, FixedUpdate, Update, OnDestroy
 * and trigger methods by name as Unity does, steps coroutines and Invoke calls, clones objects for
 * Instantiate, destroys at the end of the frame and loads the scenes the host registered. Not
 * Unity's code; UnityStandIn.Host drives it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const string Persistent = "DontDestroyOnLoad";
        static readonly string[] BuiltInTags = { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<string> tags = new HashSet<string>(BuiltInTags);
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Exception> errors = new List<Exception>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<(string name, AsyncOperation op)> pendingLoads = new List<(string, AsyncOperation)>();
        static readonly List<(Task task, AsyncOperation op)> pendingRequests = new List<(Task, AsyncOperation)>();
        internal static string activeScene = "";
        internal static bool building, buildingPrefab;

        internal static void Reset()
        {
            foreach (var go in objects)
                Kill(go);
            objects.Clear();
            tags.Clear();
            tags.UnionWith(BuiltInTags);
            scenes.Clear();
            errors.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            pendingLoads.Clear();
            pendingRequests.Clear();
            activeScene = "";
            building = buildingPrefab = false;
        }

        internal static void Register(GameObject go)
        {
            go.scene = activeScene;
            go.prefab = buildingPrefab;
            if (!buildingPrefab)
                objects.Add(go);
        }

        internal static void DefineTag(string tag) { tags.Add(tag); }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var go in Tree(child.gameObject))
                    yield return go;
        }

        static GameObject Root(GameObject go)
        {
            while (go.transform.parent != null)
                go = go.transform.parent.gameObject;
            return go;
        }

        static bool Live(GameObject go) { return !go.destroyed && !go.prefab && go.activeInHierarchy; }

        internal static GameObject Find(string name)
        {
            return objects.FirstOrDefault(go => Live(go) && go.name == name);
        }

        internal static GameObject FindWithTag(string tag)
        {
            if (!tags.Contains(tag))
                throw new UnityException("Tag: " + tag + " is not defined.");
            return objects.FirstOrDefault(go => Live(go) && go.CompareTag(tag));
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in objects.Where(Live))
                foreach (var c in go.components)
                    if (c is T found && !c.destroyed)
                        return found;
            return null;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                foreach (var member in Tree(Root(go)))
                    member.scene = Persistent;
        }

        // ---- lifecycle -------------------------------------------------------------------

        static MethodInfo Method(Type type, string name, int parameters)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                if (m != null)
                    return m;
            }
            return null;
        }

        internal static object Call(Behaviour b, string name, params object[] args)
        {
            var m = Method(b.GetType(), name, args.Length);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            errors.Add(e);
            Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
        }

        static void Sleep(Behaviour b)
        {
            if (b.enableCalled)
            {
                b.enableCalled = false;
                // In this stub, disabling only the behaviour also stops its coroutines. Unity
                // stops them when the GameObject is deactivated or the behaviour is destroyed, but
                // not when only the behaviour is disabled.
                coroutines.RemoveAll(c => c.owner == b);
                Call(b, "OnDisable");
            }
        }

        /// <summary>
        /// Awake, then OnEnable, for every behaviour now active in the tree under root.
        /// </summary>
        internal static void WakeTree(GameObject root)
        {
            if (building || root.prefab)
                return;
            foreach (var go in Tree(root))
                if (go.activeInHierarchy)
                    foreach (var b in go.components.OfType<Behaviour>().ToList())
                        Wake(b);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.destroyed)
                throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (go.active == value)
                return;
            if (value)
            {
                go.active = true;
                WakeTree(go);
                return;
            }
            var wasLive = Tree(go).Where(x => x.activeInHierarchy).ToList();
            go.active = false;
            foreach (var x in wasLive)
                foreach (var b in x.components.OfType<Behaviour>().ToList())
                    Sleep(b);
        }

        internal static void SetEnabled(Behaviour b, bool value, ref bool field)
        {
            if (field == value)
                return;
            field = value;
            if (b.gameObject == null || b.gameObject.prefab || building || !b.gameObject.activeInHierarchy)
                return;
            if (value)
                Wake(b);
            else
                Sleep(b);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 == typeof(RectTransform) && !(go.transform is RectTransform))
                    UseRectTransform(go);
                else if (go.components.All(c => !req.m_Type0.IsInstanceOfType(c)))
                    AddComponent(go, req.m_Type0);
            }
            if (type == typeof(RectTransform))
                return UseRectTransform(go);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = go;
            go.components.Add(component);
            if (component is Behaviour b && !building && !go.prefab && go.activeInHierarchy)
                Wake(b);
            return component;
        }

        static RectTransform UseRectTransform(GameObject go)
        {
            if (go.transform is RectTransform existing)
                return existing;
            var old = go.transform;
            var rect = new RectTransform { gameObject = go, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rect.parentTransform = old.parentTransform;
            if (old.parentTransform != null)
                old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
            foreach (var child in old.children)
            {
                child.parentTransform = rect;
                rect.children.Add(child);
            }
            go.components[go.components.IndexOf(old)] = rect;
            go.transform = rect;
            return rect;
        }

        // ---- Instantiate -------------------------------------------------------------------

        internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            try
            {
                foreach (var go in Tree(source))
                {
                    var copy = new GameObject(go == source ? go.name + "(Clone)" : go.name) { active = go.active };
                    copy.tag = go.tag;
                    if (go.transform is RectTransform)
                        UseRectTransform(copy);
                    map[go] = copy;
                    map[go.transform] = copy.transform;
                    foreach (var c in go.components.Where(c => !(c is Transform)))
                    {
                        var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                        cc.gameObject = copy;
                        copy.components.Add(cc);
                        map[c] = cc;
                    }
                    if (go != source)
                        copy.transform.parentTransform = (Transform)map[go.transform.parent];
                }
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Transform t)
                    {
                        var ct = (Transform)pair.Value;
                        ct.localPosition = t.localPosition;
                        ct.localRotation = t.localRotation;
                        ct.localScale = t.localScale;
                        if (t is RectTransform rt)
                        {
                            ((RectTransform)ct).anchoredPosition = rt.anchoredPosition;
                            ((RectTransform)ct).sizeDelta = rt.sizeDelta;
                        }
                        foreach (var child in t.children)
                            ct.children.Add((Transform)map[child]);
                    }
                    else if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
            }
            finally
            {
                building = wasBuilding;
            }
            var root = (GameObject)map[source];
            if (place)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            WakeTree(root);
            return map[original];
        }

        static bool IsStandIn(Type t) { return t.Assembly == typeof(Engine).Assembly; }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    // Scripts keep what Unity serializes: public fields and [SerializeField] ones.
                    if (!IsStandIn(t) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        newList.Add(CopyValue(item, map));
                    return newList;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum)
                return value;
            if (type.IsValueType)
            {
                object box = value;
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(box, CopyValue(f.GetValue(value), map));
                return box;
            }
            if (IsStandIn(type))
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            // In this stub, any other reference, including a [Serializable] class of the scripts
            // or a Dictionary, is shared between original and clone. Unity copies serializable
            // classes by value and leaves types it cannot serialize at the clone's own initial
            // value.
            return value;
        }

        // ---- Destroy ----------------------------------------------------------------------

        internal static void Destroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Contains(obj))
                pendingDestroy.Add(obj);
        }

        static void Kill(GameObject go)
        {
            foreach (var x in Tree(go).Reverse().ToList())
            {
                foreach (var b in x.components.OfType<Behaviour>().ToList())
                    Kill(b);
                foreach (var c in x.components)
                    c.destroyed = true;
                x.destroyed = true;
            }
            go.transform.parent?.children.Remove(go.transform);
            go.transform.parentTransform = null;
        }

        static void Kill(Behaviour b)
        {
            if (b.destroyed)
                return;
            Sleep(b);
            if (b.awoken)
                Call(b, "OnDestroy");
            b.destroyed = true;
            coroutines.RemoveAll(c => c.owner == b);
            invokes.RemoveAll(i => i.owner == b);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
                Kill(go);
            else if (obj is Behaviour b)
                Kill(b);
            obj.destroyed = true;
            if (obj is Component c)
                c.gameObject.components.Remove(c);
        }

        // ---- scenes -----------------------------------------------------------------------

        internal static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            foreach (var go in objects.Where(go => go.transform.parent == null && go.scene != Persistent && !go.destroyed).ToList())
                DestroyNow(go);
            objects.RemoveAll(go => go.destroyed);
            activeScene = name;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (var go in objects.Where(go => go.scene == name && go.transform.parent == null).ToList())
                WakeTree(go);
            SceneManager.RaiseSceneLoaded(new Scene(name));
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            pendingLoads.Add((name, op));
            return op;
        }

        // ---- coroutines and Invoke --------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    coroutines.Remove(co);
                    return;
                }
            }
            catch (Exception e)
            {
                coroutines.Remove(co);
                Report(e);
                return;
            }
            co.readyFrame = Time.frameCount + 1;
            co.readyTime = co.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(c => c.owner == owner); }

        /// <summary>
        /// A web request's operation is done only between frames, as the engine's loop hands it
        /// on; the frame lasts until the requests sent in it are answered, so a run repeats.
        /// </summary>
        internal static void AwaitRequest(Task task, AsyncOperation op) { pendingRequests.Add((task, op)); }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add((owner, method, Time.time + time));
        }

        // ---- the frame --------------------------------------------------------------------

        static List<Behaviour> LiveBehaviours()
        {
            return objects.Where(Live).SelectMany(go => go.components.OfType<Behaviour>())
                .Where(b => b.enabled && b.awoken && !b.destroyed).ToList();
        }

        internal static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (var b in LiveBehaviours().Where(b => !b.started))
            {
                // One that an earlier Start of this frame turned off waits, as Unity defers it.
                if (!b.isActiveAndEnabled)
                    continue;
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine)
                    StartCoroutine((MonoBehaviour)b, routine);
            }
            // The physics step takes the transforms as they now stand.
            foreach (var c in objects.Where(Live).SelectMany(go => go.components.OfType<CharacterController>()))
                c.Sync();
            // In this stub, FixedUpdate runs exactly once per frame, whatever the frame's length.
            // Unity runs it once per fixed time step, which can be zero or several times in one
            // frame.
            foreach (var b in LiveBehaviours())
                Call(b, "FixedUpdate");
            foreach (var b in LiveBehaviours().Where(b => b.started))
                Call(b, "Update");
            foreach (var co in coroutines.ToList())
                if (coroutines.Contains(co) && Time.frameCount >= co.readyFrame && Time.time >= co.readyTime)
                    Step(co);
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (!due.owner.destroyed)
                    Call(due.owner, due.method);
            }
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            foreach (var (task, op) in pendingRequests.ToList())
            {
                task.Wait();
                op.Finish();
            }
            pendingRequests.Clear();
            foreach (var (name, op) in pendingLoads.ToList())
            {
                pendingLoads.RemoveAt(0);
                LoadScene(name);
                op.Finish();
            }
            foreach (var obj in pendingDestroy.ToList())
                DestroyNow(obj);
            pendingDestroy.Clear();
            objects.RemoveAll(go => go.destroyed);
            Input.EndFrame();
        }
    }
}
