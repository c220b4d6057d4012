/*
 * Shows a label near the mouse pointer once the GUI tooltip text has stayed unchanged for a delay.
 * Each OnXGUI call runs UpdateTooltipe. A change in GUI.tooltip, the mouse position or
 * XGUIGlobal.MouseOverXGUIContainer hides the label and stops the pending WaitForTooltipe
 * coroutine. If the new tooltip is non-empty, it restarts the coroutine and sizes and places the
 * label through CalculateTooltipeSizeAndPosition. The coroutine waits waitBeforeShow seconds and
 * then sets _showTooltipe, the flag OnXGUI checks before drawing the label, its optional shadow
 * and its children. The onTooltipeAppear and onTooltipeDisappear callbacks bracket each period in
 * which the label is visible.
 */
using System;
using System.Collections;

using UnityEngine;


//<summary>
//  Tooltipe
//  A text label which appears near mouse over ui
//</summary>
[AddComponentMenu("XGUI/Tooltipe")]
public class XGUITooltipe : XGUILabel
{
    /// <summary>
    /// Unity's string overloads start and stop the coroutine by method name, so this must equal
    /// WaitForTooltipe's name, and stopping by string reaches only coroutines started by string.
    /// </summary>
    protected const string _strWaitForTooltipe = "WaitForTooltipe";

    //  Show in editor
    public bool showInEditor = false;
    //  Wait before show
    public float waitBeforeShow = 1;
    //  Shift from mouse position
    public int shiftFromMouse = 15;
    //  Can change size current position
    public bool fixedSize = false;
    /// <summary>
    /// When true, CalculateTooltipeSizeAndPosition leaves x and y as they were set.
    /// </summary>
    public bool fixedPosition = false;

    //--------------------------
    // Internal fields
    //--------------------------
    //  Show tooltipe
    protected bool _showTooltipe = false;
    //  Store last value of tooltipe
    protected string _lastTooltipe = null;
    /// <summary>
    /// A change of the container under the mouse restarts the wait even when the tooltip text and
    /// mouse position stay the same.
    /// </summary>
    protected XGUIContainer _lastMouseOverContainer = null;
    /// <summary>
    /// Mouse position at the last reset; any movement counts as a change and restarts the wait.
    /// </summary>
    protected Vector2 _startMouseOverTooltipePosition;

    /// <summary>
    /// Invoked by WaitForTooltipe when the delay ends and the label becomes visible.
    /// </summary>
    public Action onTooltipeAppear;


    /// <summary>
    /// Invoked during a reset, but only if the label was visible at that moment.
    /// </summary>
    public Action onTooltipeDisappear;

    //--------------------------



    public override void OnXGUI(Event current, XGUIContainer owner = null)
    {
        guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
        // When the component is disabled in the hierarchy, only Repaint events get past this
        // check, so UpdateTooltipe still tracks changes once per repaint.
        if (!guiEnabledInHierarchy && current.type != EventType.Repaint)
            return;		// no drawing if enabled in hierarchy is false..
        //<--

        UpdateTooltipe(current, owner);

        // Set only by the delay coroutine and cleared on every reset, so nothing is drawn before
        // waitBeforeShow has passed unchanged.
        if (_showTooltipe == true)
        {
            Rect pos = containerSettings.CalculatePosition(owner, this, current);
            if (owner == null || _isInsideParentContainer)
            {
                if (current.type == EventType.Repaint)
                {
                    GUIStyle style = GetStyle();


                    Color col = GUI.color;
                    // The shadow is drawn before the main label, so the label ends up on top of
                    // it.
                    if (shadowSettings.drawShadow && current.type == EventType.Repaint)
                    {
                        // After this step the shadow text always equals the label text, whatever
                        // autoUpdateText holds.
                        if (shadowSettings.shadowGuiContent.text != guiContent.text || guiContent.text == String.Empty)
                            shadowSettings.shadowGuiContent.text = guiContent.text;

                        GUI.color = shadowSettings.GetColor(guiColor);

                        if (shadowSettings.autoUpdateText == true)
                            shadowSettings.shadowGuiContent.text = guiContent.text;

                        if (shadowSettings.autoUpdateImage == true)
                            shadowSettings.shadowGuiContent.image = guiContent.image;

                        // Raising xMin and yMin moves only the left and top edges, so the shadow
                        // rect shrinks rather than shifts; a rect at (10,10) sized 100x20 with
                        // offset (2,2) becomes (12,12) sized 98x18.
                        Rect r = new Rect(pos);
                        r.xMin += shadowSettings.shadowOffset.x;
                        r.yMin += shadowSettings.shadowOffset.y;
                        // Falls back to the skin's label style when GetStyle returns null.
                        GUI.Label(r, shadowSettings.shadowGuiContent, style ?? GUI.skin.label);

                        // Restores the colour so the main label and later drawing are not tinted
                        // with the shadow colour.
                        GUI.color = col;
                    }
                    GUI.Label(pos, guiContent, style ?? GUI.skin.label);
                }
                IterateContainers(current, this, true);
            }
        }
    }


    /// <summary>
    /// Starts the coroutine fo show tooltipe
    /// </summary>
    /// <param name="current">Current event from OnXGUI</param>
    /// <param name="owner">Owner XGUIContainer</param>
    public virtual void UpdateTooltipe(Event current, XGUIContainer owner)
    {
        // Any one of three changes triggers a reset: the tooltip text, the mouse position or the
        // container under the mouse.
        if (_lastTooltipe != GUI.tooltip || _startMouseOverTooltipePosition != current.mousePosition || _lastMouseOverContainer != XGUIGlobal.MouseOverXGUIContainer)
        {
            if (_showTooltipe == true && onTooltipeDisappear != null)
                onTooltipeDisappear();

            // Cancels a pending delay and hides the label, so a reset always starts the full
            // waitBeforeShow period again.
            StopCoroutine(_strWaitForTooltipe);
            guiEnabled = false;
            _showTooltipe = false;
            _startMouseOverTooltipePosition = current.mousePosition;
            // Copies the new tooltip into both the displayed content and the value compared on the
            // next call.
            _lastTooltipe = guiContent.text = GUI.tooltip;
            _lastMouseOverContainer = XGUIGlobal.MouseOverXGUIContainer;

            // An empty or null tooltip leaves the label hidden, with no coroutine running.
            if (!string.IsNullOrEmpty(GUI.tooltip))
            {
                StartCoroutine(_strWaitForTooltipe);
                // Size and position are computed once per reset, not every frame, and stay fixed
                // until the next change.
                CalculateTooltipeSizeAndPosition(current, owner);
            }
        }
    }


    protected IEnumerator WaitForTooltipe()
    {
        yield return new WaitForSeconds(waitBeforeShow);
        // Turns on both the drawing flag checked in OnXGUI and guiEnabled, which the reset had
        // turned off.
        _showTooltipe = guiEnabled = true;

        if (onTooltipeAppear != null)
            onTooltipeAppear();
    }


    //-----------------------
    // Working with position
    //-----------------------
    
    /// <summary>
    /// Calculates the tooltipe size and position and it'll applied
    /// </summary>
    /// <param name="current">Current event from OnXGUI</param>
    /// <param name="owner">Owner XGUIContainer</param>
    public virtual void CalculateTooltipeSizeAndPosition(Event current, XGUIContainer owner)
    {
        var position = containerSettings.position;
        if (!fixedSize)
        {
            // Switches width and height to absolute pixels before sizing from content.
            position.width.inPercents = position.height.inPercents = false;
            GUIStyle style = GetStyle();
            float minWidth, maxWidth;
            // The width is the content's widest unwrapped width in this style, and the height is
            // CalcHeight at that width.
            style.CalcMinMaxWidth(guiContent, out minWidth, out maxWidth);
            position.width.value = maxWidth;
            position.height.value = style.CalcHeight(guiContent, position.width.value);
        }

        if (!fixedPosition)
        {
            // Switches x and y to absolute pixels so the mouse-relative values below apply
            // directly.
            position.x.inPercents = position.y.inPercents = false;
            //  Calculate position
            position.x.value = current.mousePosition.x + shiftFromMouse;
            // Places the label shiftFromMouse to the right of and above the mouse, using the
            // previous frame's height; mouse (200,300), shift 15 and height 20 give x 215 and y
            // 265.
            position.y.value = current.mousePosition.y - containerSettings.GetLastCalculatedPosition().height - shiftFromMouse;
            // With no owner, x is kept within 0 and Screen.width minus the label width; for a
            // screen 800 wide and a label 120 wide, a mouse at x 750 gives 765, clamped to 680.
            position.x.value = Mathf.Clamp(position.x.value, 0, (owner == null ? Screen.width - position.width.value
                : owner.containerSettings.GetLastCalculatedPosition().width - position.width.value + shiftFromMouse));
            // With an owner, the vertical limit is the owner's height less the label height and
            // shiftFromMouse, while the horizontal limit above adds shiftFromMouse.
            position.y.value = Mathf.Clamp(position.y.value, 0, (owner == null ? Screen.height - position.height.value
                : owner.containerSettings.GetLastCalculatedPosition().height - position.height.value - shiftFromMouse));
        }
    }
}
