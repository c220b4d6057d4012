/*
 * Extension methods on Rect for overlap and containment tests, the shared overlap region and
 * uniform scaling; OverlapArea relies on Intersect to decide whether any overlap exists.
 */
using UnityEngine;

namespace ACCESS
{
    public static class Extender
    {
        public static Vector3 GetCenter(this Rect rect)
        {
            // The z component is always 0, so the result is a point in the rect's plane.
            return new Vector3(rect.x + (0.5f * rect.width), rect.y + (0.5f * rect.height), 0);
        }

        public static bool Intersect(this Rect rect, Rect otherRect)
        {
            // The comparisons are strict, so edges that only touch count as intersecting; for
            // example (0,0,10,10) and (10,0,5,5) return true.
            if (rect.yMax < otherRect.yMin) return false;
            if (rect.yMin > otherRect.yMax) return false;
            if (rect.xMax < otherRect.xMin) return false;
            if (rect.xMin > otherRect.xMax) return false;
            return true;
        }

        public static bool Contains(this Rect rect, Rect otherRect)
        {
            if (rect.yMax >= otherRect.yMax &&
                rect.yMin <= otherRect.yMin &&
                rect.xMax >= otherRect.xMax &&
                rect.xMin <= otherRect.xMin)
                return true;

            return false;
        }

        public static Rect OverlapArea(this Rect rect, Rect other)
        {
            if (Intersect(rect, other))
            {
                return Rect.MinMaxRect(Mathf.Max(rect.xMin, other.xMin), Mathf.Max(rect.yMin, other.yMin), Mathf.Min(rect.xMax, other.xMax), Mathf.Min(rect.yMax, other.yMax));
            }
            else
            {
                // No overlap gives an all-zero rect at the origin; a touching-edge pair reaches
                // the branch above and gives a zero-width rect instead.
                return new Rect(0, 0, 0, 0);
            }
        }

        public static Rect Multiply(this Rect rect, float multiplicator)
        {
            return new Rect(rect.x * multiplicator, rect.y * multiplicator, rect.width * multiplicator, rect.height * multiplicator);
        }
    }
}
