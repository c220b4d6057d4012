/*
 * Layout value types and Rect helpers. floatLayouted is one coordinate that is either a pixel
 * amount or a percent of the owner's size. RectLayouted groups four of them, converts a pixel rect
 * into that stored form against the owner container's last calculated rect or the screen, and
 * hands the raw numbers back as a Rect. Extentions adds Rect and Transform helpers, a reflective
 * field search, an overlap test and the anchor offset that places a rect inside its owner.
 * Equality in both types compares every value and flag, and RectLayouted leaves setter out.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace XGUISolution.Helpers
{
    /// <summary>
    /// A single coordinate: a number plus a flag saying whether it is a percent of the owner's size
    /// or pixels.
    /// </summary>
    [System.Serializable]
    public class floatLayouted
    {
        public float value;
        public bool inPercents;
        
        public floatLayouted(floatLayouted copyFrom)
        {
            this.value = copyFrom.value;
            this.inPercents = copyFrom.inPercents;
        }
        public floatLayouted()
        {
        }

        protected bool Equals(floatLayouted other)
        {
            // Uses exact float comparison, so 0.1f and a value that differs in the last bit are
            // unequal.
            return value.Equals(other.value) && inPercents.Equals(other.inPercents);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the value and flag hashes, so objects that are equal under Equals hash
                // alike.
                return (value.GetHashCode()*397) ^ inPercents.GetHashCode();
            }
        }

        public void SetValue(float val)
        {
            // Percent values keep their fraction. Pixel values are truncated toward zero by the
            // cast, e.g. 7.9 becomes 7 and -3.9 becomes -3.
            if (inPercents)
                value = val;
            else
                value = (int)val;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type check, so an instance of a subclass never equals a base-class instance.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((floatLayouted) obj);
        }
    }

    [System.Serializable]
    public class RectLayouted
    {
        
        /// <summary>
        /// Default rect: origin at 1 and size 10, all in percents of the owner.
        /// </summary>
        public floatLayouted x = new floatLayouted(){value = 1,inPercents = true};
        public floatLayouted y = new floatLayouted(){value = 1, inPercents = true };
        public floatLayouted width = new floatLayouted(){value = 10, inPercents = true };
        public floatLayouted height = new floatLayouted(){value = 10, inPercents = true };
        /// <summary>
        /// The component currently driving this rect, set by the position setter's OnEnable. It is
        /// not copied, compared or hashed.
        /// </summary>
        [HideInInspector]
        public XGUISetter setter;

        /// <summary>
        /// Builds new floatLayouted objects for the four coordinates, so edits to the copy do not
        /// reach the source; setter is not copied.
        /// </summary>
        public RectLayouted(RectLayouted position)
        {
            this.x = new floatLayouted(position.x);
            this.y = new floatLayouted(position.y);
            this.width = new floatLayouted(position.width);
            this.height = new floatLayouted(position.height);
        }
        public RectLayouted()
        {
        }

        protected bool Equals(RectLayouted other)
        {
            return Equals(x, other.x) && Equals(y, other.y) && Equals(width, other.width) && Equals(height, other.height);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null coordinate contributes 0 to the hash rather than throwing.
                int hashCode = (x != null ? x.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (y != null ? y.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (width != null ? width.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (height != null ? height.GetHashCode() : 0);
                return hashCode;
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((RectLayouted) obj);
        }

        /// <summary>
        /// Returns the stored numbers as they are, with no percent-to-pixel conversion.
        /// </summary>
        public Rect GetRect()
        {
            return new Rect(x.value, y.value, width.value, height.value);
        }

        public bool isUsePercents()
        {
            return x.inPercents || y.inPercents || width.inPercents || height.inPercents;
        }

        /// <summary>
        /// Writes raw values and ignores the inPercents flags and the truncation SetValue applies.
        /// </summary>
        internal void SetRect(Rect pos)
        {
            this.x.value = pos.xMin;
            this.y.value = pos.yMin;
            this.width.value = pos.width;
            this.height.value = pos.height;
        }

        /// <summary>
        /// Converts a pixel rect into the stored form, field by field, per that field's flag. Only
        /// the owner's width and height are used. For example, an owner 800 wide and rect.xMin 200
        /// give x = 25 in percents or 200 in pixels. A zero-sized owner yields an infinite or NaN
        /// percent from float division rather than an exception.
        /// </summary>
        public void SetPositionRect(XGUIContainer owner, Rect rect)
        {
            Rect ownerRect;
            if (owner!=null)
            {
                ownerRect = owner.containerSettings.GetLastCalculatedPosition();
            }
            else
            {
                // With no owner container, the screen size at origin 0,0 is the reference.
                ownerRect = new Rect(0,0,Screen.width, Screen.height);
            }

            if(x.inPercents)
                this.x.value = (rect.xMin / ownerRect.width) * 100f;
            else
                this.x.value = rect.xMin;

            if (y.inPercents)
                this.y.value = (rect.yMin / ownerRect.height) * 100f;
            else
                this.y.value =rect.yMin;

            if (width.inPercents)
                this.width.value = (rect.width / ownerRect.width) * 100f;
            else
                this.width.value = rect.width;

            if (height.inPercents)
                this.height.value = (rect.height / ownerRect.height) * 100f;
            else
                this.height.value = rect.height;

        }
    }

    public static class Extentions
    {
        /// <summary>
        /// Returns the rect's position (x, y) and drops its size.
        /// </summary>
        public static Vector2 GetVector2 (this Rect r)
        {
            return new Vector2(r.x,r.y);
        }

        public static void SetX(this Transform transform, float x)
        {
            // Transform.position returns a struct copy, so the component is changed on a local
            // copy and then assigned back; the same holds for SetY and SetZ.
            Vector3 p = transform.position;
            p.x = x;
            transform.position = p;
        }
        public static void SetY(this Transform transform, float y)
        {
            Vector3 p = transform.position;
            p.y = y;
            transform.position = p;
        }
        public static void SetZ(this Transform transform, float z)
        {
            Vector3 p = transform.position;
            p.z = z;
            transform.position = p;
        }

        /// <summary>
        /// Depth-first search over the public fields of targetObject, recursing into class-typed
        /// fields. It returns {FieldInfo, value} for the first field matching both name and type,
        /// or null when none is found. A null field value ends its branch at the null check.
        /// </summary>
        public static object[] FindField(System.Type fieldType, string fieldName, object targetObject, List<System.Type> alreadySearched = null)
        {
            if (targetObject == null)
                return null;
            if (alreadySearched == null)
            {
                alreadySearched = new List<System.Type>();
            }

            foreach (var field in targetObject.GetType().GetFields())
            {
                if (field.Name == fieldName && field.FieldType == fieldType)
                {
                    return new object[] {field, field.GetValue(targetObject)};
                }

                object v = field.GetValue(targetObject);
                // Marking the type before recursing stops reference cycles. It also means a later
                // field of the same type, at this level or deeper, is never searched.
                if (field.FieldType.IsClass && !alreadySearched.Contains(field.FieldType))
                {
                    alreadySearched.Add(field.FieldType);
                    object[] n = FindField(fieldType, fieldName, v, alreadySearched);
                    if (n != null)
                        return n;
                }
            }
            return null;
        }

        /// <summary>
        /// Comparisons are strict, so rects that only share an edge count as intersecting, e.g.
        /// yMax 10 against yMin 10 returns true.
        /// </summary>
        public static bool Intersect(this Rect rect, Rect otherRect)
        {
            if (rect.yMax < otherRect.yMin) return false;

            if (rect.yMin > otherRect.yMax) return false;

            if (rect.xMax < otherRect.xMin) return false;

            if (rect.xMin > otherRect.xMax) return false;

            return true;
        }

        /// <summary>
        /// Treats pos.x and pos.y as offsets from the anchor point inside the owner, using only the
        /// owner's size. Example: owner width 800, pos width 200, x 10 at UpperCenter gives 400 -
        /// 100 + 10 = 310. none, UpperLeft and any value not listed return pos unchanged. Rect is a
        /// struct, so the caller's value is not modified.
        /// </summary>
        public static Rect CalculateXGUILayouts(this Rect pos, XGUIContainerEnums.LayoutAnchor layoutAnchor, Rect ownerRect)
        {
            switch (layoutAnchor)
            {
                case XGUIContainerEnums.LayoutAnchor.none:
                    break;
                case XGUIContainerEnums.LayoutAnchor.UpperLeft:
                    break;
                case XGUIContainerEnums.LayoutAnchor.UpperCenter:
                    pos.x = ownerRect.width * 0.5f - pos.width * 0.5f + pos.x;
                    break;
                case XGUIContainerEnums.LayoutAnchor.UpperRight:
                    pos.x = ownerRect.width - pos.width + pos.x;
                    break;
                case XGUIContainerEnums.LayoutAnchor.MiddleLeft:
                    pos.y = ownerRect.height * 0.5f - pos.height * 0.5f + pos.y;
                    break;
                case XGUIContainerEnums.LayoutAnchor.MiddleCenter:
                    pos.x = ownerRect.width * 0.5f - pos.width * 0.5f + pos.x;
                    pos.y = ownerRect.height * 0.5f - pos.height * 0.5f + pos.y;
                    break;
                case XGUIContainerEnums.LayoutAnchor.MiddleRight:
                    pos.x = ownerRect.width - pos.width + pos.x;
                    pos.y = ownerRect.height * 0.5f - pos.height * 0.5f + pos.y;
                    break;
                case XGUIContainerEnums.LayoutAnchor.LowerLeft:
                    pos.y = ownerRect.height - pos.height + pos.y;
                    break;
                case XGUIContainerEnums.LayoutAnchor.LowerCenter:
                    pos.x = ownerRect.width * 0.5f - pos.width * 0.5f + pos.x;
                    pos.y = ownerRect.height - pos.height + pos.y;
                    break;
                case XGUIContainerEnums.LayoutAnchor.LowerRight:
                    pos.y = ownerRect.height - pos.height + pos.y;
                    pos.x = ownerRect.width - pos.width + pos.x;
                    break;
            }

            return pos;
        }
    }
}
