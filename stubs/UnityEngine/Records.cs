// A stand-in for the Unity engine: the camera, sound, animation, rendering, joints, UI, cursor,
// preferences, resources, the log and attributes, kept as plain records so that a run can be read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        [NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();
        bool playing, paused;

        public bool isPlaying => playing && !paused;
        public void Play() => (playing, paused) = (true, false);
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
        public void Stop() => playing = false;
        /// <summary>
        /// The volume scale is ignored here and the clip is only recorded; Unity plays it at that
        /// scale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip);
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor, connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
    }

    public class SpringJoint : Joint
    {
    }

    public class HingeJoint : Joint
    {
    }

    public class ConfigurableJoint : Joint
    {
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    // Kept in memory for the whole run.
    public static class PlayerPrefs
    {
        static Dictionary<string, float> floats = new Dictionary<string, float>();
        public static float GetFloat(string key, float defaultValue = 0f) => floats.TryGetValue(key, out float value) ? value : defaultValue;
        public static void SetFloat(string key, float value) => floats[key] = value;
        public static void DeleteAll() => floats.Clear();
    }

    // Assets by name from the Resources folder beside the build's output.
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            // Only a file ending in .mixer gives an object, an AudioMixer named by the path; other
            // assets load as null here, unlike Unity.
            return Path.GetExtension(file) == ".mixer" ? new AudioMixer { name = path } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message, Object context) => Console.WriteLine("Error: " + message);
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            // Any name is stored and true is returned; Unity returns false for a parameter that
            // the mixer does not expose.
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public class SliderEvent
        {
            List<Action<float>> listeners = new List<Action<float>>();
            public void AddListener(Action<float> call) => listeners.Add(call);
            internal void Invoke(float value) => listeners.ForEach(l => l(value));
        }

        public SliderEvent onValueChanged = new SliderEvent();
        public float maxValue = 1f;
        float current;

        // onValueChanged fires when the value changes.
        public float value
        {
            get => current;
            // The value is not clamped to maxValue here, unlike Unity's slider, which keeps it
            // within its range.
            set
            {
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
