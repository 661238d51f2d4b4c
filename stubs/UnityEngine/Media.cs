// A plain stand-in for the Unity engine, which cannot run here: sprites, lines, animation, audio,
// particles, the UI image and scene loading, each with its own clock where Unity has one.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class LineRenderer : Component
    {
        private Vector3[] _positions = new Vector3[0];

        public int positionCount
        {
            get { return _positions.Length; }
            set { System.Array.Resize(ref _positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }

        internal override void OnCloned()
        {
            _positions = (Vector3[])_positions.Clone();
        }
    }

    public class AnimationClip : Object
    {
        public bool legacy { get; set; }
        /// <summary>
        /// This length is settable here, unlike Unity, where AnimationClip.length is read-only.
        /// </summary>
        public float length { get; set; }
    }

    /// <summary>Plays one clip at a time; its time runs only while it is enabled and its object active.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        private Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
        private string _playing;
        private float _length, _time;

        public bool isPlaying => _playing != null;

        public void AddClip(AnimationClip animationClip, string clipName)
        {
            _clips[clipName] = animationClip;
        }

        public void RemoveClip(string clipName)
        {
            _clips.Remove(clipName);
        }

        public bool Play()
        {
            return Play(clip.name, clip);
        }

        public bool Play(string clipName)
        {
            return _clips.TryGetValue(clipName, out var animationClip) && Play(clipName, animationClip);
        }

        private bool Play(string clipName, AnimationClip animationClip)
        {
            _playing = clipName;
            _length = animationClip.length;
            _time = 0f;
            return true;
        }

        public bool IsPlaying(string clipName) => _playing == clipName;

        public void Stop()
        {
            _playing = null;
        }

        public void Stop(string clipName)
        {
            if (IsPlaying(clipName))
                Stop();
        }

        private void Update()
        {
            _time += Time.deltaTime;
            if (_time >= _length)
                Stop();
        }

        internal override void OnCloned()
        {
            _clips = new Dictionary<string, AnimationClip>(_clips);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Here isPlaying stays true until Stop is called, because the clip has no length. In
            // Unity it turns false once a non-looping clip has played through.
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>Plays for its duration in seconds, then stops by itself.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 5f;
        private float _stopTime = float.NegativeInfinity;

        public bool isPlaying => Time.time < _stopTime;

        public void Play()
        {
            _stopTime = Time.time + duration;
        }

        public void Stop()
        {
            _stopTime = float.NegativeInfinity;
        }
    }

    namespace UI
    {
        public class Image : Behaviour
        {
            public Sprite sprite { get; set; }
        }
    }

    namespace SceneManagement
    {
        /// <summary>There are no scenes here: it keeps the build index last asked for.</summary>
        public static class SceneManager
        {
            public static int? LoadedScene { get; internal set; }

            public static void LoadScene(int sceneBuildIndex)
            {
                LoadedScene = sceneBuildIndex;
            }
        }
    }
}
