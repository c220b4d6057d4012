/*
 * Marker attributes for fields, derived from Unity's PropertyAttribute so that an inspector
 * property drawer can find them by type. Most carry no data. The rest store a color, a fixed
 * height, a field name or an icon index passed to the constructor. Each one is limited to fields,
 * may appear once per field and is not inherited.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public sealed class ShowTagsListAttribute : PropertyAttribute
{
    public ShowTagsListAttribute()
    {
    }
}

[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public sealed class ShowTagsFieldAttribute : PropertyAttribute
{
    public ShowTagsFieldAttribute()
    {
    }
}
[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public sealed class ShowExtendedGUIContentAttribute : PropertyAttribute
{
    public ShowExtendedGUIContentAttribute() : base()
    {
    }
}

[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public sealed class ShowColoredEditorGuiAttribute : PropertyAttribute
{
    /// <summary>
    /// The only constructor always replaces this white default.
    /// </summary>
    public Color backgroundColor = Color.white;
    public bool guiBackgroundColor;
    /// <summary>
    /// Arguments are Color channels in Unity's 0 to 1 range, e.g. (1, 1, 1, 1) is opaque white.
    /// </summary>
    public ShowColoredEditorGuiAttribute(float r, float g, float b, float a, bool guiBackgroundColor = false)
    {
        this.backgroundColor = new Color(r, g, b, a);
        this.guiBackgroundColor = guiBackgroundColor;
    }
}

[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public sealed class ShowExtendedGUISkinAttribute : PropertyAttribute
{
    /// <summary>
    /// Name of another field, stored as given; nothing here checks that such a field exists.
    /// </summary>
    public readonly string guiSkinFieldName;

    public ShowExtendedGUISkinAttribute(string guiSkinFieldName): base()
    {
        this.guiSkinFieldName = guiSkinFieldName;
    }
}

[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public sealed class ShowInspectorNotificationAttribute : PropertyAttribute
{
    /// <summary>
    /// Stored as given, with no range check in this class.
    /// </summary>
    public int iconIndex;
    public ShowInspectorNotificationAttribute(int iconIndex): base()
    {
        this.iconIndex = iconIndex;
    }
}

[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public sealed class ShowExtendedGUIHierarchyAttribute : PropertyAttribute
{
    public ShowExtendedGUIHierarchyAttribute() : base()
    {
    }
}


namespace XGUISolution.Helpers
{
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class ShowInBoxAttribute : PropertyAttribute
    {
        public Color backgroundColor = Color.white;
        /// <summary>
        /// Stays 0 unless the five-argument constructor is used.
        /// </summary>
        public int fixedHeight = 0;


        /// <summary>
        /// Unlike the other attributes, this one lives in the XGUISolution.Helpers namespace, so
        /// the code that uses it must import that namespace.
        /// </summary>
        public ShowInBoxAttribute(float r, float g, float b, float a)
        {
            this.backgroundColor = new Color(r, g, b, a);
        }
        public ShowInBoxAttribute(float r, float g, float b, float a, int fixedHeight)
        {
            this.backgroundColor = new Color(r, g, b, a);
            this.fixedHeight = fixedHeight;
        }
    }

}
