/*
 * A scroll view moved by dragging inside its rect, with a timed momentum slide after release.
 * OnXGUI sizes the content rect, either as percents of its own position or by auto layout, handles
 * dragging both before and inside GUI.BeginScrollView, draws children, and stores the last used
 * event delta. DragScrollView records the press through hotControl, moves scrollPosition once the
 * pointer travels past minScrollingDistance, and starts the Slide coroutine on release. Slide
 * reads the stored delta as the launch speed and keeps moving the position until a time
 * proportional to that speed runs out.
 */
using System;
using System.Collections;
using UnityEngine;
using XGUISolution.Helpers;

[AddComponentMenu("XGUI/XGUI ScrollView Mobile")]
public class XGUIScrollViewMobile : XGUIScrollView
{
    public enum SlidingMode
    {
        horizontal,
        vertical
    };

    public SlidingMode slidingMode = SlidingMode.vertical;
    public float maxPixelsPerSecond = 2000.0f;
    public int minScrollingDistance = 10;
    public AnimationCurve scrollingCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

    [ShowInBox(1f, 1f, 1f, 1f)]
    public RectLayouted viewRect;

    public Vector2 scrollPosition = Vector2.zero;

    [ShowInBox(1f, 1f, 1f, 1f)]
    public AutoLayoutSettings autoLayoutSettings;
    public bool hideScrollBars;
    public bool handleScrollWheel;
    internal Vector2 lastOffsetViewRect = Vector2.zero;

    /// <summary>
    /// Starting and stopping the coroutine by this name lets a new press stop a running Slide; the
    /// string must match the method name.
    /// </summary>
    private readonly string _str_Slide = "Slide";

    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine("Init");
    }

    private IEnumerator Init()
    {
        // Waits one frame, then releases any hot control, including the one Start claims.
        yield return null;
        GUIUtility.hotControl = 0;
    }

    public override void Start()
    {
        base.Start();
        // Claims a control ID as hot at start; Init clears it again.
        GUIUtility.hotControl = GUIUtility.GetControlID(containerId, FocusType.Passive);
    }

    /// <summary>
    /// On Draw GUI callback
    /// </summary>
    /// <param name="current">GUI Event</param>
    public override void OnXGUI(Event current, XGUIContainer owner)
    {
        guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
        // When disabled, only Repaint continues, so the view is drawn but not scrolled.
        if (!guiEnabledInHierarchy && current.type != EventType.Repaint) return;
        if (containerSettings == null) containerSettings = new Settings();

        var position = containerSettings.CalculatePosition(owner, this, current);

        // create new if it not exists
        if (viewRect == null) viewRect = new RectLayouted();

        if (containerSettings.skin != null) GUI.skin = containerSettings.skin;

        // Percent fields are relative to this container's position, not the screen; e.g. width
        // 250% on a 400-wide position gives a 1000-pixel content width.
        var viewR = viewRect.GetRect();
        // calculate in percents of the container's position
        if (viewRect.isUsePercents())
        {
            if (viewRect.x.inPercents)
            {
                viewR.x = position.width*0.01f*viewRect.x.value;
            }
            if (viewRect.y.inPercents)
            {
                viewR.y = position.height*0.01f*viewRect.y.value;
            }
            if (viewRect.width.inPercents)
            {
                viewR.width = position.width*0.01f*viewRect.width.value;
            }
            if (viewRect.height.inPercents)
            {
                viewR.height = position.height*0.01f*viewRect.height.value;
            }
        }

        // Auto layout overrides the content width and height, and the height is raised to at least
        // the visible height so vertical content is never shorter than the view.
        if (autoLayoutSettings.autoLayouting)
        {
            var resultSize = CalculateAutoLayoutSize(current, this, autoLayoutSettings);
            viewR.width = resultSize.x;
            viewR.height = resultSize.y;

            if (viewR.height < position.height)
            {
                viewR.height = position.height;
            }
        }
        lastOffsetViewRect = viewR.GetVector2();
        // Outside the scroll view the handler sees mouse coordinates unscrolled; the calls inside
        // BeginScrollView see them in content space.
        if (guiEnabledInHierarchy)
        {
            DragScrollView(current, position);
        }

        if (!hideScrollBars)
        {
            // GUI.BeginScrollView returns the position changed by the scrollbars; EndScrollView's
            // argument decides whether the wheel scrolls the view.
            scrollPosition = GUI.BeginScrollView(position, scrollPosition, viewR, GUI.skin.horizontalScrollbar, GUI.skin.verticalScrollbar);
            DragScrollView(current, position);
            IterateContainers(current, this, false);
            GUI.EndScrollView(handleScrollWheel);
        }
        else
        {
            // GUIStyle.none hides both scrollbars while the view still clips and scrolls.
            scrollPosition = GUI.BeginScrollView(position, scrollPosition, viewR, GUIStyle.none, GUIStyle.none);
            DragScrollView(current, position);
            IterateContainers(current, this, false);
            GUI.EndScrollView(handleScrollWheel);
        }

        // Setting GUI.skin to null puts Unity's default skin back; this runs only when this
        // container had set its own.
        if (containerSettings.skin != null) GUI.skin = null;

        // Only deltas from events already consumed are kept; Slide uses this value for its launch
        // speed.
        if (current.type == EventType.Used)
        {
            _currentDelta = current.delta;
        }
    }

    public override bool IsInsideParentContainer(XGUIContainer child, Event current)
    {
        // Visible window is a rect at scrollPosition with this container's size, and a child is
        // drawn when its last position overlaps it; e.g. scroll (0,300) with size 400×200 shows a
        // child at y 350 but not one at y 100 and 50 tall.
        return new Rect(scrollPosition.x, scrollPosition.y,
            containerSettings.GetLastCalculatedPosition().width,
            containerSettings.GetLastCalculatedPosition().height)
                .Overlaps(child.containerSettings.GetLastCalculatedPosition(), true);
    }

    /// <summary>
    /// True while Slide runs.
    /// </summary>
    bool OnDrag = false;

    private Vector2 _scrollPositionButtonDown = Vector2.zero;
    /// <summary>
    /// A zero value also means no press is in progress, so drags are ignored until MouseDown
    /// records a position; a press exactly at (0,0) counts as none.
    /// </summary>
    private Vector2 _mousePositionButtonDown = Vector2.zero;
    private Vector2 _currentDelta = Vector2.zero;

    private void DragScrollView(Event current, Rect positionRect)
    {
        var controlID = GUIUtility.GetControlID(containerId, FocusType.Passive);

        bool containsMouse = (positionRect.Contains(current.mousePosition));

        // A drag that leaves the rect while this control is hot starts the slide and releases the
        // hot control; both branches start the same coroutine.
        if (!containsMouse && current.type == EventType.DragExited)
        {
            if (GUIUtility.hotControl == controlID)
            {
                if(slidingMode == SlidingMode.vertical)
                    StartCoroutine(_str_Slide);
                else StartCoroutine(_str_Slide);
                GUIUtility.hotControl = 0;
            }
            return;
        }

        switch (current.GetTypeForControl(controlID))
        {
            case EventType.MouseDown:
                // Left button only; stopping Slide first lets a new press halt a running slide.
                if (containsMouse && current.button == 0)
                {
                    StopCoroutine(_str_Slide);
                    OnDrag = false;
                    _scrollPositionButtonDown = scrollPosition;
                    _mousePositionButtonDown = current.mousePosition;
                    GUIUtility.hotControl = controlID;
                }
                break;

            case EventType.MouseUp:
                if (GUIUtility.hotControl == controlID &&
                    current.button == 0)
                {
                    if (slidingMode == SlidingMode.vertical)
                    {
                        // The slide starts only if the pointer moved more than
                        // minScrollingDistance on the sliding axis; with 10, a move of 8 gives
                        // none and 15 gives a slide.
                        if (Mathf.Abs(_mousePositionButtonDown.y - current.mousePosition.y) > minScrollingDistance)
                        {
                            StartCoroutine(_str_Slide);
                        }
                    }
                    else
                    {
                        if (Mathf.Abs(_mousePositionButtonDown.x - current.mousePosition.x) > minScrollingDistance)
                        {
                            StartCoroutine(_str_Slide);
                        }
                    }
                    _scrollPositionButtonDown = Vector2.zero;
                    _mousePositionButtonDown = Vector2.zero;
                    GUIUtility.hotControl = 0;
                    // The release is consumed so children do not also act on it.
                    current.Use();
                }
                break;
            case EventType.MouseDrag:
                if (containsMouse && _mousePositionButtonDown != Vector2.zero)
                {
                    if (slidingMode == SlidingMode.vertical)
                    {
                        // Scroll follows the pointer inversely; pressed at y 500 with scroll y
                        // 100, pointer now at 420 gives delta 80 > 10, so scroll y becomes 180.
                        var deltaMouseY = _mousePositionButtonDown.y - current.mousePosition.y;
                        if (minScrollingDistance < Mathf.Abs(deltaMouseY))
                        {
                            scrollPosition = new Vector2(_scrollPositionButtonDown.x, _scrollPositionButtonDown.y + deltaMouseY);
                            GUIUtility.hotControl = controlID;
                            current.Use();
                        }
                    }
                    else
                    {
                        var deltaMouseX = _mousePositionButtonDown.x - current.mousePosition.x;
                        if (minScrollingDistance < Mathf.Abs(deltaMouseX))
                        {
                            scrollPosition = new Vector2(_scrollPositionButtonDown.x + deltaMouseX, _scrollPositionButtonDown.y);
                            GUIUtility.hotControl = controlID;
                            current.Use();
                        }
                    }
                    // The drag is consumed even below the threshold, so children never see it.
                    current.Use();
                }
                break;
        }
    }

    private IEnumerator Slide()
    {
        OnDrag = true;
        // Speed is the last frame delta divided by frame time; e.g. 20 px over 0.02 s gives 1000
        // px/s, and horizontal speed is then doubled.
        float speed = slidingMode == SlidingMode.vertical ? _currentDelta.y*1f/Time.deltaTime : (_currentDelta.x*1f/Time.deltaTime); // slide speed in pixels per second
        if (slidingMode != SlidingMode.vertical)
        {
            speed /= 0.5f;
        }
        OnDrag = true;
        // Duration is speed over maxPixelsPerSecond; 1000 px/s with 2000 gives 0.5 s.
        float time = Mathf.Abs(speed)/maxPixelsPerSecond;

        // The end is measured on the real-time clock, while each step uses Time.deltaTime.
        float endTime = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < endTime)
        {
            // The drag per frame is maxPixelsPerSecond times the curve value at
            // Time.realtimeSinceStartup − time, times the frame time.
            float resist = maxPixelsPerSecond*scrollingCurve.Evaluate(Time.realtimeSinceStartup - time)*Time.deltaTime;
            if(slidingMode == SlidingMode.vertical)
                scrollPosition = new Vector2(scrollPosition.x, scrollPosition.y - speed*Time.deltaTime);
            else
            scrollPosition = new Vector2(scrollPosition.x - speed * Time.deltaTime, scrollPosition.y);
            // Speed is pushed toward zero by resist each frame, whatever its sign.
            speed = (speed > 0) ? speed - resist : speed + resist;
            yield return null;
        }

        OnDrag = false;
    }
}
