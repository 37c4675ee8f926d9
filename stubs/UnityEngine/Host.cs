// Stand-in for the Unity engine (this machine has no Unity): the frame loop, time, input, key
// events and the screen. Host is the stand-in's door for the program that plays Unity's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, A, B, F5, UpArrow, DownArrow, LeftArrow, RightArrow, LeftControl, RightControl, LeftShift, RightShift }

    public enum EventType { KeyDown, KeyUp }

    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type { get; internal set; }
        public KeyCode keyCode { get; internal set; }
        public bool isKey => true; // only key events are sent
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKeyDown => down.Count > 0;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static Resolution currentResolution { get; internal set; } = new Resolution { width = 1920, height = 1080 };
        public static int height { get; private set; } = 480;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.height = height;
        }
    }

    /// <summary>What the host program does for Unity: runs frames and feeds the input.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly Queue<(KeyCode key, bool press)> keyEvents = new Queue<(KeyCode, bool)>();

        public static bool quit { get; internal set; }

        /// <summary>Press (down) or release (up) a key; it takes effect on the next frame.</summary>
        public static void Key(KeyCode key, bool press) => keyEvents.Enqueue((key, press));

        public static void MoveMouse(Vector3 position) => Input.mousePosition = position;

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour mb in Behaviours())
                mb.Message("OnApplicationFocus", focus);
        }

        static MonoBehaviour[] Behaviours() =>
            gameObjects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m != null && m.enabled).ToArray();

        /// <summary>One frame in Unity's order: Start, Update, coroutines, OnGUI, end of frame.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.down.Clear();
            Input.up.Clear();
            var events = new List<Event>();
            // A frame takes presses or releases, of different keys: a key pressed and let go is
            // down in one frame and up in the next, as a hand does it.
            while (keyEvents.Count > 0 && (events.Count == 0 || keyEvents.Peek().press == (events[0].type == EventType.KeyDown))
                && !(keyEvents.Peek().press ? Input.down : Input.up).Contains(keyEvents.Peek().key))
            {
                var (key, press) = keyEvents.Dequeue();
                (press ? Input.down : Input.up).Add(key);
                if (press)
                    Input.held.Add(key);
                else
                    Input.held.Remove(key);
                events.Add(new Event { keyCode = key, type = press ? EventType.KeyDown : EventType.KeyUp });
            }

            foreach (MonoBehaviour mb in Behaviours().Where(m => !m.started))
            {
                mb.started = true;
                mb.Message("Start");
            }
            foreach (MonoBehaviour mb in Behaviours().Where(m => m.started))
                mb.Message("Update");
            RunCoroutines(false);
            foreach (Event e in events)
            {
                Event.current = e;
                foreach (MonoBehaviour mb in Behaviours())
                    mb.Message("OnGUI");
            }
            Event.current = null;
            RunCoroutines(true);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (GameObject go in gameObjects.ToArray())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    foreach (Coroutine co in mb.coroutines.ToArray())
                        if (co.Ready(endOfFrame))
                            co.Step();
        }

        /// <summary>Ends the scene: every object destroyed, time and input back to the start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in gameObjects.ToArray())
                if (go.transform.parent == null)
                    go.DestroyNow();
            gameObjects.Clear();
            keyEvents.Clear();
            Input.held.Clear();
            Time.time = 0;
            quit = false;
            Application.ResetHandlers();
        }
    }
}
