/*
 * Stand-ins for the Unity runtime services and plain components this project's scripts call:
 * Time, Input, KeyCode, SceneManager, CharacterController, colliders, Rigidbody, Animator,
 * Material, Shader, Renderer, RenderSettings, AudioSource and Sprite. Physics and rendering are
 * not rebuilt: these keep the values the scripts set and read. Not Unity's code.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            time = deltaTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
    }

    /// <summary>
    /// Keys and axes as the host sets them: a key is down or up only in the frame it changed.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static bool GetButtonDown(string buttonName) { return buttonName == "Jump" && down.Contains(KeyCode.Space); }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }

        public static float GetAxisRaw(string axisName) { return Math.Sign(GetAxis(axisName)); }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            axes.Clear();
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider { }

    /// <summary>
    /// Move shifts the controller by the motion from where physics holds it, and the transform
    /// follows; physics takes the transform's place only before each frame's physics step and when
    /// the controller is enabled. Whether it stands on ground is the host's to say.
    /// </summary>
    public class CharacterController : Collider
    {
        Vector3? physicsPosition;
        bool isEnabled = true;

        public bool isGrounded { get; internal set; }

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value && !isEnabled)
                    Sync();
                isEnabled = value;
            }
        }

        internal void Sync() { physicsPosition = transform.position; }

        public void Move(Vector3 motion)
        {
            physicsPosition = (physicsPosition ?? transform.position) + motion;
            transform.position = physicsPosition.Value;
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5,
    }

    /// <summary>
    /// Forces and torques change the velocities at once, over one fixed step where the mode says.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;

        Vector3 Change(Vector3 amount, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return amount * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration: return amount * Time.fixedDeltaTime;
                case ForceMode.Impulse: return amount / mass;
                default: return amount;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            Vector3 spin = angularVelocity + Change(transform.rotation * torque, mode);
            angularVelocity = spin.magnitude > maxAngularVelocity ? spin.normalized * maxAngularVelocity : spin;
        }
    }

    /// <summary>
    /// Keeps its parameters; a trigger reads as true once set.
    /// </summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public void SetTrigger(string name) { parameters[name] = true; }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v; }
    }

    /// <summary>
    /// Finds only the shader names the host made available.
    /// </summary>
    public class Shader : Object
    {
        internal static readonly Dictionary<string, Shader> available = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static Shader Find(string name) { return available.TryGetValue(name, out var s) ? s : null; }

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id))
                ids[name] = id = ids.Count + 1;
            return id;
        }

        internal static string PropertyName(int id)
        {
            foreach (var pair in ids)
                if (pair.Value == id)
                    return pair.Key;
            return "#" + id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader.name;
        }

        public Shader shader { get; set; }

        public void SetFloat(string name, float value) { floats[name] = value; }

        public void SetFloat(int nameID, float value) { floats[Shader.PropertyName(nameID)] = value; }

        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0f; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }

        public string name { get; }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }

        /// <summary>
        /// The scene is built at the end of this frame; only Single loads exist here.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Engine.LoadSceneAsync(sceneName);
        }

        internal static void RaiseSceneLoaded(Scene scene)
        {
            if (sceneLoaded == null)
                return;
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try
                {
                    handler(scene, LoadSceneMode.Single);
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }

        internal static void Reset() { sceneLoaded = null; }
    }
}
