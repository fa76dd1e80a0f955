// Unity エンジンの代役: パーティクル. 何も描かず, 再生の長さだけを持つ (シーンの代役が決める).
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// Defaults to 1 second here; Unity's default duration is 5 seconds.
        /// </summary>
        internal float length = 1f;
        [Obsolete("duration property is deprecated. Use main.duration instead.")]
        public float duration { get { return length; } }
    }
}
