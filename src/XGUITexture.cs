/*
 * Draws guiContent.image scaled into its computed rect, tinted by guiColor with half alpha when
 * disabled, then draws child containers. With useOnlyGuiRepaint, non-Repaint events skip the image
 * and go straight to the children.
 */
using UnityEngine;

[AddComponentMenu("XGUI/Texture")]
public class XGUITexture : XGUIContainer
{
    /// <summary>
    /// Passed to GUI.DrawTexture, where 0 means the image's own aspect ratio.
    /// </summary>
    [Range(0.0f, 3f)]
    public float imageAspect;

    public bool useOnlyGuiRepaint = true;
    public ScaleMode scaleMode = ScaleMode.ScaleAndCrop;
    public bool alphaBland = true;

    /// <summary>
    /// On Draw GUI callback
    /// </summary>
    /// <param name="current">GUI Event</param>
    public override void OnXGUI(Event current, XGUIContainer owner)
    {
        guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
        if (!guiEnabledInHierarchy && current.type != EventType.Repaint) return;

        var positionRect = containerSettings.CalculatePosition(owner, this, current);
        // Unlike its sibling controls, this draws only when inside its parent, even with no owner.
        if (_isInsideParentContainer)
        {
            if (useOnlyGuiRepaint && current.type != EventType.Repaint)
            {
                IterateContainers(current, this);
                return;
            }

            // Without an image it returns before IterateContainers, so its children are not drawn
            // either.
            if (containerSettings == null || !guiContent.image) return;
            SetFocusName();
            var color = GUI.color;
            // Disabled tint halves alpha, e.g. guiColor alpha 1 becomes 0.5.
            GUI.color = (GUI.enabled && guiEnabledInHierarchy) ? guiColor : new Color(guiColor.r, guiColor.g, guiColor.b, (guiColor.a * 0.5f));
            GUI.DrawTexture(positionRect, guiContent.image, scaleMode, alphaBland, imageAspect);
            GUI.color = color;

            IterateContainers(current, this);
        }
    }
}
