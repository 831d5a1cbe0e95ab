// Plain stand-in for the engine's physics: box colliders, axis-aligned, hit by rays, so that the scripts run here.
using System;

namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public BoxCollider collider;
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public static class Physics
    {
        /// <summary>
        /// The nearest box of an active GameObject on a layer in the mask that the ray enters within
        /// maxDistance; a ray starting inside a box does not hit it.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
            int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (var go in GameObject.scene)
            {
                var box = go.GetComponent<BoxCollider>();
                if (box == null || !go.activeSelf || (layerMask & (1 << go.layer)) == 0) continue;

                Vector3 half = go.transform.lossyScale / 2f;
                half.Scale(box.size);
                Vector3 centre = go.transform.position;
                float enter = float.NegativeInfinity, exit = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(origin, axis), d = Axis(direction, axis);
                    float min = Axis(centre, axis) - Math.Abs(Axis(half, axis));
                    float max = Axis(centre, axis) + Math.Abs(Axis(half, axis));
                    if (d == 0)
                    {
                        if (o < min || o > max) exit = -1;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { point = origin + direction * enter, collider = box };
                }
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }
}
