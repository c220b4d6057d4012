/*
 * Inspector component that mirrors its flags into the target container's copySettingsFrom record.
 * OnEnable registers it as that record's setter. Init pulls the record's current values into the
 * component, and UpdateSettings pushes the component's values back while it is enabled. OnDisable
 * clears both the source container and the setter. isActive reports true only when the base check
 * passes, a source container is set and at least one position, size or anchor flag is on.
 */
using UnityEngine;

[AddComponentMenu("XGUI/Setters/Copy Settings From")]
public class XGUISetterCopyFrom : XGUISetter
{
    public XGUIContainer copyFrom;
    public bool copyInEditorOnly = true;
    public bool CheckForMouse = false;



    public bool PositionX = true;
    public bool PositionY = true;
    public bool Width = true;
    public bool Height = true;
    public bool LayoutAnchor = true;
    public bool Skin = false;
    public bool GuiStyleName = false;
    public bool GuiContent = false;
    public bool GuiColor = true;
    



    public override bool isActive()
    {
        var active = base.isActive();
        if(active)
            active = copyFrom!=null &&(PositionX || PositionY || Width || Height || LayoutAnchor);

        return active;
    }

    /// <summary>
    /// Registers this component as the container's copy-settings setter.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        if (TargetContainer)
            TargetContainer.containerSettings.copySettingsFrom.setter = this;
    }
    /// <summary>
    /// The ContextMenu attribute lets Init be run from the component's inspector menu, loading the
    /// container's current values into this component so editing starts from them.
    /// </summary>
    [ContextMenu("Init")]
    public override void Init()
    {
        if (TargetContainer)
        {
            XGUIContainer.Settings.CopySettings s = TargetContainer.containerSettings.copySettingsFrom;

            copyFrom = s.copyFrom;
            copyInEditorOnly = s.copyInEditorOnly;
            CheckForMouse = s.CheckForMouse;
            PositionX = s.PositionX;
            PositionY = s.PositionY;
            Width = s.Width;
            Height = s.Height;
            LayoutAnchor = s.LayoutAnchor;
           
            
            Skin = s.Skin;
            GuiStyleName = s.GuiStyleName;
            GuiContent = s.GuiContent;
            GuiColor = s.GuiColor;
        }

    }

    void OnDisable()
    {
        if (TargetContainer)
        {
            XGUIContainer.Settings.CopySettings s = TargetContainer.containerSettings.copySettingsFrom;
            // Clearing copyFrom as well as the setter leaves the container with no source once
            // this component is turned off.
            s.copyFrom = null;
            s.setter = null;
        }
    }
    public override void UpdateSettings()
    {

        // A disabled component writes nothing, so the record keeps whatever was last pushed until
        // OnDisable clears it.
        if (!enabled) return;

        if (TargetContainer)
        {
            XGUIContainer.Settings.CopySettings s = TargetContainer.containerSettings.copySettingsFrom;

            s.copyFrom = copyFrom;
            s.copyInEditorOnly = copyInEditorOnly;
            s.CheckForMouse = CheckForMouse;
            
            s.PositionX = PositionX;
            s.PositionY = PositionY;
            s.Width = Width;
            s.Height = Height;
            s.LayoutAnchor = LayoutAnchor;
            
            s.Skin = Skin;
            s.GuiStyleName = GuiStyleName;
            s.GuiContent = GuiContent;
            s.GuiColor = GuiColor;
        }

    }
}
