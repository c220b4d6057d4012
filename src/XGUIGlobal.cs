/*
 * Static IMGUI helpers whose state is shared across calls and frames. Two properties record, by
 * rendered frame number, that the mouse was over GUI or over a container, and read as true or
 * non-null for a short window after the last set. ScaleSlider draws a draggable dot and returns
 * its new position. It keeps the drag start, press offset and current mouse point in static
 * fields, so all slider calls share one drag state.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// A few GUI utilities which help us to work with OnGUI
/// </summary>
public static class XGUIGlobal
{
    #region Properties

    #region Public Properties

    /// <summary>
    /// Setting true stamps the current frame, and setting false is ignored; reads stay true through
    /// the next frame, so a set on frame 100 reads true on frames 100 and 101.
    /// </summary>
    public static bool MouseOverGUI
    {
        get { return Time.renderedFrameCount <= _lastFrameOverGUI + 1; }
        set { if(value) { _lastFrameOverGUI = Time.renderedFrameCount; } }
    }

    public static XGUIContainer MouseOverXGUIContainer
    {
        get
        {
            // The container is kept for three frames after the last set: set on frame 50, it is
            // returned through frame 53 and then cleared to null.
            if(Time.renderedFrameCount <= _lastFrameOverXGUIContainer + 3)
            {  return _currentContainer;
            }
            _currentContainer = null;
            return null;
        }
        // Setting null is ignored, so it cannot clear the container early.
        set { if(value != null) { _lastFrameOverXGUIContainer = Time.renderedFrameCount; _currentContainer = value; } }
    }

    #endregion Public Properties

    #endregion Properties

    public static Vector2 ScaleSlider(Vector2 pos, bool renderHandle , Rect cursorRect, GUIStyle dragDot, GUIStyle dragDotActive)
    {
        // The hint is a fixed string hash, so each call's id depends on its order among the
        // control ids in the pass.
        var id = GUIUtility.GetControlID("Slider1D".GetHashCode(), FocusType.Keyboard);

        // Rect of the dot's fixed size, centred on pos.
        var dragDotContainer = new Rect(pos.x - dragDot.fixedWidth * 0.5f, pos.y - dragDot.fixedHeight * 0.5f, dragDot.fixedWidth, dragDot.fixedHeight);

        if(renderHandle)
        {
            // When the handle is drawn, the hit area becomes the dot itself instead of the
            // caller's rect.
            cursorRect = dragDotContainer;
        }

        Event evt = Event.current;

        switch(evt.GetTypeForControl(id))
        {
            case EventType.MouseDown:
            // The left or middle button without Alt starts a drag, and the press's offset from the
            // dot centre is kept for Escape.
            if((evt.button == 0 || evt.button == 2) && cursorRect.Contains(evt.mousePosition) && !evt.alt)
            {
                GUIUtility.keyboardControl = GUIUtility.hotControl = id;

                s_CurrentMousePosition = evt.mousePosition;
                s_DragStartScreenPosition = evt.mousePosition;
                s_DragScreenOffset = s_CurrentMousePosition - dragDotContainer.center;

                evt.Use();
            }
            return pos;

            case EventType.MouseUp:
            if((GUIUtility.hotControl == id) && (evt.button == 0 || evt.button == 2))
            {
                GUIUtility.hotControl = 0;

                evt.Use();
            }
            return pos;

            case EventType.MouseDrag:
                if(GUIUtility.hotControl == id)
                {
                    // The position follows the mouse only once it has moved more than 10 pixels on
                    // either axis from the press point.
                    if(Mathf.Abs(s_DragStartScreenPosition.x - s_CurrentMousePosition.x) > 10 ||
                        Mathf.Abs(s_DragStartScreenPosition.y - s_CurrentMousePosition.y) > 10)
                    {
                        Vector2 lastPos = pos;

                        pos = s_CurrentMousePosition;

                        Vector2 delta = (lastPos - pos);

                        if(!Mathf.Approximately((delta).magnitude, 0f))
                        {
                            GUI.changed = true;
                        }
                    }

                    s_CurrentMousePosition += evt.delta;

                    evt.Use();
                }
                return pos;

            case EventType.KeyDown:
                if(GUIUtility.hotControl == id && evt.keyCode == KeyCode.Escape)
                {
                    // Escape during a drag puts the dot back at its centre at press time: a centre
                    // of (50,50) pressed at (53,48) gives an offset of (3,-2), and (53,48) minus
                    // (3,-2) is (50,50).
                    pos = s_DragStartScreenPosition - s_DragScreenOffset;
                    GUIUtility.hotControl = 0;
                    GUI.changed = true;

                    evt.Use();
                }
                return pos;

            case EventType.Repaint:
                if(renderHandle)
                {
                    if(GUIUtility.hotControl != id)
                    {
                        // Holding Shift draws the dot without the tooltip.
                        dragDot.Draw(dragDotContainer, evt.shift ? new GUIContent() : _scaleSliderTooltipe, id);
                    }
                    else
                    {
                        dragDotActive.Draw(dragDotContainer, evt.shift ? new GUIContent() : _scaleSliderTooltipe, id);
                    }
                }
                return pos;
        }
        return pos;
    }

    #region Private Variables

    private static int _lastFrameOverGUI;
    private static int _lastFrameOverXGUIContainer;
    private static XGUIContainer _currentContainer;

    #endregion Private Variables

    #region Private Variables

    private static Vector2 s_CurrentMousePosition;
    private static Vector2 s_DragScreenOffset;
    private static Vector2 s_DragStartScreenPosition;
    private static int s_RectSelectionID;

    //Label hint name for handle.
    private static GUIContent _scaleSliderTooltipe = new GUIContent(string.Empty, "Hold Shift key or press mouse wheel to edit selected Container");

    #endregion Private Variables
}
