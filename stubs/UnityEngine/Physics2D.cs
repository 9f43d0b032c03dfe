// Stand-in for the Unity engine (not to be had here): 2D colliders, overlaps and trigger contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        public static readonly string[] names = new string[32];
        public int value;

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal bool Live
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }

        // The world shape: a circle (radius r) or a turned box (axes ax, ay, half sizes hx, hy).
        internal struct Shape
        {
            public Vector2 c;
            public Vector2 ax;
            public Vector2 ay;
            public float hx;
            public float hy;
            public float r;
            public bool box;

            public float Reach
            {
                get { return box ? (float)Math.Sqrt(hx * hx + hy * hy) : r; }
            }
        }

        internal virtual Shape World()
        {
            return new Shape { c = transform.TransformPoint(offset) };
        }

        internal static bool Overlap(Shape a, Shape b)
        {
            if (Vector2.Distance(a.c, b.c) > a.Reach + b.Reach)
            {
                return false;
            }
            if (!a.box && !b.box)
            {
                return true;
            }
            if (!a.box || !b.box)
            {
                Shape box = a.box ? a : b, circle = a.box ? b : a;
                Vector2 d = circle.c - box.c;
                float px = Mathf.Clamp(Dot(d, box.ax), -box.hx, box.hx);
                float py = Mathf.Clamp(Dot(d, box.ay), -box.hy, box.hy);
                return Vector2.Distance(d, box.ax * px + box.ay * py) <= circle.r;
            }
            foreach (Vector2 axis in new[] { a.ax, a.ay, b.ax, b.ay })
            {
                float ra = a.hx * Math.Abs(Dot(a.ax, axis)) + a.hy * Math.Abs(Dot(a.ay, axis));
                float rb = b.hx * Math.Abs(Dot(b.ax, axis)) + b.hy * Math.Abs(Dot(b.ay, axis));
                if (Math.Abs(Dot(b.c - a.c, axis)) > ra + rb)
                {
                    return false;
                }
            }
            return true;
        }

        static float Dot(Vector2 a, Vector2 b)
        {
            return a.x * b.x + a.y * b.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape World()
        {
            Vector3 s = transform.lossyScale;
            Shape shape = base.World();
            shape.r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return shape;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Shape World()
        {
            Vector3 s = transform.lossyScale;
            Quaternion q = transform.rotation;
            Shape shape = base.World();
            shape.box = true;
            shape.ax = ((Vector2)(q * Vector3.right)).normalized;
            shape.ay = ((Vector2)(q * Vector3.up)).normalized;
            shape.hx = Math.Abs(size.x * s.x) / 2;
            shape.hy = Math.Abs(size.y * s.y) / 2;
            return shape;
        }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(int, int)> contacts = new HashSet<(int, int)>();

        static List<Collider2D> Colliders(int layerMask, float minDepth, float maxDepth)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Engine.objects)
            {
                float z = go.transform.position.z;
                if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0 && z >= minDepth && z <= maxDepth)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is Collider2D col && col.enabled)
                        {
                            list.Add(col);
                        }
                    }
                }
            }
            return list;
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1)
        {
            Collider2D[] hits = OverlapCircleAll(point, 0, layerMask);
            return hits.Length > 0 ? hits[0] : null;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            Collider2D.Shape circle = new Collider2D.Shape { c = point, r = radius };
            return Colliders(layerMask, minDepth, maxDepth).FindAll(c => Collider2D.Overlap(circle, c.World())).ToArray();
        }

        // Every pair of live colliders that has begun to overlap this frame gets OnTriggerEnter2D on both objects.
        internal static void Contacts()
        {
            // Unity sends trigger messages only when one of the colliders is a trigger and a
            // Rigidbody2D is involved, and it also sends OnTriggerStay2D and OnTriggerExit2D; here
            // any pair of enabled colliders on active objects qualifies, and nothing is sent while
            // they stay together or when they part.
            List<Collider2D> all = Colliders(-1, float.NegativeInfinity, float.PositiveInfinity);
            Collider2D.Shape[] shapes = all.ConvertAll(c => c.World()).ToArray();
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider2D, Collider2D)> begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    if (Collider2D.Overlap(shapes[i], shapes[j]))
                    {
                        (int, int) key = (all[i].id, all[j].id);
                        now.Add(key);
                        if (!contacts.Contains(key))
                        {
                            begun.Add((all[i], all[j]));
                        }
                    }
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
            foreach ((Collider2D a, Collider2D b) in begun)
            {
                if (a.Live && b.Live)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
        }
    }
}
