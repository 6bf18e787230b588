// Stand-in for Unity (UnityEngine): built-in components (audio, animator, physics 2D, camera,
// particles), PlayerPrefs, Resources and scene management. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };

        /// <summary>Reads the length from a PCM WAV header: data bytes / bytes per second.</summary>
        internal static AudioClip FromWav(string name, string path)
        {
            byte[] b = File.ReadAllBytes(path);
            int byteRate = BitConverter.ToInt32(b, 28), pos = 12, dataSize = 0;
            while (pos + 8 <= b.Length)
            {
                int size = BitConverter.ToInt32(b, pos + 4);
                if (b[pos] == 'd' && b[pos + 1] == 'a' && b[pos + 2] == 't' && b[pos + 3] == 'a') { dataSize = size; break; }
                pos += 8 + size;
            }
            return new AudioClip { name = name, length = (float)dataSize / byteRate };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1;
        bool playing;
        double playEnd, oneShotEnd = -1;

        public bool isPlaying => (playing && (loop || Engine.Now < playEnd)) || Engine.Now < oneShotEnd;

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            playEnd = Engine.Now + clip.length;
        }

        public void Stop() { playing = false; oneShotEnd = -1; }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) oneShotEnd = Math.Max(oneShotEnd, Engine.Now + oneShot.length);
        }
    }

    public static class Resources
    {
        /// <summary>Loads Resources/PATH.wav shipped beside the program; null where there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            return File.Exists(file) ? (T)(Object)AudioClip.FromWav(Path.GetFileName(path), file) : null;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>The file: $PLAYERPREFS_PATH, or playerprefs.json in the working folder.</summary>
        public static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json";

        static Dictionary<string, JsonElement> Read() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
            : new Dictionary<string, JsonElement>();

        /// <summary>
        /// Each Set rewrites the whole file at once. Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        static void Write(string key, object value)
        {
            var all = Read();
            all[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static int GetInt(string key) => Read().TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0;
        public static string GetString(string key) => Read().TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";
        public static void SetInt(string key, int value) => Write(key, value);
        public static void SetString(string key, string value) => Write(key, value);
        public static void DeleteAll() => File.Delete(FilePath);
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize;
        public Rect rect;
    }

    public sealed class Canvas : Behaviour { }

    public sealed class Collider2D : Behaviour
    {
        public float radius;
    }

    public sealed class ParticleSystem : Component
    {
        float size = 1;
        public void Play() { }
        public MainModule main => new MainModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxCurve startSize { get => new MinMaxCurve { constant = system.size }; set => system.size = value.constant; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float f) => new MinMaxCurve { constant = f };
        }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>A clip of the scene's animator: answers the trigger of its name (or plays on entry),
    /// lasts a while, then may change its object (end) and calls its events and its state's
    /// behaviour.</summary>
    public sealed class AnimationClip
    {
        public string name;
        public float length;
        public bool onEntry;
        public Action<Transform> end;
        public string[] events = new string[0];
        public StateMachineBehaviour behaviour;
    }

    public sealed class Animator : Behaviour
    {
        List<AnimationClip> clips = new List<AnimationClip>();
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        AnimationClip current;
        double currentEnd;

        public Animator AddClip(string name, float length, params string[] events)
        {
            clips.Add(new AnimationClip { name = name, length = length, events = events });
            return this;
        }

        public AnimationClip Clip(string name) => clips.First(c => c.name == name);
        /// <summary>The clip playing now, or null.</summary>
        public string playing => current?.name;

        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
        public T GetBehaviour<T>() where T : StateMachineBehaviour => clips.Select(c => c.behaviour).OfType<T>().FirstOrDefault();

        internal void Begin()
        {
            var entry = clips.FirstOrDefault(c => c.onEntry);
            if (entry != null) Play(entry);
        }

        void Play(AnimationClip clip)
        {
            current = clip;
            currentEnd = Engine.Now + clip.length;
        }

        /// <summary>
        /// Unlike Unity's controller, with its own states and transitions, a clip here starts only
        /// when no clip is playing and a trigger or bool named as the clip is true; that parameter
        /// is then cleared. All of a clip's events are sent at its end, not at set times within it.
        /// </summary>
        internal void Tick()
        {
            if (current != null && Engine.Now + 1e-6 >= currentEnd)
            {
                var done = current;
                current = null;
                done.end?.Invoke(transform);
                foreach (var e in done.events) gameObject.SendMessage(e);
                done.behaviour?.OnStateExit(this, new AnimatorStateInfo(), 0);
            }
            if (current == null)
            {
                var next = clips.FirstOrDefault(c => GetBool(c.name));
                if (next != null) { parameters[next.name] = false; Play(next); }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
        internal static void RaiseLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        internal static void Clear() => sceneLoaded = null;
    }
}
