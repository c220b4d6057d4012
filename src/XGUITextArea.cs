/*
 * Multi-line editable text drawn with GUI.TextArea, optionally capped at maxLenght, with callbacks
 * for focus gained or lost, Return or Enter, Tab and text change. OnXGUIBegin fires the key
 * callbacks and stores the text before drawing. OnXGUI draws the shadow and the area, then
 * GetIsFocused compares focus and text with that earlier state to fire the rest. OnXGUIBegin must
 * therefore run before OnXGUI for the same event.
 */
using System;
using UnityEngine;

[AddComponentMenu("XGUI/Text Area")]
public class XGUITextArea : XGUILabel {

    public Action onTextHasFocus;
    public Action OnTextLostFocus;
    public Action OnTextReturnKeyDown;
    public Action OnTextHasTabKeyDown;
    public Action OnTextHasChanged;
    public int maxLenght;
    private string _textBefore;
    private bool _hasFocus;
    public bool IsFocused { get { return _hasFocus; } }

    public override void OnXGUIBegin(Event current, XGUIContainer owner)
    {
        base.OnXGUIBegin(current, owner);

        guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
        if (guiEnabledInHierarchy)
        {
            // Key callbacks fire on any KeyDown while enabled, whichever control holds keyboard
            // focus.
            if (current.type == EventType.KeyDown)
            {
                if (OnTextReturnKeyDown != null)
                {
                    if (current.keyCode == KeyCode.Return || current.keyCode == KeyCode.KeypadEnter)
                    {
                        OnTextReturnKeyDown();
                    }
                }
                if (OnTextHasTabKeyDown != null)
                {
                    if (current.keyCode == KeyCode.Tab)
                    {
                        OnTextHasTabKeyDown();
                    }
                }
            }

            if (OnTextHasChanged != null)
            {
                // The text is stored only when a change listener exists, so without one
                // GetIsFocused never reports a change.
                _textBefore = Text;
            }
        }
    }

    /// <summary>
    /// On Draw GUI callback
    /// </summary>
    /// <param name="current">GUI Event</param>
    /// <param name="owner"> </param>
    public override void OnXGUI(Event current, XGUIContainer owner = null)
    {
        guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
        if (!guiEnabledInHierarchy && current.type != EventType.Repaint) return;

        var positionRect = containerSettings.CalculatePosition(owner, this, current);

        // Drawn when it is top level or lies inside its parent.
        if (owner == null || _isInsideParentContainer)
        {
            var gUIStyle = GetStyle();

            var gColor = GUI.color;

            if (shadowSettings.drawShadow && current.type == EventType.Repaint)
            {
                GUI.color = shadowSettings.GetColor(guiColor);
                Rect rect = new Rect(positionRect);
                rect.xMin += shadowSettings.shadowOffset.x;
                rect.yMin += shadowSettings.shadowOffset.y;
                GUI.Label(rect, shadowSettings.shadowGuiContent, ((gUIStyle != null) ? gUIStyle : GUIStyle.none));
                GUI.color = gColor;
            }

            SetFocusName();

            string txt;
            // A maxLenght of zero or less means no limit.
            if (maxLenght > 0)
            {
                txt = GUI.TextArea(positionRect, guiContent.text, maxLenght, ((gUIStyle != null) ? gUIStyle : GUI.skin.textArea));
                guiContent.text = txt;
                // The shadow text follows the typed text so the next shadow Repaint matches.
                shadowSettings.shadowGuiContent.text = txt;
            }
            else
            {
                txt = GUI.TextArea(positionRect, guiContent.text, ((gUIStyle != null) ? gUIStyle : GUI.skin.textArea));
                guiContent.text = txt;
                shadowSettings.shadowGuiContent.text = txt;
            }


            GetIsFocused(positionRect, current);

            IterateContainers(current, this);
        }

    }

    private void GetIsFocused(Rect position, Event current)
    {
        if (current != null)
        {
            var tempTextHasFocus = _hasFocus;
            // Focus test expects IDs handed out in sequence: if the area took ID 57, this call
            // gets 58 and the area counts as focused when keyboardControl is 57, so nothing may
            // claim an ID between the two.
            _hasFocus = (GUIUtility.keyboardControl + 1 ==
                         GUIUtility.GetControlID(FocusType.Keyboard, position));

            if (tempTextHasFocus != _hasFocus)
            {
                if (_hasFocus)
                {
                    if (onTextHasFocus != null) onTextHasFocus();
                }
                else if (OnTextLostFocus != null) OnTextLostFocus();
            }

            // A change is reported when the stored text differs from the current Text; a null
            // snapshot skips the test.
            if (OnTextHasChanged != null && _textBefore != null && !_textBefore.Equals(Text))
            {
                OnTextHasChanged();
            }
        }
    }
}
