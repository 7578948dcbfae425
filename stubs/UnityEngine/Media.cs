// Stand-in for the Unity engine, not the engine: sprites and sound. Nothing is drawn or heard;
// what a renderer shows and what a source played stay readable for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
        public Color color = new Color(1, 1, 1, 1);
        public int sortingOrder;
    }

    public sealed class AudioClip : Object
    {
    }

    /// <summary>isPlaying holds from Play until Stop; oneShots lists what PlayOneShot played.</summary>
    public sealed class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            oneShots.Add(clip);
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Component
    {
        public string text = "";
    }

    public sealed class InputField : Component
    {
        public string text = "";
    }
}
