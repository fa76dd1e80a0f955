// Unity エンジンの代役: Animator. コントローラー, パラメーター, 今の状態を持つ. 絵は動かさない.
// クリップのイベント (スクリプトのアニメーションイベントのメソッド) はシーンの代役が AddState で登録し,
// その状態に入ってから時間が来ると, クリップと同じように同じオブジェクトへ SendMessage される.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        // パラメーター (トリガー, または true になる bool) → 状態とそのクリップのイベント
        List<State> states = new List<State>();
        [NonSerialized] string current = "Default";
        [NonSerialized] int played;
        [NonSerialized] internal bool active;

        [NonSerialized] float entered;

        class State { public string param, name; public float length; public bool hides; public AnimationEvent[] events; }

        public void AddState(string param, string name, params AnimationEvent[] events) { AddState(param, name, 0f, events); }
        // length: クリップの長さ (最後のイベントまでは続く). param が null の状態は既定の状態で, オブジェクトが有効になると頭から再生する
        public void AddState(string param, string name, float length, params AnimationEvent[] events)
        {
            foreach (var e in events) length = Math.Max(length, e.time);
            states.Add(new State { param = param, name = name, length = length, events = events });
        }
        // 終わりでオブジェクトを隠すクリップ (IsActive のカーブ) の状態
        public void AddHidingState(string param, string name, float length)
        {
            states.Add(new State { param = param, name = name, length = length, hides = true, events = new AnimationEvent[0] });
        }

        internal void Activated()
        {
            if (active) return;
            active = true;
            var s = states.Find(x => x.param == null);
            if (s != null) Play(s.name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            // false になったときの遷移は "!" + 名前 の状態
            Enter(value ? name : "!" + name);
        }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        /// <summary>
        /// The trigger is not stored: it switches at once to the state registered for it, or does
        /// nothing, while Unity keeps a trigger set until a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { Enter(name); }
        public void Rebind() { current = "Default"; played++; entered = Time.time; }

        public void Play(string stateName)
        {
            var s = states.Find(x => x.name == stateName);
            current = stateName;
            entered = Time.time;
            int id = ++played;
            if (s == null) return;
            if (s.hides) Player.AddTimer(s.length / speed, () => { if (!destroyed && played == id) gameObject.SetActive(false); });
            foreach (var ev in s.events)
            {
                Player.AddTimer(ev.time / speed, () =>
                {
                    if (destroyed || played != id || !isActiveAndEnabled) return;
                    gameObject.SendMessage(ev.functionName, ev.intParameter);
                });
            }
        }

        void Enter(string param)
        {
            var s = states.Find(x => x.param == param);
            if (s != null) Play(s.name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var s = states.Find(x => x.name == current);
            // Normalized time here is elapsed time over clip length and ignores speed, while in
            // Unity speed scales how fast it advances.
            return new AnimatorStateInfo { name = current, normalizedTime = (Time.time - entered) / (s != null && s.length > 0f ? s.length : 1f) };
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime;
        public bool IsName(string name) { return name == this.name || name == "Base Layer." + this.name; }
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
    }
}
