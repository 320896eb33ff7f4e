// Stand-in of the engine's runtime: clock, input, sound, animation, levels, log, and the player loop
// that runs one frame at a time for the host. It plays no sound; a plain replacement written from the
// scripts' calls, not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return 1f / 60; } }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get { return time; } }
    }

    public enum KeyCode
    {
        Space,
        Escape,
        F12
    }

    public static class Input
    {
        /// <summary>
        /// Host hooks: the axes held, this frame's key presses and this frame's click (x, y).
        /// </summary>
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static List<KeyCode> keysDown = new List<KeyCode>();
        public static Vector3? click;

        public static bool anyKeyDown { get { return keysDown.Count > 0 || click != null; } }

        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        internal static bool Clicked(Rect r)
        {
            return click != null && click.Value.x >= r.x && click.Value.x <= r.x + r.width
                && click.Value.y >= r.y && click.Value.y <= r.y + r.height;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Host hook: how often Play and PlayOneShot were called.
        /// </summary>
        public int playCount;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            playCount++;
        }
    }

    public class Animation : Component
    {
        string playing;

        public void Play(string animation) { playing = animation; }
        public void CrossFade(string animation) { playing = animation; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public static class Application
    {
        /// <summary>
        /// Host hook: builder n builds scene n.
        /// </summary>
        public static List<Action> levels = new List<Action>();
        internal static int requestedLevel = -1;

        public static int loadedLevel { get; internal set; }
        public static int levelCount { get { return levels.Count; } }

        /// <summary>
        /// The level is loaded at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            requestedLevel = index;
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// The player loop, for the host: Load builds a scene, Frame runs one frame.
    /// </summary>
    public static class Player
    {
        public static void Load(int level)
        {
            GameObject.scene.Clear();
            Application.requestedLevel = -1;
            Application.loadedLevel = level;
            Application.levels[level]();
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            var scripts = Object.FindSceneObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (var script in scripts)
                Send(script, "Update");

            Graphics.blitted.Clear();
            foreach (Camera camera in Object.FindSceneObjectsOfType(typeof(Camera)))
            {
                Camera.current = camera;
                foreach (Renderer renderer in Object.FindSceneObjectsOfType(typeof(Renderer)))
                {
                    var p = camera.WorldToScreenPoint(renderer.transform.position);
                    if (p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height && p.z > 0)
                        Send(renderer.gameObject, "OnWillRenderObject");
                }
                Send(camera.gameObject, "OnRenderImage", new RenderTexture(), new RenderTexture());
                Camera.current = null;
            }

            GUI.color = Color.white;
            GUI.drawnAlpha = 0;
            foreach (var script in scripts)
                Send(script, "OnGUI");

            Input.keysDown.Clear();
            Input.click = null;
            if (Application.requestedLevel >= 0)
                Load(Application.requestedLevel);
        }

        /// <summary>
        /// Sends a message to every script on the object.
        /// </summary>
        internal static void Send(GameObject target, string message, params object[] args)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToArray())
                Send(script, message, args);
        }

        /// <summary>
        /// Calls the script's method of that name, public or not; an exception is logged and play goes on.
        /// </summary>
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(script.gameObject.name + "/" + script.GetType().Name + "." + message + ": " + e.InnerException.Message);
            }
        }
    }
}
