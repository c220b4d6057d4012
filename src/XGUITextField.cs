/*
 * Single-line editable text drawn through XGUI.TextField, with callbacks for focus gained or lost,
 * Return or Enter, Tab and text change; XGUIPasswordField builds on it. OnXGUIBegin sets the
 * enabled state, fires key callbacks and stores the text. OnXGUI then draws the shadow and the
 * field at the last calculated position and calls GetIsFocused to fire focus and change callbacks.
 * FocusOnThis raises IsFocus, which is handed to XGUI.TextField by reference on the next draw.
 */
using System;
using UnityEngine;

[AddComponentMenu("XGUI/Text Field")]
public class XGUITextField : XGUILabel
{
    public Action onTextHasFocus;
    public Action OnTextLostFocus;
    public Action OnTextReturnKeyDown;
    public Action OnTextHasTabKeyDown;
    public Action OnTextHasChanged;
    private string _textBefore;
    private bool _hasFocus;
    public bool IsFocused { get { return _hasFocus; } }
    protected bool IsFocus;

    public override void OnEnable()
    {
        base.OnEnable();
    }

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
                // The text is stored only when a change listener exists.
                _textBefore = Text;
            }
        }
    }

    /// <summary>
    /// On Draw GUI callback
    /// DRAWING
    /// </summary>
    /// <param name="current">GUI Event</param>
    /// <param name="owner"></param>
    public override void OnXGUI(Event current, XGUIContainer owner = null)
    {
        // Uses the enabled state set in OnXGUIBegin, so that method must run first for the same
        // event.
        if (!guiEnabledInHierarchy && current.type != EventType.Repaint) return;

        // Position is not recomputed here; the rect from the last CalculatePosition call is used.
        var positionRect = containerSettings.GetLastCalculatedPosition();
        if (owner == null || _isInsideParentContainer)
        {
            var gUIStyle = GetStyle();

            var gColor = GUI.color;

            if (shadowSettings.drawShadow && current.type == EventType.Repaint)
            {
                shadowSettings.shadowGuiContent.text = guiContent.text;
                GUI.color = shadowSettings.GetColor(guiColor);
                Rect rect = new Rect(positionRect);
                rect.xMin += shadowSettings.shadowOffset.x;
                rect.yMin += shadowSettings.shadowOffset.y;
                // The shadow label is drawn disabled, and GUI.enabled is then set to this field's
                // enabled state, not to its earlier value.
                GUI.enabled = false;
                GUI.Label(rect, shadowSettings.shadowGuiContent, ((gUIStyle != null) ? gUIStyle : GUI.skin.textField));
                GUI.enabled = guiEnabledInHierarchy;
                GUI.color = gColor;
            }

            SetFocusName();
            // IsFocus is passed by reference, so a FocusOnThis request reaches XGUI.TextField on
            // this draw.
            guiContent.text = XGUI.TextField(positionRect, guiContent.text, ((gUIStyle != null) ? gUIStyle : GUI.skin.textField), ref IsFocus);

            GetIsFocused(positionRect, current);

            IterateContainers(current, this);
        }
    }

    protected void GetIsFocused(Rect position, Event current)
    {
        if (current != null)
        {
            var tempTextHasFocus = _hasFocus;
            var controlID = GUIUtility.GetControlID(FocusType.Keyboard, position);
            // Focus test expects IDs handed out in sequence: the field's ID is one below the ID
            // this call gets, so nothing may claim an ID between the two.
            _hasFocus = (GUIUtility.keyboardControl + 1 ==
                                        controlID);
            if (tempTextHasFocus != _hasFocus)
            {
                if (_hasFocus)
                {
                    if (onTextHasFocus != null) onTextHasFocus();
                }
                else if (OnTextLostFocus != null) OnTextLostFocus();
            }

            // A null snapshot, left when no listener existed at OnXGUIBegin, skips the change
            // test.
            if (OnTextHasChanged != null && _textBefore != null && !_textBefore.Equals(Text))
            {
                OnTextHasChanged();
            }
        }
    }

    protected override void FocusOnThis()
    {
        // Only sets the flag; focus is applied on the next OnXGUI.
        IsFocus = true;
    }
}
