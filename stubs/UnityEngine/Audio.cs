// Stand-in for UnityEngine's AudioSource and AudioClip and UnityEngine.Audio's AudioMixer. Nothing is
// heard: a source keeps its clip, volume and play position, and a clip that does not loop stops playing
// once its length has passed (audio runs on unscaled time, as Unity's does).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>Unity's signature; the clip holds no samples, only the length they make.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0 || channels <= 0 || frequency <= 0)
                throw new ArgumentException("Length of created clip must be larger than 0");
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        static readonly List<AudioSource> sounding = new List<AudioSource>();

        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        /// <summary>Unity's inspector setting; the host sets it for music.</summary>
        public bool loop;

        bool playing;
        float startedAt;          // unscaled time at which position 0 of the clip played
        float position;           // the play position while stopped
        readonly List<float> oneShotsEndAt = new List<float>();

        static AudioSource() => PlayerLoop.Updating += StopSilenced;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }

        static float Now => Time.unscaledTime;
        bool Live => !destroyed && enabled && gameObject.activeInHierarchy;

        public bool isPlaying
        {
            get
            {
                Settle();
                return playing || oneShotsEndAt.Count > 0;
            }
        }

        /// <summary>The play position in seconds; set before Play, it is where Play starts.</summary>
        public float time
        {
            get
            {
                Settle();
                if (!playing) return position;
                float t = Now - startedAt;
                return loop && clip != null && clip.length > 0f ? t % clip.length : t;
            }
            set
            {
                position = clip == null ? 0f : Mathf.Clamp(value, 0f, clip.length);
                startedAt = Now - position;
            }
        }

        public void Play()
        {
            if (!Live)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (clip == null) return;
            if (playing) position = 0f;
            startedAt = Now - position;
            playing = true;
            Track();
        }

        public void Stop()
        {
            playing = false;
            position = 0f;
            oneShotsEndAt.Clear();
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            if (!Live)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            oneShotsEndAt.Add(Now + clip.length);
            Track();
        }

        void Track()
        {
            if (!sounding.Contains(this)) sounding.Add(this);
        }

        /// <summary>Ends what has played to its end.</summary>
        void Settle()
        {
            float now = Now;
            oneShotsEndAt.RemoveAll(end => end <= now);
            if (playing && !loop && (clip == null || now - startedAt >= clip.length)) Stop();
        }

        /// <summary>As in Unity, a source that is disabled or deactivated stops, one-shots too.</summary>
        static void StopSilenced()
        {
            foreach (var source in sounding.ToList())
            {
                if (!source.destroyed && source.gameObject != null && !source.Live) source.Stop();
                source.Settle();
                if (source.destroyed || !(source.playing || source.oneShotsEndAt.Count > 0)) sounding.Remove(source);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Unity's AudioMixer is an asset made in the editor; here the host creates it with the names of
    /// its exposed parameters, which start at 0 (dB) as a new exposed volume does.
    /// </summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed;

        public AudioMixer(params string[] exposedParameters)
        {
            exposed = exposedParameters.ToDictionary(p => p, p => 0f);
        }

        /// <summary>False, and nothing kept, for a parameter that is not exposed.</summary>
        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name)) return false;
            exposed[name] = value;
            return true;
        }

        /// <summary>Not called by the game; the host reads the settings back with it.</summary>
        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
    }
}
