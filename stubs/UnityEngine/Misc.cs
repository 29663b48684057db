// Stand-in for the Unity engine: time, input, logging, settings, scenes, audio, UI and attributes.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, unscaledTime, timeScale = 1;
    }

    public enum KeyCode { None, Escape }

    // Set by the host for one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButton;
        public static KeyCode key;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButton;
        /// <summary>
        /// This reads the same one-frame flag as GetMouseButtonDown, so it is true only on the
        /// press frame; in Unity it stays true every frame the button is held.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseButton;
        public static bool GetKeyDown(KeyCode keyCode) => keyCode == key;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    // Kept in memory only.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    // Plays nothing: a clip counts as playing until its length has passed, in unscaled time.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        float startedAt;
        bool playing;

        public bool isPlaying => playing && Time.unscaledTime - startedAt < clip.length;

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTime;
        }

        public void Stop() => playing = false;
    }

    public class Animator : Component
    {
        /// <summary>
        /// The trigger is ignored here; Unity sets the named trigger parameter on the controller.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        Action<T0> calls;

        public void AddListener(Action<T0> call) => calls += call;
        public void Invoke(T0 arg) => calls?.Invoke(arg);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        public float maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current;

        // Clamped to 0..maxValue; a change calls onValueChanged.
        public float value
        {
            get => current;
            set
            {
                // The lower bound is fixed at 0 here; Unity clamps to a settable minValue.
                var clamped = Math.Clamp(value, 0, maxValue);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
