/*
 * The host driver: not a Unity API, but the part of the engine a player or the editor plays. The
 * example and the tests use it to register scenes, make prefabs, run frames, press keys, click
 * buttons, enter triggers and point at UI, and to reset the stand-ins between runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityStandIn
{
    public static class Host
    {
        /// <summary>
        /// Exceptions the scripts threw; the engine logged them and went on, as Unity does.
        /// </summary>
        public static List<Exception> Errors { get { return Engine.errors; } }

        public static void AddScene(string name, Action build) { Engine.scenes[name] = build; }

        /// <summary>
        /// Loads a registered scene now, as the first scene of a run is.
        /// </summary>
        public static void LoadScene(string name) { Engine.LoadScene(name); }

        /// <summary>
        /// The project's tag list, beside the tags objects are given.
        /// </summary>
        public static void DefineTags(params string[] tags) { Engine.tags.UnionWith(tags); }

        public static void AddShader(string name) { Shader.available[name] = new Shader { name = name }; }

        /// <summary>
        /// Objects built here lie outside every scene: nothing finds or runs them, Instantiate
        /// clones them.
        /// </summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool outer = Engine.buildingPrefab;
            Engine.buildingPrefab = true;
            try
            {
                return build();
            }
            finally
            {
                Engine.buildingPrefab = outer;
            }
        }

        public static void Frame(float seconds = 1f / 60f) { Engine.Frame(seconds); }

        public static void Frames(int count, float seconds = 1f / 60f)
        {
            for (int i = 0; i < count; i++)
                Engine.Frame(seconds);
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }

        /// <summary>
        /// Pressed for one frame and released in the next.
        /// </summary>
        public static void Key(KeyCode key)
        {
            Press(key);
            Frame();
            Release(key);
            Frame();
        }

        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

        public static void SetGrounded(CharacterController controller, bool grounded) { controller.isGrounded = grounded; }

        /// <summary>
        /// Clicks the object's Button as a pointer can: only when it is active and interactable.
        /// </summary>
        public static bool Click(GameObject target)
        {
            var button = target == null ? null : target.GetComponent<Button>();
            if (button == null || !button.isActiveAndEnabled || !button.interactable)
                return false;
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
            return true;
        }

        public static void Enter(GameObject trigger, GameObject other) { Touch(trigger, other, "OnTriggerEnter"); }

        public static void Leave(GameObject trigger, GameObject other) { Touch(trigger, other, "OnTriggerExit"); }

        static void Touch(GameObject trigger, GameObject other, string message)
        {
            if (!trigger.activeInHierarchy)
                return;
            var collider = other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>();
            foreach (var b in trigger.components.OfType<Behaviour>().ToList())
                Engine.Call(b, message, collider);
        }

        public static void PointerEnter(GameObject target)
        {
            foreach (var handler in target.components.OfType<IPointerEnterHandler>().ToList())
                handler.OnPointerEnter(new PointerEventData());
        }

        public static void PointerExit(GameObject target)
        {
            foreach (var handler in target.components.OfType<IPointerExitHandler>().ToList())
                handler.OnPointerExit(new PointerEventData());
        }

        /// <summary>
        /// Destroys every object and clears every stand-in's state, as a fresh start would.
        /// </summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            UnityEngine.SceneManagement.SceneManager.Reset();
            Shader.available.Clear();
            RenderSettings.skybox = null;
            Mirror.NetworkServer.Reset();
            Mirror.NetworkClient.Reset();
            Facebook.Unity.FB.Reset();
        }
    }
}
