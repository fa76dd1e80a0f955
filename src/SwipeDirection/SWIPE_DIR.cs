/*
 * Swipe directions with explicit values; DIRECT_NEUTRAL takes 5, following DIRECT_LEFT.
 */
using UnityEngine;

namespace SwipeDirection
{
    // 方向
    public enum SWIPE_DIR
    {
        DIRECT_DOWN = 2,
        DIRECT_LEFT = 4,
        DIRECT_NEUTRAL,
        DIRECT_RIGHT = 6,
        DIRECT_UP = 8,
    }
}
