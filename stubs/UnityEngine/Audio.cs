// Stand-in for the Unity engine: audio clips that run out, sources that print what they play, and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };

        /// <summary>A clip from a .wav file, its length from the header's byte rate.</summary>
        internal static AudioClip Load(string file)
        {
            var bytes = File.ReadAllBytes(file);
            return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = (bytes.Length - 44f) / BitConverter.ToInt32(bytes, 28) };
        }
    }

    /// <summary>A source still playing at the end of the frame in which it started prints "[sound] clip name".</summary>
    public class AudioSource : Behaviour
    {
        internal static readonly List<AudioSource> begun = new List<AudioSource>();
        public AudioClip clip;
        bool playing;
        float end;

        public bool isPlaying => playing && Time.time < end;

        public void Play()
        {
            if (clip == null)
                return;
            playing = true;
            end = Time.time + clip.length;
            begun.Add(this);
        }

        public void Stop() => playing = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var player = new GameObject("One shot audio");
            player.transform.position = position;
            var source = player.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(player, clip.length);
        }

        internal static void Report()
        {
            foreach (var source in begun.Distinct().Where(source => source.isPlaying))
                Console.WriteLine("[sound] " + source.clip.name);
            begun.Clear();
        }
    }

    public class AudioListener : Behaviour { }

    public static class Resources
    {
        /// <summary>The .wav files of Resources/path beside the program.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.wav").OrderBy(file => file) : Enumerable.Empty<string>();
            return files.Select(AudioClip.Load).OfType<T>().ToArray();
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Only here so that the namespace the scripts name exists.</summary>
    public class AudioMixer : Object { }
}
