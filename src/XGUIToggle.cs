/*
 * A toggle control that draws guiContent with GUI.Toggle, keeps the state in the public value and
 * defaults to the skin's "toggle" style.
 */
using UnityEngine;

[AddComponentMenu("XGUI/Toggle")]
public class XGUIToggle : XGUIContainer
{
    public bool value;

    /// <summary>
    /// Enabling the object, and set default style for <see cref="XGUIToggle"/>
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        // Missing settings are created with the toggle style, and an empty style name is filled
        // too, so the name is never blank after enabling.
        if (containerSettings == null)
        {
            containerSettings = new Settings
            {
                guiStyleName = "toggle"
            };
        }
        if (string.IsNullOrEmpty(containerSettings.guiStyleName))
        {
            containerSettings.guiStyleName = "toggle";
        }
    }

    /// <summary>
    /// On Draw GUI callback
    /// </summary>
    /// <param name="current">GUI Event</param>
    public override void OnXGUI(Event current, XGUIContainer owner)
    {
        guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
        if (!guiEnabledInHierarchy && current.type != EventType.Repaint) return;

        var positionRect = containerSettings.CalculatePosition(owner, this, current);
        if (owner == null || _isInsideParentContainer)
        {
            var gUIStyle = GetStyle();
            SetFocusName();
            // GUI.Toggle returns the new state on each event, so writing it back lets a click flip
            // value.
            value = GUI.Toggle(positionRect, value, guiContent, ((gUIStyle != null) ? gUIStyle : GUI.skin.toggle));

            // Children are drawn after the toggle.
            IterateContainers(current, this);
        }
    }

}
