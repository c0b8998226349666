// Stand-in for Unity's 2D physics queries: rays against the BoxCollider2D boxes of active objects
// on the mask's layers, nearest first. Only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
    }

    /// <summary>An axis-aligned box of size centred on the object's position plus offset.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public struct RaycastHit2D
    {
        /// <summary>Null when nothing is hit.</summary>
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            var hits = new List<RaycastHit2D>();
            if (length == 0) return hits.ToArray();
            float[] o = { origin.x, origin.y }, d = { direction.x / length, direction.y / length };
            foreach (var box in EngineLoop.Live<BoxCollider2D>().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                Vector2 centre = (Vector2)box.transform.position + box.offset;
                float[] c = { centre.x, centre.y }, h = { box.size.x / 2, box.size.y / 2 };
                float near = 0, far = distance;
                for (int i = 0; i < 2 && near <= far; i++)
                {
                    if (d[i] == 0)
                    {
                        if (Math.Abs(o[i] - c[i]) > h[i]) near = far + 1;
                        continue;
                    }
                    float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far) hits.Add(new RaycastHit2D { collider = box, distance = near });
            }
            return hits.OrderBy(hit => hit.distance).ToArray();
        }
    }
}
