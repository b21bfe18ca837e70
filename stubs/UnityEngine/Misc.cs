// Plain stand-in for the Unity engine's animation, sound, camera, input, time, settings and scenes,
// with only the members that the game, its start and its tests call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => values[name] = value;
        public void SetInteger(string name, int value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
        public int GetInteger(string name) => values.TryGetValue(name, out object v) ? (int)v : 0;

        internal override Component Copy()
        {
            Animator a = (Animator)base.Copy();
            a.values = new Dictionary<string, object>(values);
            return a;
        }

        public override string ToString() => string.Join(" ", values.Select(v => v.Key + "=" + v.Value));
    }

    public class AudioSource : Behaviour
    {
        public int plays;

        public void Play() => plays++;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;
    }

    public enum KeyCode { Escape }

    // The host sets the values for the next frame; the engine clears them after it.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// Grows by a fixed 0.02 per frame, where Unity's grows by the real length of each frame.
        /// </summary>
        public static float time => Engine.frame * Engine.step;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SerializeField : System.Attribute
    {
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so values are lost when the process ends; Unity stores them on
        /// disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static bool hasQuit;

        /// <summary>
        /// Only sets a flag for the host to read; Unity closes the player.
        /// </summary>
        public static void Quit() => hasQuit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.scenes.Count;

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };

        public static void LoadScene(int sceneBuildIndex) => Engine.requested = sceneBuildIndex;
    }
}
