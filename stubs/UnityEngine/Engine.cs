// A plain stand-in for the Unity engine, not the engine: levels, frames, time, input and assets.
// Boot, Frame, Input.Press/Release/SetAxis, Resources.Register and Application.quitRequested are
// the host's calls, not Unity's API: the host builds the levels and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName;
        /// <summary>Set by Quit: the host ends after this frame.</summary>
        public static bool quitRequested;
        static Action<string> levelBuilder;
        static AsyncOperation loading;

        public static AsyncOperation LoadLevelAsync(string levelName) => loading = new AsyncOperation { levelName = levelName };

        public static void Quit() => quitRequested = true;

        /// <summary>Clears every object, the input and the time, then builds the level;
        /// levelBuilder builds each level that is loaded from then on.</summary>
        public static void Boot(Action<string> levelBuilder, string levelName)
        {
            Input.Clear();
            Time.timeScale = 1f;
            AudioListener.pause = false;
            quitRequested = false;
            loading = null;
            Application.levelBuilder = levelBuilder;
            Load(levelName, true);
        }

        /// <summary>One frame of dt seconds: Start where due, Update, LateUpdate, then a pending
        /// level load moves on.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            foreach (var component in Running().Where(c => !c.started)) {
                component.started = true;
                component.Send("Start");
            }
            foreach (var component in Running().Where(c => c.started)) {
                component.Send("Update");
            }
            foreach (var component in Running().Where(c => c.started)) {
                component.Send("LateUpdate");
            }
            if (loading != null && !loading.allowSceneActivation) {
                loading.progress = 0.9f;
            }
            else if (loading != null) {
                var done = loading;
                loading = null;
                Load(done.levelName, false);
                done.progress = 1f;
                done.isDone = true;
            }
            Input.EndFrame();
        }

        /// <summary>The active components, each checked again as its turn comes: an earlier
        /// message may have hidden or destroyed it.</summary>
        static IEnumerable<Component> Running() =>
            Object.FindObjectsOfType<Component>().Where(c => !c.destroyed && c.gameObject.activeSelf);

        /// <summary>Destroys the scene's objects, all or but those kept on load, and builds the level.</summary>
        static void Load(string levelName, bool all)
        {
            GameObject.scene.Where(g => all || !g.keptOnLoad).ToList().ForEach(g => g.Destroy());
            loadedLevelName = levelName;
            levelBuilder(levelName);
        }
    }

    public class AsyncOperation
    {
        internal string levelName;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public enum KeyCode
    {
        Space = 32,
        G = 103,
        V = 118,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static void Press(KeyCode key)
        {
            held.Add(key);
            pressed.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
            released.Add(key);
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            pressed.Clear();
            released.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            held.Clear();
            axes.Clear();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Takes the object out of the scene: an asset gets no messages and outlives
        /// level loads.</summary>
        public static void Register(string name, GameObject asset)
        {
            GameObject.scene.Remove(asset);
            assets[name] = asset;
        }

        public static Object Load(string path, Type systemTypeInstance) =>
            assets.TryGetValue(path, out var asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
    }
}
