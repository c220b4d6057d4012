/*
 * Lets one container override a GUIStyle's font, font style, alignment, word wrap and rich-text
 * flags, and later put them back. SetFontSettings first asks the attached setter to push its
 * values into this object. It then snapshots the style's own values the first time it sees that
 * style object, and writes the overrides when changeSettings is on. ResetFontSettings writes the
 * snapshot back. A nonzero fontSizeInPercents also sets the font size as a share of the
 * container's last calculated height.
 */
using UnityEngine;

[System.Serializable]
public class FontSettings
{
    public XGUISetter setter;
    public bool changeSettings;
    public Font font;
    public FontStyle fontStyle;
    public TextAnchor alignment = TextAnchor.UpperLeft;
    public bool wordWrap;
    public bool richText = false;
    [Range(0, 100)]
    public int fontSizeInPercents = 0;

    /// <summary>
    /// Snapshot taken by Init. ResetFontSettings restores these, so they must be captured before
    /// any override is written to the style.
    /// </summary>
    int _originalFontSize;
    Font _originalFont;
    FontStyle _originalFontStyle;
    TextAnchor _originalAlignment;
    bool _originalWordWrap;
    bool _originalRichText;
    GUIStyle _style;

    /// <summary>
    /// Copies only the public override values; setter, the snapshot and the cached style are left
    /// at their defaults.
    /// </summary>
    public FontSettings(FontSettings copyFrom)
    {
        this.changeSettings = copyFrom.changeSettings;
        this.font = copyFrom.font;
        this.fontStyle = copyFrom.fontStyle;
        this.alignment = copyFrom.alignment;
        this.wordWrap = copyFrom.wordWrap;
        this.richText = copyFrom.richText;
        this.fontSizeInPercents = copyFrom.fontSizeInPercents;
    }

    public FontSettings()
	{
	}

    FontSettings fontSettings;
   
    void Init(GUIStyle style, XGUIContainer container)
    {
        // Snapshots only when a new, non-null style arrives. Snapshotting the same style again
        // would capture the overridden values and turn the reset into a no-op.
        if (this._style != style && style != null)
        {
            this._style = style;
            this._originalFont = style.font;
            this._originalFontStyle = style.fontStyle;
            this._originalFontSize = style.fontSize;
            this._originalAlignment = style.alignment;
            this._originalWordWrap = style.wordWrap;
            this._originalRichText = style.richText;
        }
    }

    internal void ResetFontSettings(GUIStyle gUIStyle)
    {
        // With changeSettings off nothing was overridden, so nothing is restored. fontSize is
        // restored even when no percent size was applied.
        if (changeSettings)
        {
            gUIStyle.font = _originalFont;
            gUIStyle.fontStyle = _originalFontStyle;
            gUIStyle.fontSize = _originalFontSize;
            gUIStyle.alignment = _originalAlignment;
            gUIStyle.wordWrap = _originalWordWrap;
            gUIStyle.richText = _originalRichText;
        }
    }

    internal GUIStyle SetFontSettings(GUIStyle gUIStyle, XGUIContainer container)
    {
        if (setter != null) setter.UpdateSettings();

        Init(gUIStyle, container);

        if (changeSettings)
        {
            if (fontSizeInPercents != 0)
            {
                // The size is a share of the container's last calculated height, e.g. height 200
                // at 25 percent gives (int)(200 * 25 / 100f) = 50. A value of 0 leaves the style's
                // size as it is.
                CorrectFontSize(gUIStyle, container, (int)(container.containerSettings.GetLastCalculatedPosition().height * this.fontSizeInPercents / 100f));
            }

            gUIStyle.font = this.font;
            gUIStyle.fontStyle = this.fontStyle;
            gUIStyle.alignment = this.alignment;
            gUIStyle.wordWrap = this.wordWrap;
            gUIStyle.richText = this.richText;
        }

        return gUIStyle;
    }



    private void CorrectFontSize( GUIStyle style, XGUIContainer container, int fontSize)
    {


        style.fontSize = fontSize;

        if (string.IsNullOrEmpty(container.guiContent.text))
        {
           
            return;
        }
    }
}
