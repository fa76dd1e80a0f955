// Unity エンジンの代役: 音. 何も鳴らさず, 鳴らした音 (クリップの名前) を知らせる. ホストが表示する.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // シーンの代役が使う空のクリップ
        public static AudioClip Placeholder(string name) { return new AudioClip { name = name }; }
    }

    public sealed class AudioSource : Behaviour
    {
        public static event Action<string> played;

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        [NonSerialized] bool playing;

        /// <summary>
        /// Stays true until Stop, even without loop, unlike Unity.
        /// </summary>
        public bool isPlaying { get { return playing; } }

        static void Notify(AudioClip c) { if (played != null && c != null) played(c.name); }

        public void Play() { playing = true; Notify(clip); }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip c, float volumeScale) { Notify(c); }
    }
}
