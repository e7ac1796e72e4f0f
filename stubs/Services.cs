// Stand-in of Unity's player services (UnityEngine: Time, Debug, Application, Screen,
// Resolution, QualitySettings, Input, KeyCode; UnityEngine.SceneManagement: SceneManager).
// Unity cannot be had here: what would change the screen or the system prints one line.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Host.time;
        public static float deltaTime => Host.deltaTime;
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log("[log] " + message);
    }

    public static class Application
    {
        public static void Quit()
        {
            Host.Log("[app] quit");
            Host.QuitRequested = true;
        }
    }

    public struct Resolution
    {
        public int width, height;

        public Resolution(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Gives text such as "1920 x 1080" with no refresh rate, and the struct has none. Unity's
        /// Resolution also carries a refresh rate, which its text appends after "@".
        /// </summary>
        public override string ToString() => width + " x " + height;
    }

    public static class Screen
    {
        internal static Resolution[] available = new Resolution[0];
        private static bool full;

        public static Resolution[] resolutions => (Resolution[])available.Clone();
        public static int width { get; private set; }
        public static int height { get; private set; }

        public static bool fullScreen
        {
            get => full;
            set
            {
                if (full == value) return;
                full = value;
                Host.Log("[screen] full screen " + value);
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            full = fullscreen;
            Host.Log("[screen] resolution " + width + "x" + height + (fullscreen ? " full screen" : " windowed"));
        }

        internal static void Reset()
        {
            available = new Resolution[0];
            full = false;
            width = height = 0;
        }
    }

    public static class QualitySettings
    {
        private static int level;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index)
        {
            level = index;
            Host.Log("[quality] level " + index);
        }

        internal static void Reset() => level = 0;
    }

    public enum KeyCode
    {
        None, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    /// <summary>The old input manager: a key is down in the frame in which the host pressed it.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void NewFrame() => down.Clear();

        internal static void Change(string path, float value)
        {
            string control = path.Substring(path.IndexOf('/') + 1);
            if (value > 0 && path.StartsWith("<Keyboard>"))
            {
                if (control == "enter") down.Add(KeyCode.Return);
                else if (Enum.TryParse(control, true, out KeyCode key)) down.Add(key);
            }
            InputSystem.InputSystem.Change(path, value);
        }

        internal static void Reset()
        {
            down.Clear();
            InputSystem.InputSystem.Reset();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
    }
}
