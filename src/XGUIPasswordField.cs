/*
 * A text field that draws its content masked with the first character of passwordMask and keeps at
 * most maxPasswordLenght characters. It draws an optional masked shadow, then the field through
 * XGUI.PasswordField with the inherited focus flag, copies the result to the shadow text, fires
 * the inherited focus and change callbacks, and draws its children.
 */
using System;
using UnityEngine;

[AddComponentMenu("XGUI/Password Field")]
public class XGUIPasswordField : XGUITextField
{
    public string passwordMask = "*";
    private char _mask = Convert.ToChar("*");
    private bool _isFocused;
    public int maxPasswordLenght = 8;

    public override void Start()
    {
        base.Start();

        // An empty or null mask keeps the '*' default.
        if (!string.IsNullOrEmpty(passwordMask))
        {
            _mask = passwordMask[0];
        }
    }

    public override void OnXGUI(Event current, XGUIContainer owner = null)
    {
        guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
        var positionRect = containerSettings.CalculatePosition(owner, this, current);

        // When disabled, only Repaint continues, so the field is drawn but gets no input.
        if (!guiEnabledInHierarchy && current.type != EventType.repaint) return;

        var gUIStyle = GetStyle();
        var gColor = GUI.color;

        if (shadowSettings.drawShadow && current.type == EventType.repaint)
        {
            GUI.color = shadowSettings.GetColor(guiColor);
            Rect rect = new Rect(positionRect);
            // Raising xMin and yMin moves only the top-left edges; e.g. offset (2,2) on
            // (10,10,100,20) gives (12,12,98,18).
            rect.xMin += shadowSettings.shadowOffset.x;
            rect.yMin += shadowSettings.shadowOffset.y;
            GUI.PasswordField(rect, shadowSettings.shadowGuiContent.text, _mask ,maxPasswordLenght, ((gUIStyle != null) ? gUIStyle : GUI.skin.textField));
            GUI.color = gColor;
        }

        SetFocusName();

        var txt = XGUI.PasswordField(positionRect, guiContent.text, _mask, maxPasswordLenght, ((gUIStyle != null) ? gUIStyle : GUI.skin.textField), ref IsFocus);
        guiContent.text = txt;
        // The shadow text follows the typed text so the next Repaint shadow matches.
        shadowSettings.shadowGuiContent.text = txt;
        GetIsFocused(positionRect, current);

        IterateContainers(current, this);
    }
}
