// Unity エンジンの代役: 2D 物理. 毎フレーム FixedUpdate の後に 1 ステップ進める.
// 剛体は重力と速度で動き, 箱の当たり判定 (回転なし) が体を止める. 止めるのは静止した当たり判定と
// キネマティックな体のものだけ (動く体どうしはぶつけない). トリガーの重なりの出入りは
// OnTriggerEnter2D/Stay2D/Exit2D として両方の GameObject (と剛体の GameObject) に送る.
// 重なりを調べるのは少なくとも一方に剛体がある組だけ (Unity と同じ). Linecast はトリガーにも当たる.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;

        // Unity の既定 (ForceMode2D.Force): 質量 1 で 1 固定ステップ分の力
        public void AddForce(Vector2 force) { velocity = velocity + force * Time.frameStep; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size { get { return Vector2.zero; } }

        // 世界での矩形 (中心と半分の大きさ)
        internal void Bounds(out Vector2 center, out Vector2 half)
        {
            var s = transform.lossyScale;
            var p = transform.position;
            center = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            half = new Vector2(Math.Abs(Size.x * s.x) / 2f, Math.Abs(Size.y * s.y) / 2f);
        }

        internal Rigidbody2D Body { get { return gameObject.GetComponentInParent<Rigidbody2D>(); } }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 Size { get { return size; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity is fixed here, while in Unity Physics2D.gravity is a settable vector.
        /// </summary>
        const float gravity = -9.81f;
        static Dictionary<long, KeyValuePair<Collider2D, Collider2D>> touching = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (var go in GameObject.live)
                if (!go.destroyed && go.scene.handle > 0 && go.activeInHierarchy)
                    foreach (var c in go.components)
                    {
                        var col = c as Collider2D;
                        if (col != null && !col.destroyed && col.enabled) list.Add(col);
                    }
            return list;
        }

        static bool Overlap(Collider2D a, Collider2D b, out Vector2 push)
        {
            Vector2 ca, ha, cb, hb;
            a.Bounds(out ca, out ha);
            b.Bounds(out cb, out hb);
            float dx = ca.x - cb.x, dy = ca.y - cb.y;
            float px = ha.x + hb.x - Math.Abs(dx), py = ha.y + hb.y - Math.Abs(dy);
            push = px < py ? new Vector2(dx < 0 ? -px : px, 0f) : new Vector2(0f, dy < 0 ? -py : py);
            return px > 0f && py > 0f;
        }

        // 1 ステップ: 体を動かして押し戻し, トリガーの出入りを知らせる
        internal static void Simulate(float dt)
        {
            var colliders = Colliders();
            var bodies = colliders.ToDictionary(c => c, c => c.Body);
            foreach (var rb in colliders.Select(c => bodies[c]).Where(b => b != null && !b.isKinematic).Distinct().ToArray())
            {
                rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y + gravity * rb.gravityScale * dt);
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
                foreach (var own in colliders.Where(c => bodies[c] == rb && !c.isTrigger))
                    foreach (var other in colliders)
                    {
                        var ob = bodies[other];
                        Vector2 push;
                        // Two dynamic bodies are never pushed apart and no collision messages are
                        // sent here, while Unity collides dynamic bodies with each other and sends
                        // OnCollisionEnter2D and related messages.
                        if (other.isTrigger || ob == rb || ob != null && !ob.isKinematic || !Overlap(own, other, out push)) continue;
                        rb.transform.position = rb.transform.position + (Vector3)push;
                        if (push.y != 0f && push.y * rb.velocity.y < 0f) rb.velocity = new Vector2(rb.velocity.x, 0f);
                        if (push.x != 0f && push.x * rb.velocity.x < 0f) rb.velocity = new Vector2(0f, rb.velocity.y);
                    }
            }

            var now = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector2 push;
                    if (!a.isTrigger && !b.isTrigger || bodies[a] == bodies[b] || !Overlap(a, b, out push)) continue;
                    long key = Math.Min(a.GetInstanceID(), b.GetInstanceID()) * (long)int.MaxValue + Math.Max(a.GetInstanceID(), b.GetInstanceID());
                    now[key] = new KeyValuePair<Collider2D, Collider2D>(a, b);
                }
            var before = touching;
            touching = now;
            foreach (var p in now)
                Send(p.Value.Key, p.Value.Value, before.ContainsKey(p.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var p in before)
                if (!now.ContainsKey(p.Key)) Send(p.Value.Key, p.Value.Value, "OnTriggerExit2D");
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            if (a.destroyed || b.destroyed) return;
            Deliver(a, b, message);
            Deliver(b, a, message);
        }

        static void Deliver(Collider2D to, Collider2D other, string message)
        {
            to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            var rb = to.Body;
            if (rb != null && rb.gameObject != to.gameObject) rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }

        // 線分に最初に当たる当たり判定 (レイヤーマスクのレイヤーのもの)
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            Collider2D best = null;
            float bestT = float.MaxValue;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2 center, half;
                c.Bounds(out center, out half);
                float t0 = 0f, t1 = 1f;
                if (Clip(start.x, end.x - start.x, center.x - half.x, center.x + half.x, ref t0, ref t1)
                    && Clip(start.y, end.y - start.y, center.y - half.y, center.y + half.y, ref t0, ref t1) && t0 < bestT)
                {
                    bestT = t0;
                    best = c;
                }
            }
            return new RaycastHit2D { collider = best };
        }

        static bool Clip(float p, float d, float min, float max, ref float t0, ref float t1)
        {
            // 辺に沿うだけの線は当たらない (押し戻された体が隣の壁をかすめる)
            if (d == 0f) return p > min && p < max;
            float a = (min - p) / d, b = (max - p) / d;
            if (a > b) { var t = a; a = b; b = t; }
            t0 = Math.Max(t0, a);
            t1 = Math.Min(t1, b);
            return t0 <= t1;
        }
    }
}
