// Stand-in for Unity's 2D physics, boxes only: BoxCollider2D (axis-aligned), trigger contacts (sent by
// EngineRunner), linecasts and box casts against the colliders on the masked layers. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component { }

    public class Collider2D : Behaviour
    {
        internal virtual Box Box => new Box(transform.position, Vector2.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        internal override Box Box
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Box((Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y),
                    new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)));
            }
        }
    }

    /// <summary>An axis-aligned box; touching edges do not count as overlap.</summary>
    internal readonly struct Box
    {
        const float Skin = 1e-3f;
        public readonly Vector2 center, half;
        public Box(Vector2 center, Vector2 size) { this.center = center; half = size / 2; }

        public bool Overlaps(Box o) =>
            Math.Abs(center.x - o.center.x) < half.x + o.half.x - Skin && Math.Abs(center.y - o.center.y) < half.y + o.half.y - Skin;

        /// <summary>The fraction along a to b where the segment first meets the box (0 when a is inside), or null.</summary>
        public float? Segment(Vector2 a, Vector2 b, float grow = 0)
        {
            float lo = 0, hi = 1;
            for (int axis = 0; axis < 2; axis++)
            {
                float p = axis == 0 ? a.x : a.y, d = axis == 0 ? b.x - a.x : b.y - a.y;
                float min = (axis == 0 ? center.x - half.x : center.y - half.y) - grow, max = (axis == 0 ? center.x + half.x : center.y + half.y) + grow;
                if (Math.Abs(d) < 1e-7f) { if (p < min || p > max) return null; continue; }
                float t1 = (min - p) / d, t2 = (max - p) / d;
                lo = Math.Max(lo, Math.Min(t1, t2));
                hi = Math.Min(hi, Math.Max(t1, t2));
                if (lo > hi) return null;
            }
            return lo;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float fraction { get; internal set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string>();

        /// <summary>The project's layer names get user layers 8 and up, in order of first use.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return 8 + names.IndexOf(layerName);
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = ~0) =>
            LinecastAll(start, end, layerMask).FirstOrDefault();

        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = ~0) =>
            Hits(layerMask, c => c.Box.Segment(start, end));

        /// <summary>The colliders that a box of the given size meets on its way from origin along direction.</summary>
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = 0, int layerMask = ~0)
        {
            var box = new Box(origin, size);
            Vector2 end = origin + direction.normalized * distance;
            return Hits(layerMask, c => new Box(c.Box.center, (c.Box.half + box.half) * 2).Segment(origin, end, -1e-3f));
        }

        static RaycastHit2D[] Hits(int mask, Func<Collider2D, float?> test) => EngineRunner.Colliders(mask)
            .Select(c => (c, t: test(c))).Where(h => h.t.HasValue).OrderBy(h => h.t.Value)
            .Select(h => new RaycastHit2D { collider = h.c, fraction = h.t.Value }).ToArray();
    }
}
