// Unity エンジンの代役: Input. タッチとキーはホスト (とテスト) が Press/Move/Release/Key で入れる.
// 指 1 本はマウスの左ボタン (KeyCode.Mouse0, "Fire1") と同じに扱う, Unity の既定どおり.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Input with three key codes and one simulated touch, driven by the host's
    /// Press, Move, Release and Key calls.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27, Mouse0 = 323 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static int changedFrame = -1;
        static Vector3 pointer;
        static Vector3 lastPointer;
        static bool touching;

        public static Vector3 mousePosition { get { return pointer; } }

        // 次のフレームで読まれる入力 (フレームの前に呼ぶ)
        static void Begin()
        {
            if (changedFrame != Time.frameCount) { down.Clear(); up.Clear(); changedFrame = Time.frameCount; }
        }
        public static void KeyPress(KeyCode key) { Begin(); held.Add(key); down.Add(key); }
        public static void KeyRelease(KeyCode key) { Begin(); if (held.Remove(key)) up.Add(key); }
        // target: 触れた EventTrigger (null なら一番手前のもの)
        public static void Press(Vector2 position, EventSystems.EventTrigger target = null) { lastPointer = pointer = position; touching = true; KeyPress(KeyCode.Mouse0); EventSystems.EventTrigger.Press(target); }
        public static void Move(Vector2 position) { Begin(); lastPointer = pointer; pointer = position; }
        public static void Release() { touching = false; KeyRelease(KeyCode.Mouse0); EventSystems.EventTrigger.Release(); }
        internal static void ResetInternal() { held.Clear(); down.Clear(); up.Clear(); touching = false; }

        // 入れたフレームの次のフレームの間だけ "押された/離された" が見える
        static bool Fresh { get { return changedFrame == Time.frameCount - 1; } }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Fresh && down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Fresh && up.Contains(key); }
        /// <summary>
        /// Any name other than "Fire1" gives false here, unlike Unity, which throws for a button
        /// not set up in the input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && GetKeyDown(KeyCode.Mouse0); }

        public static int touchCount { get { return touching || (Fresh && up.Contains(KeyCode.Mouse0)) ? 1 : 0; } }
        public static Touch GetTouch(int index)
        {
            var phase = GetKeyDown(KeyCode.Mouse0) ? TouchPhase.Began : GetKeyUp(KeyCode.Mouse0) ? TouchPhase.Ended
                : pointer != lastPointer ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { position = pointer, phase = phase };
        }
    }
}
