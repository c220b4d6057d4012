/*
 * Draws a vertical slider through GUI.VerticalSlider inside the rect that containerSettings
 * computes. The result is written back into sliderValue on each event and optionally rounded
 * before child containers are drawn. OnEnable supplies a default style name, and thumbStyle names
 * the style for the thumb.
 */
using UnityEngine;



[AddComponentMenu("XGUI/Slider Vertical")]
public class XGUIVerticalSlider : XGUIContainer
{
    [ShowExtendedGUISkinAttribute("skin")] public string thumbStyle = "verticalsliderthumb";

    public float sliderValue = 0;
    public float minValue = 0;
    public float maxValue = 10;
    public bool drawAsIntSlider = false;

    public override void OnEnable()
    {
        base.OnEnable();
        // Fills in the style name only when it is empty, so an existing name is kept.
        if (containerSettings != null && string.IsNullOrEmpty(containerSettings.guiStyleName))
            containerSettings.guiStyleName = "verticalslider";
    }

    public override void OnXGUI(Event current, XGUIContainer owner)
    {
        guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
        if (!guiEnabledInHierarchy && current.type != EventType.Repaint)
            return; // no drawing if enabled in hierarchy is false..
        //<--



        if (containerSettings == null)
            return;

        Rect position = containerSettings.CalculatePosition(owner, this, current);
        // The control is moved 5 down and shortened by 15, and x shifts by half the width less 6
        // before the width is halved; a width of 40 gives x plus 14 and width 20.
        position.y += 5;
        position.x += position.width / 2 - 6;
        position.height -= 15;

        position.width /= 2;
        Rect pos2 = position;
        pos2.y += (sliderValue * (position.height / maxValue)) - 7;


        GUIStyle styleSlider = GetStyle();
        GUIStyle styleThumb = GetStyle(thumbStyle);


        SetFocusName();
        sliderValue = GUI.VerticalSlider(position, sliderValue, minValue, maxValue,
            styleSlider,
            styleThumb);

        // Rounding after the GUI call snaps the stored value on each event, so 3.6 becomes 4.
        if (drawAsIntSlider)
            sliderValue = Mathf.RoundToInt(sliderValue);



        IterateContainers(current, this, true);
    }

    
}
