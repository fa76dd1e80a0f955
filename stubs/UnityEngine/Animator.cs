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
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        // パラメーター (トリガー, または true になる bool) → 状態とそのクリップのイベント
        List<State> states = new List<State>();
        [NonSerialized] string current = "Default";
        [NonSerialized] int played;

        class State { public string param, name; public AnimationEvent[] events; }

        public void AddState(string param, string name, params AnimationEvent[] events)
        {
            states.Add(new State { param = param, name = name, events = events });
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value) Enter(name);
        }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetTrigger(string name) { Enter(name); }
        public void Rebind() { current = "Default"; played++; }

        public void Play(string stateName)
        {
            var s = states.Find(x => x.name == stateName);
            current = stateName;
            int id = ++played;
            if (s == null) return;
            foreach (var e in s.events)
            {
                var ev = e;
                Player.AddTimer(ev.time, () =>
                {
                    if (destroyed || played != id || !isActiveAndEnabled) return;
                    gameObject.SendMessage(ev.functionName, ev.stringParameter ?? (object)ev.intParameter);
                });
            }
        }

        void Enter(string param)
        {
            var s = states.Find(x => x.param == param);
            if (s != null) Play(s.name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { name = current }; }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string name) { return name == this.name || name == "Base Layer." + this.name; }
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public int intParameter;
    }
}
