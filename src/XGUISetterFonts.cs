/*
 * Component that drives the target container's FontSettings. OnEnable registers it as the setter
 * and turns overrides on. FontSettings.SetFontSettings calls UpdateSettings before each apply,
 * which copies this component's fields across. OnDisable turns overrides off and unregisters the
 * component. Init loads the container's current values into the fields.
 */
using UnityEngine;

[AddComponentMenu("XGUI/Setters/Font")]
public class XGUISetterFonts : XGUISetter
{
    public Font font;
    public FontStyle fontStyle;
    public TextAnchor alignment;
    public bool wordWrap = false;
    public bool richText = false;
    [Range(0, 100)]
    public int fontSizeInPercents = 0;

    public override void OnEnable()
    {

        base.OnEnable();
        if (TargetContainer)
        {
            TargetContainer.fontSettings.setter = this;
            TargetContainer.fontSettings.changeSettings = true;
        }

    }
    public override void Init()
    {
        if (TargetContainer)
        {

            // Reads through a new copy, so the container's settings are not touched. Setting
            // changeSettings on that copy has no effect on this component.
            FontSettings st = new FontSettings(TargetContainer.fontSettings);
            st.changeSettings = true;
            this.font = st.font;
            this.fontStyle = st.fontStyle;
            this.alignment = st.alignment;
            this.wordWrap = st.wordWrap;
            this.richText = st.richText;
            this.fontSizeInPercents = st.fontSizeInPercents;
        }

    }
    void OnDisable()
    {
        if (TargetContainer)
        {
            TargetContainer.fontSettings.changeSettings = false;
            TargetContainer.fontSettings.setter = null;
        }
    }
    public override void UpdateSettings()
    {

        if (!enabled) return;

        if (TargetContainer)
        {
            FontSettings st = TargetContainer.fontSettings;
            // Because of the early return, base.enabled is true at this point, so this keeps
            // overrides switched on.
            st.changeSettings = base.enabled;
            st.font = this.font;
            st.fontStyle = this.fontStyle;
            st.alignment = this.alignment;
            st.wordWrap = this.wordWrap;
            st.richText = this.richText;
            st.fontSizeInPercents = this.fontSizeInPercents;
            
        }

    }
}
