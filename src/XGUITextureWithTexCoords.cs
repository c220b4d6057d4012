using UnityEngine;

[AddComponentMenu("XGUI/Texture with tex. coords")]
public class XGUITextureWithTexCoords : XGUIContainer
{
    public bool useOnlyGuiRepaint = true;
    public bool alphaBland = true;
    /// <summary>
    /// Normalized UV rect; the default covers the whole image.
    /// </summary>
    public Rect texCoords = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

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
            if (useOnlyGuiRepaint && current.type != EventType.Repaint)
            {
                // Children are grouped at this rect by IterateContainers, as on Repaint, so their
                // input coordinates match the drawn layout.
                IterateContainers(current, this);
                return;
            }

            if (containerSettings == null || !guiContent.image) return;
            var color = GUI.color;
            // Half alpha when disabled, matching XGUITexture.
            GUI.color = (GUI.enabled && guiEnabledInHierarchy) ? guiColor : new Color(guiColor.r, guiColor.g, guiColor.b, (guiColor.a * 0.5f));
            GUI.DrawTextureWithTexCoords(positionRect, guiContent.image, texCoords, alphaBland);
            GUI.color = color;

            IterateContainers(current, this);
        }
    }
}
