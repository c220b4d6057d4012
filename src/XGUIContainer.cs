/*
 * Implements an immediate-mode GUI container component that attaches itself either to a container
 * on its parent transform or to the global XGUIOnGUI instance, then draws itself and its children
 * through Unity's GUI calls. An owner's IterateContainers handles each enabled child in a fixed
 * order: Settings.CalculatePosition resolves the child's rect, RotationSettings pushes a rotation
 * onto GUI.matrix, OnXGUIBegin handles mouse callbacks and GUI.enabled, then the child draws
 * either a cached texture or its live OnXGUI, and OnXGUIEnd applies pending focus. Settings stores
 * the rect in pixels or in percents of the owner and caches the computed rect once per rendered
 * frame. It also converts positions between anchors and units. Update keeps the owner
 * registration, position and drawing order in step with changes to the transform hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using XGUISolution.Helpers;

/// <summary>
/// ExecuteInEditMode makes Start, Update and OnDestroy run in the editor too, so owner registration
/// and drawing order stay in step while a scene is being edited.
/// </summary>
[AddComponentMenu("XGUI/Container")]
[ExecuteInEditMode()]
public class XGUIContainer : XGUIObject
{
    public class DebugEditorOnly
    {
        /// <summary>
        /// Gameobjects for manually selecting in editor
        /// </summary>
        public static readonly List<GameObject> EditorSelectionGameObjects;

        public static int EditorSelectionGameObjectsLastFrame = 0;
        public DebugEditorOnly() { }
        private static Material DebugEditorMaterial;

        private static void CreateDebugLineMaterial()
        {
        }

        private static void DrawDebugRect(Rect rect, int pixelBorder, Color color)
        {
            rect.xMin -= 2;
            rect.xMax += 2;
            rect.yMin -= 2;
            rect.yMax += 2;
        }

        private static void DrawDebugCircle(Vector2 pos, float radius, int segmentsCount, Color color)
        {
            DrawDebugCircle(pos.x, pos.y, radius, segmentsCount, color);
        }

        private static void DrawDebugCircle(float cx, float cy, float radius, int segmentsCount, Color color)
        {
            
        }

        internal static void HilightAsMouseOver(XGUIContainer container, Event current)
        {
            
        }

        internal void CheckMouseEvents(XGUIContainer container, Event current)
        {
            
        }

        internal void CheckForSelection(XGUIContainer container, Event current)
        {
            
        }

        internal static void DrawSelection()
        {
            
        }
    }

    /// <summary>
    /// Assigned in the constructor, so a freshly constructed container never holds null here.
    /// </summary>
    protected DebugEditorOnly debugEditorOnly;

    /// <summary>
    /// This callback is calling every frame if mouse over this container
    /// </summary>
    public Action OnMouseOver;

    /// <summary>
    /// Calls when mouse button is pressed over this container
    /// </summary>
    public Action OnMouseDown;

    /// <summary>
    /// Calls when mouse button is released over this container
    /// </summary>
    public Action OnMouseUp;

    public Action OnMousePressed;

    /// <summary>
    /// Calls right mouse down
    /// </summary>
    public Action OnMouseContextClick;

    /// <summary>
    /// Calls when mouse enter in container rect
    /// </summary>
    public Action OnMouseEnter;

    /// <summary>
    /// Calls when mouse exit from container rect
    /// </summary>
    public Action OnMouseExit;

    public Action OnMouseDrag;

    public Action OnMouseDragOutExited;

    public Action OnMouseDragEnd;

    /// <summary>
    /// Simply scroll wheel input callback
    /// </summary>
    public Action OnMouseScrollWheel;

    /// <summary>
    /// Holds the hover result from the previous ProcessGUIEvents call, so OnMouseEnter and
    /// OnMouseExit fire only when the state flips.
    /// </summary>
    protected bool mouseOverLastState;
    /// <summary>
    /// Recomputed on every ProcessGUIEvents call; DrawOptimizationTexture reads it to decide
    /// between the cached texture and live drawing.
    /// </summary>
    public bool mouseOver { get; protected set; }
    /// <summary>
    /// Runs once for each GUI event the owner iterates, through OnXGUIBegin, so OnMouseOver fires
    /// once per processed event while hovered, not strictly once per frame. Hover is tested first,
    /// then enter and exit edges, then the per-event callbacks.
    /// </summary>
    void ProcessGUIEvents(Event current, XGUIContainer container)
    {
        // The control ID is derived from containerId, so it stays stable for this container; the
        // event type is later read relative to this ID instead of from current.type.
        var hotControlID = GUIUtility.GetControlID(containerId, FocusType.Passive);
        // Hover is always false when checkForMouseOver is off. Both the rect and the mouse
        // position are in the enclosing group's coordinates, because the owner's IterateContainers
        // opens its GUI group before it calls its children.
        mouseOver = containerSettings.checkForMouseOver && containerSettings.GetLastCalculatedPosition().Contains(current.mousePosition);
        // Example: hover goes from false to true, so OnMouseEnter fires once; while it stays true,
        // only OnMouseOver fires on later calls.
        if (mouseOver != mouseOverLastState)
        {
            if (mouseOver)
            {
                if (OnMouseEnter != null) OnMouseEnter.Invoke();
            }
            else
            {
                if (OnMouseExit != null) OnMouseExit.Invoke();
            }
        }
        mouseOverLastState = mouseOver;

        if (mouseOver)
        {
            if (OnMouseOver != null)
            {
                OnMouseOver();
            }
        }
        // Only MouseUp, MouseDown, ScrollWheel and ContextClick invoke callbacks, and each does so
        // only while the pointer is over the container; every other event type does nothing here.
        var type = current.GetTypeForControl(hotControlID);
        switch (type)
        {
            case EventType.MouseUp:
                if (mouseOver)
                {
                    if (OnMouseUp != null)
                        OnMouseUp();
                }
                break;
            case EventType.MouseDown:
                if (mouseOver)
                {
                    if (OnMouseDown != null)
                        OnMouseDown();
                }
                break;
            case EventType.MouseDrag:
                break;
            case EventType.MouseMove:
                break;
            case EventType.KeyDown:
                break;
            case EventType.KeyUp:
                break;
            case EventType.ScrollWheel:
                if (mouseOver && OnMouseScrollWheel != null) OnMouseScrollWheel();
                break;
            case EventType.Repaint:
                break;
            case EventType.Layout:
                break;
            case EventType.DragExited:
                break;
            case EventType.DragPerform:
                break;
            case EventType.DragUpdated:
                break;
            case EventType.ValidateCommand:
                break;
            case EventType.ContextClick:
                if (mouseOver && OnMouseContextClick != null) OnMouseContextClick();
                break;
            case EventType.ExecuteCommand:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Combined with the owner chain in GetOnGuiEnabledInHierarchy. Clearing it disables input for
    /// this container and everything below it.
    /// </summary>
    public bool guiEnabled;

    public XGUIContainer.Settings containerSettings;

    [ShowExtendedGUIContentAttribute()]
    public GUIContent guiContent;

    [HideInInspector()]
    public FontSettings fontSettings;

    /// <summary>
    /// The owner's IterateContainers sets this as GUI.color while this container draws, then
    /// restores the previous color. The constructor default of white leaves content untinted.
    /// </summary>
    public Color guiColor;

    /// <summary>
    /// X, Y, Width and Height read and write the stored raw values. When a field's inPercents flag
    /// is set, the value is a percent of the owner's size, not pixels.
    /// </summary>
    public virtual float X
    {
        get { return containerSettings.position.x.value; }
        set { containerSettings.position.x.value = value; }
    }

    public virtual float Y
    {
        get { return containerSettings.position.y.value; }
        set { containerSettings.position.y.value = value; }
    }
    public virtual float Width
    {
        get { return containerSettings.position.width.value; }
        set { containerSettings.position.width.value = value; }
    }
    public virtual float Height
    {
        get { return containerSettings.position.height.value; }
        set { containerSettings.position.height.value = value; }
    }
    public virtual string Text
    {
        get { return guiContent.text; }
        set { guiContent.text = value; }
    }

    public virtual string Tooltipe
    {
        get { return guiContent.tooltip; }
        set { guiContent.tooltip = value; }
    }
    public virtual void OnEnable()
    {
        
    }

    public virtual void OnDisable()
    {
        
    }

    /// <summary>
    /// Unregisters from whichever owner CheckOwner last chose, which may be XGUIOnGUI.Instance.
    /// DestroyImmediate is used because it also works in edit mode, where this component runs under
    /// ExecuteInEditMode.
    /// </summary>
    public virtual void OnDestroy()
    {
        if (lastOwner != null)
            lastOwner.RemoveContainer(this);
		if (m_OptimizationTexture)
			DestroyImmediate(m_OptimizationTexture);
        XGUIOnGUI.RemoveContainerToInstance(this);
    }

    protected bool guiEnabledInHierarchy;

    /// <summary>
    /// These are defaults; when Unity deserializes the component, stored field values replace them.
    /// </summary>
    public XGUIContainer()
    {
        guiEnabled = true;
        containerSettings = new XGUIContainer.Settings();
        fontSettings = new FontSettings();
        guiColor = Color.white;
        debugEditorOnly = new XGUIContainer.DebugEditorOnly();
    }

    /// <summary>
    /// lastParent, lastOwner and lastOrder record what Update last acted on, so that each change is
    /// handled once. lastParent is refreshed only by Start and RecalculatePosition.
    /// </summary>
    private Transform lastParent;
    private XGUIObject lastOwner;
    private int lastOrder;

    /// <summary>
    /// Set usage optimization texture that container draws if this not under mouse
    /// </summary>
    [HideInInspector()]
    public bool useOptTexture = false;
    /// <summary>
    /// While this is false and useOptTexture is set, the next Repaint in IterateContainers starts
    /// UpdateRT; UpdateRT sets it back to true after capturing.
    /// </summary>
    private bool _optTextureUpdated = false;

    [ShowTagsListAttribute()]
    [HideInInspector()]
    public List<string> tags;
    
    public virtual void Start()
    {
        lastParent = transform.parent;
        CheckOwner();
    }

    /// <summary>
    /// CheckOwner runs before RecalculatePosition, so the new owner is already registered when the
    /// rect is re-expressed against it. RecalculatePosition needs hasScreenRect, because it starts
    /// from the screen rect of the last layout pass.
    /// </summary>
    public virtual void Update()
    {
        if (lastParent != transform.parent || lastOwner == null)
        {
            CheckOwner();
        }
        if(lastParent != transform.parent && containerSettings.hasScreenRect)
        {
            RecalculatePosition();
        }
        // lastOrder starts at 0, so a container with a nonzero drawingOrder asks its owner to
        // re-sort once after it gets an owner.
        if (containerSettings.drawingOrder != lastOrder && lastOwner != null)
        {
            lastOwner.SetNewDrawningOrderForContainer(this);
            lastOrder = containerSettings.drawingOrder;
        }
    }

    /// <summary>
    /// Removing from the previous owner first keeps a container from being listed under two owners.
    /// Only the direct parent transform is searched for a container; without one, the container
    /// registers at top level with XGUIOnGUI.
    /// </summary>
    public void CheckOwner()
    {
        if (lastOwner != null)
            lastOwner.RemoveContainer(this);
        XGUIContainer newOwner = transform.parent != null ? transform.parent.GetComponent<XGUIContainer>() : null;
        if (newOwner)
        {
            containerSettings.owner = newOwner;
            newOwner.AddContainer(this);
            lastOwner = newOwner;
        }
        else
        {
            containerSettings.owner = null;
            XGUIOnGUI.AddContainerToInstance(this);
            lastOwner = XGUIOnGUI.Instance;
        }
    }

    /// <summary>
    /// Reverses CalculatePosition so the container keeps its on-screen place under a new parent.
    /// Example: the owner's screen rect is at (100,50) with size 400x200, and this rect is at
    /// screen (150,70) with size 80x40 and anchor UpperLeft. The local position is (50,20); with x
    /// in percents, 50/4 gives 12.5, and with width in percents, 80/4 gives 20.
    /// </summary>
    void RecalculatePosition()
    {
        var owner = transform.parent != null ? transform.parent.GetComponent<XGUIContainer>() : null;
        XGUIContainerEnums.LayoutAnchor anchor = containerSettings.layoutAnchor;
        if (owner != null)
        {
            Rect ownerRect = owner.containerSettings.GetScreenRect();
            Vector2 ownerPosition = ownerRect.GetVector2();
            Rect thisRect = containerSettings.GetScreenRect();
            Vector2 thisPosition = thisRect.GetVector2();
            Vector2 newPosition = thisPosition - ownerPosition;
            float ownerWidthProc = ownerRect.width * 0.01f;
            float ownerHeightProc = ownerRect.height * 0.01f;
            float ownerWidthProcX = ownerRect.width * 0.01f;
            float ownerHeightProcY = ownerRect.height * 0.01f;
            RectLayouted setter = containerSettings.position;
            Rect newPos = thisRect;
            newPos.x = newPosition.x;
            newPos.y = newPosition.y;
            // Converts the top-left offset into an offset from the configured anchor before any
            // division into percents.
            newPos = OffsetAnchor(newPos, anchor, ownerRect);
            newPos.x /= setter.x.inPercents ? ownerWidthProc : 1;
            newPos.y /= setter.y.inPercents ? ownerHeightProc : 1;
            if (setter.width.inPercents)
            {
                newPos.width /= ownerWidthProcX;
            }
            if (setter.height.inPercents)
            {
                newPos.height /= ownerHeightProcY;
            }
            setter.SetRect(newPos);
        }
        else
        {
            RectLayouted setter = containerSettings.position;
            Rect thisRect = containerSettings.GetScreenRect();
            Vector2 thisPosition = thisRect.GetVector2();
            // Without a parent container, the whole screen at the origin stands in for the owner
            // rect, so percents are of the screen size.
            int screenWidth = Screen.width;
            int screenHeight = Screen.height;
            Rect ownerRect = new Rect(0, 0, screenWidth, screenHeight);
            Vector2 newPosition = thisPosition;

            float ownerWidthProcX = (screenWidth * 0.01f);
            float ownerHeightProcY = (screenHeight * 0.01f);
            Rect newPos = thisRect;

            newPos.x = newPosition.x;
            newPos.y = newPosition.y;
            newPos = OffsetAnchor(newPos, anchor, ownerRect);
            newPos.x /= setter.x.inPercents ? screenWidth * 0.01f : 1;
            newPos.y /= setter.y.inPercents ? screenHeight * 0.01f : 1;
            if (setter.width.inPercents)
            {
                newPos.width /= ownerWidthProcX;
            }
            if (setter.height.inPercents)
            {
                newPos.height /= ownerHeightProcY;
            }
            setter.SetRect(newPos);
        }
        lastParent = transform.parent;
    }

    /// <summary>
    /// Converts an offset measured from the owner's top-left into the offset the anchor expects,
    /// using the same formulas that RestoreLayoutAnchor applies. Example with owner width 400 and
    /// child width 80: UpperRight takes x=320 to 320-400+80=0 (flush right), and MiddleCenter takes
    /// x=160 to 160-200+40=0 (centred). UpperLeft and unlisted anchors leave pos unchanged.
    /// </summary>
    private Rect OffsetAnchor(Rect pos, XGUIContainerEnums.LayoutAnchor layoutAnchor, Rect ownerRect)
    {

        switch (layoutAnchor)
        {
            case XGUIContainerEnums.LayoutAnchor.UpperLeft:
                break;
            case XGUIContainerEnums.LayoutAnchor.UpperCenter:
                pos.x = pos.x - ownerRect.width / 2f + pos.width / 2f;
                break;
            case XGUIContainerEnums.LayoutAnchor.UpperRight:
                pos.x = pos.x - ownerRect.width + pos.width;
                break;
            case XGUIContainerEnums.LayoutAnchor.MiddleLeft:
                pos.y = pos.y - ownerRect.height / 2f + pos.height / 2f;
                break;
            case XGUIContainerEnums.LayoutAnchor.MiddleCenter:
                pos.x = pos.x - ownerRect.width / 2f + pos.width / 2f;
                pos.y = pos.y - ownerRect.height / 2f + pos.height / 2f;
                break;
            case XGUIContainerEnums.LayoutAnchor.MiddleRight:
                pos.x = pos.x - ownerRect.width + pos.width;
                pos.y = pos.y - ownerRect.height / 2f + pos.height / 2f;
                break;
            case XGUIContainerEnums.LayoutAnchor.LowerLeft:
                pos.y = pos.y - ownerRect.height + pos.height;
                break;
            case XGUIContainerEnums.LayoutAnchor.LowerCenter:
                pos.x = pos.x - ownerRect.width / 2f + pos.width / 2f;
                pos.y = pos.y - ownerRect.height + pos.height;
                break;
            case XGUIContainerEnums.LayoutAnchor.LowerRight:
                pos.x = pos.x - ownerRect.width + pos.width;
                pos.y = pos.y - ownerRect.height + pos.height;
                break;
            default:
                break;
        }

        return pos;
    }

    /// <summary>
    /// The instance ID serves both as the control ID hint in ProcessGUIEvents and as the control
    /// name used by SetFocusName and FocusOnThis, so those two calls always match.
    /// </summary>
    public int containerId { get { return GetInstanceID(); } }

    /// <summary>
    /// Use this method to update optimization texture
    /// </summary>
    public void UpdateOptimizationTexture()
    {
        _optTextureUpdated = false;
    }

    /// <summary>
    /// Waiting for the end of the frame means the frame buffer already holds the rendered GUI when
    /// ReadPixels copies it. The texture is created once from the last calculated size, and
    /// DontSave keeps it out of saved scenes.
    /// </summary>
    IEnumerator UpdateRT()
    {
        yield return new WaitForEndOfFrame();
        if (m_OptimizationTexture == null)
        {
            m_OptimizationTexture = new Texture2D((int)containerSettings.GetLastCalculatedPosition().width, (int)containerSettings.GetLastCalculatedPosition().height, TextureFormat.ARGB32, false);
            m_OptimizationTexture.hideFlags = HideFlags.DontSave;
        }
        // Clamping each edge to the screen keeps the read region inside the frame buffer, so a
        // container that is partly off-screen captures only its visible part.
        var rect = containerSettings.GetScreenRect();
        rect.xMin = Mathf.Clamp(rect.x, 0, Screen.width);
        rect.yMin = Mathf.Clamp(rect.y, 0, Screen.height);
        rect.xMax = Mathf.Clamp(rect.xMax, 0, Screen.width);
        rect.yMax = Mathf.Clamp(rect.yMax, 0, Screen.height);
        // GUI rects count y from the top, the frame read-back from the bottom.
        rect.y = Screen.height - rect.yMax;
        // Pixels are written at the texture's origin, so a clamped region fills only part of the
        // texture.
        m_OptimizationTexture.ReadPixels(rect, 0, 0);
        m_OptimizationTexture.Apply();
        _optTextureUpdated = true;
    }

	[HideInInspector()]
	public Texture2D m_OptimizationTexture = null;
	/// <summary>
	/// Returning true tells IterateContainers to skip OnXGUI for this frame's pass.
	/// checkForMouseOver is forced on so hover keeps being detected; once the pointer is over the
	/// container, it switches back to live drawing.
	/// </summary>
	public bool DrawOptimizationTexture()
	{
		var pos = containerSettings.GetLastCalculatedPosition();
		if (useOptTexture && !mouseOver && m_OptimizationTexture)
		{
            containerSettings.checkForMouseOver = true;
            // ScaleToFit with alpha blending off draws the captured pixels opaque, letter-boxed
            // into the current rect if its size changed.
            GUI.DrawTexture(pos, m_OptimizationTexture, ScaleMode.ScaleToFit, false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each container saves GUI.enabled in its own lastEnabled, so nested containers restore the
	/// state they found.
	/// </summary>
	private bool lastEnabled;
	/// <summary>
	/// A pending focus request, applied and cleared in OnXGUIEnd.
	/// </summary>
	private bool setFocusOnThis;
	/// <summary>
	/// Written by Settings.CalculatePosition on every call; decides whether OnXGUI draws for a
	/// child.
	/// </summary>
	internal bool _isInsideParentContainer;
	/// <summary>
	/// A container that is disabled in the hierarchy still runs on Repaint, so it stays visible,
	/// but it ignores every other event type. It draws only when it is top level or overlaps its
	/// parent, and the box uses GUI.enabled as set by OnXGUIBegin before that state is reverted for
	/// the children.
	/// </summary>
	public virtual void OnXGUI(Event current, XGUIContainer owner = null)
	{
        guiEnabledInHierarchy = GetOnGuiEnabledInHierarchy(owner);
        if (!guiEnabledInHierarchy && current.type != EventType.Repaint)
            return;
        
        if (containerSettings == null) containerSettings = new Settings();
		Rect pos = containerSettings.GetLastCalculatedPosition();

		if (owner == null || _isInsideParentContainer)
		{
			var style = GetStyle();
			// SetNextControlName applies to the Box drawn next, which makes that box the control
			// FocusOnThis targets.
			SetFocusName();
			GUI.Box(pos, guiContent, style != null ? style : GUIStyle.none);
			RevertOnGUIEnabled();
			IterateContainers(current, this);
		}
	}

    [Obsolete()]
    public void RescanHierarchy()
    {
    }
    [Obsolete()]
    public void RescanHierarchy(bool withChildrens)
    {
    }

    /// <summary>
    /// Must be paired with RevertOnGUIEnabled in the same pass; OnXGUIBegin sets the state and
    /// OnXGUI or IterateContainers reverts it.
    /// </summary>
    protected void SetOnGUIEnabled()
    {
        lastEnabled = GUI.enabled;
        GUI.enabled = guiEnabledInHierarchy;
    }

    protected void RevertOnGUIEnabled()
    {
        GUI.enabled = lastEnabled;
    }

    /// <summary>
    /// Use this method to set focus on this container.
    /// </summary>
    public void SetFocusOnThis()
    {
        if (!setFocusOnThis)
        {
            setFocusOnThis = true;
        }
    }

    /// <summary>
    /// Example: the owner is disabled in the hierarchy, so this returns false even if guiEnabled is
    /// true. It relies on the owner's value from the same pass, which holds because a parent runs
    /// before its children. It also stores the result in the field.
    /// </summary>
    protected bool GetOnGuiEnabledInHierarchy(XGUIContainer owner)
    {
        if (owner == null || owner.guiEnabledInHierarchy)
            return guiEnabledInHierarchy = guiEnabled;
        return guiEnabledInHierarchy = false;
    }

    /// <summary>
    /// Use this method to call <b>OnXGUI</b> methods on all contained child containers
    /// </summary>
    /// <param name="current">UnityEngine.GUI OnGUI Event current</param>
    /// <param name="owner">the current owner use <b>this</b> only</param>
    /// <param name="beginGroup">if false draw in screen space</param>
    public void IterateContainers(Event current, XGUIContainer owner, bool beginGroup = true)
    {
        RevertOnGUIEnabled();
		// Schedules a capture of this container, not of the children, and only on Repaint, when
		// the frame is actually being drawn.
		if (current.type == EventType.Repaint && this.useOptTexture && _optTextureUpdated == false)
        {
            StartCoroutine(UpdateRT());
        }
		fontSettings.ResetFontSettings(GetStyle());
        int cont_count_int = containers.Count;
        // This return comes before BeginGroup, so an early exit never leaves an EndGroup
        // unmatched. Font settings were reset above even when there are no children.
        if (cont_count_int == 0 || owner == null || owner.containerSettings == null) return;
        if (beginGroup)
            GUI.BeginGroup(containerSettings.GetLastCalculatedPosition());

        for (int i = 0; i < cont_count_int; i++)
		{
			XGUIContainer c = containers[i];

			// Destroyed entries, inactive GameObjects and disabled components are skipped without
			// affecting the others.
			if (c != null && c.gameObject.activeInHierarchy && c.enabled)
			{
				Color color = GUI.color;
				GUI.color = c.guiColor;

                // The rect calculation is cached per rendered frame, so Layout and Repaint in one
                // frame reuse it; only the inside-parent test is redone on each call.
                Rect pos = c.containerSettings.CalculatePosition(this, c, current);
                
                c.containerSettings.rotationSettings.RotateBegin(c, pos);

				c.OnXGUIBegin(current, this);
				// OnXGUIBegin still runs when the cached texture is drawn, so hover tracking keeps
				// working and can switch back to live drawing.
				if (!c.DrawOptimizationTexture())
				{
					c.OnXGUI(current, this);
				}
                c.OnXGUIEnd(current, this);

                c.containerSettings.rotationSettings.RotateEnd();


                GUI.color = color;
			}
		}
        if (beginGroup)
            GUI.EndGroup();
    }

    /// <summary>
    /// Method OnXGUIBegin method calls at begin of OnXGUI
    /// </summary>
    /// <param name="current"></param>
    /// <param name="owner"></param>
    public virtual void OnXGUIBegin(Event current, XGUIContainer owner = null)
    {
        ProcessGUIEvents(current, owner);
        SetOnGUIEnabled();
    }

	protected void SetFocusName()
	{
		GUI.SetNextControlName(containerId.ToString());
	}

	/// <summary>
	/// The child's rect is already relative to this container, so this container's own rect is
	/// placed at (0,0) before the test.
	/// </summary>
	public virtual bool IsInsideParentContainer(XGUIContainer child, Event current)
	{
        return new Rect(0, 0, containerSettings.GetLastCalculatedPosition().width, containerSettings.GetLastCalculatedPosition().height)
			.Intersect(child.containerSettings.GetLastCalculatedPosition());
	}

	/// <summary>
	/// Flows the children left to right and wraps after maxContainersPerLine when that value is
	/// above -1. It writes each child's x and y in pixels and returns the content size. Example
	/// padding: owner width 500 and horizontalPadding 2 in percents give PaddingX = 10.
	/// </summary>
	public Vector2 CalculateAutoLayoutSize(Event current, XGUIContainer owner, XGUIScrollView.AutoLayoutSettings layoutSettings)
	{
		int cont_count = containers != null ? containers.Count : 0;
		if (cont_count == 0 || owner == null || owner.containerSettings == null) return Vector2.zero;
		float width = 0, MAXwidth = 0;
		float height = 0;
		int currentLine = 0;
		bool lines = layoutSettings.maxContainersPerLine > -1;
		int currentContainer = 0;
		float PaddingX = layoutSettings.inPercents ? owner.containerSettings.GetLastCalculatedPosition().width * 0.01f * layoutSettings.horizontalPadding : layoutSettings.horizontalPadding;
		// Horizontal padding uses the inPercents flag and vertical padding uses m_inPercents, so
		// the two units are chosen independently.
		float PaddingY = layoutSettings.m_inPercents ? owner.containerSettings.GetLastCalculatedPosition().height * 0.01f * layoutSettings.verticalPadding : layoutSettings.verticalPadding;
		for (int i = 0; i < cont_count; i++)
		{
			var container = containers[i];
			Rect pos;
            if (container != null && container.gameObject.activeInHierarchy)
            {
                if (container.containerSettings.position.setter) container.containerSettings.position.setter.UpdateSettings();
                // The x and y values written below are pixel offsets, so those two fields switch
                // to pixels first; width and height keep their own units through
                // CalculatePosition.
                container.containerSettings.position.x.inPercents = container.containerSettings.position.y.inPercents = false;
                pos = container.containerSettings.CalculatePosition(this, container, current);
                container.containerSettings.position.x.value = (PaddingX + (lines ? currentContainer - currentLine * layoutSettings.maxContainersPerLine : currentContainer + 1 * PaddingX)) + width;
                // Each row is offset by the current child's height plus padding. Example: PaddingY
                // 5, height 30 and row 2 give y = 5 + 35*2 = 75.
                container.containerSettings.position.y.value = (PaddingY + (pos.height + PaddingY) * currentLine);
                width += pos.width + PaddingX;
                // The returned width in lines mode comes from the first row only.
                if (currentLine == 0)
                    MAXwidth = width + PaddingX;
                // Example with 3 per line: after the third child (index 2, so 2+1 == 1*3) the row
                // wraps, and after the sixth (5+1 == 2*3) it wraps again.
                if (lines && currentContainer + 1 == (1 + currentLine) * layoutSettings.maxContainersPerLine)
                {
                    width = 0;
                    currentLine++;
                }

                // Overwritten for each child, so the total height comes from the last laid-out
                // child.
                height = container.containerSettings.position.y.value + pos.height + PaddingY;
                currentContainer++;
                if(container.containerSettings.position.x.inPercents)
                {
                    container.containerSettings.position.x.value *= owner.containerSettings.GetLastCalculatedPosition().width * 0.01f;
                }
                if (container.containerSettings.position.y.inPercents)
                {
                    container.containerSettings.position.y.value *= owner.containerSettings.GetLastCalculatedPosition().height * 0.01f;
                }
            }
		}
		Vector2 size = new Vector2(lines ? MAXwidth : width + PaddingX, height);
        // Rounding keeps the returned size on whole pixels, matching RoundRect.
        if(containerSettings.pixelPerfect)
        {
            size.x = Mathf.Round(size.x);
            size.y = Mathf.Round(size.y);
        }
		return size;
	}

    /// <summary>
    /// Method OnXGUIEnd method calls at end of OnXGUI
    /// </summary>
    /// <param name="current"></param>
    /// <param name="owner"></param>
	public virtual void OnXGUIEnd(UnityEngine.Event current, XGUIContainer owner = null)
	{
		if (setFocusOnThis)
		{
			FocusOnThis();
			setFocusOnThis = false;
		}
	}

	/// <summary>
	/// Targets the name SetFocusName gave the box. Overrides can focus a different control.
	/// </summary>
	protected virtual void FocusOnThis()
	{
		GUI.FocusControl(containerId.ToString());
	}

	/// <summary>
	/// The style lookup is cached on the style name alone; font settings are reapplied on every
	/// call. Example: an empty name gives GUIStyle.none, and with no skin assigned the name is
	/// looked up in GUI.skin.
	/// </summary>
	protected string _strLastGuiStyle;
    protected GUIStyle _lastGuiStyle;
	protected GUIStyle GetStyle()
	{
		if (_strLastGuiStyle != containerSettings.guiStyleName)
		{
			_strLastGuiStyle = containerSettings.guiStyleName;
			if (!string.IsNullOrEmpty(containerSettings.guiStyleName))
			{
				return fontSettings.SetFontSettings(_lastGuiStyle = containerSettings.skin != null ? containerSettings.skin.FindStyle(containerSettings.guiStyleName) : GUI.skin.FindStyle(containerSettings.guiStyleName), this);
			}
			else
			{
				return fontSettings.SetFontSettings(_lastGuiStyle = GUIStyle.none, this);
			}
		}
        else
        {
            return fontSettings.SetFontSettings(_lastGuiStyle, this);
        }
    }

	/// <summary>
	/// Uncached lookup with no font settings applied. Empty or null names give GUIStyle.none.
	/// </summary>
	protected GUIStyle GetStyle(string styleName)
	{
		if (string.IsNullOrEmpty(styleName)) return GUIStyle.none;
		return containerSettings.skin != null ? containerSettings.skin.FindStyle(styleName) : GUI.skin.FindStyle(styleName);
	}

    [Serializable()]
    public class Tag
    {
        [SerializeField()]
        string m_tag = string.Empty;
        public Tag() { }
        public string value
        {
            get { return m_tag; }
            set { m_tag = value; }
        }
    }
    
    /// <summary>
    /// Rotates a container's drawing about a pivot by multiplying GUI.matrix in RotateBegin and
    /// restoring it in RotateEnd; the two calls must be paired.
    /// </summary>
    [Serializable()]
    public class RotationSettings
    {
        public RotationSettings() { }

        public RotationSettings(RotationSettings copyFrom)
        {
            CopySettings(copyFrom);
        }

        public XGUISetter setter;
        [SerializeField()]
        private bool _useRotation;
        /// <summary>
        /// Reading this property has a side effect: while rotation is off, it copies the current
        /// GUI.matrix into _lastMatrix.
        /// </summary>
        public bool useRotation
        {
            get
            {
                if (!_useRotation)
                {
                    _lastMatrix = GUI.matrix;
                }
                return _useRotation;
            }
            set { _useRotation = value; }
        }

        public float rotationAngle;
        public XGUIContainerEnums.LayoutAnchor rotationPivotPoint = XGUIContainerEnums.LayoutAnchor.MiddleCenter;
        public XGUIContainerEnums.RotationMirrorSetting mirror;
        public Vector2 movePivotPoint;

        private int _lastCalculatedFrame;
        /// <summary>
        /// Copies every setting except setter. Reading copyFrom.useRotation also triggers the
        /// source's getter side effect.
        /// </summary>
        public void CopySettings(RotationSettings copyFrom)
        {
            useRotation = copyFrom.useRotation;
            rotationAngle = copyFrom.rotationAngle;
            rotationPivotPoint = copyFrom.rotationPivotPoint;
            mirror = copyFrom.mirror;
            movePivotPoint = copyFrom.movePivotPoint;
        }

        /// <summary>
        /// _currentMatrix is the matrix before rotation and is restored by RotateEnd; _lastMatrix
        /// is the rotated matrix, reused by SetLastUsedMatrix.
        /// </summary>
        private Matrix4x4 _currentMatrix = Matrix4x4.identity;
        private Matrix4x4 _lastMatrix = Matrix4x4.identity;
        /// <summary>
        /// Begin rotate X translate matrix in movePivotPoint space
        /// </summary>
        public void RotateBegin(XGUIContainer container, Rect position)
        {
            if(_lastCalculatedFrame == Time.renderedFrameCount)
            {
                _lastCalculatedFrame = Time.renderedFrameCount;
                SetLastUsedMatrix();
                return;
            }
            // The setter is refreshed before useRotation is checked, so an external setter can
            // switch rotation on for this pass.
            if (setter != null) setter.UpdateSettings();
            if (!useRotation) return;
            var pointOffset = Vector2.zero;
            // The rect is owner-local, so the owner's screen origin is added to the pivot.
            var owner = container.containerSettings.owner;
            if (owner != null)
            {
                var ownerRect = owner.containerSettings.GetScreenRect();
                pointOffset = new Vector2(ownerRect.xMin, ownerRect.yMin);
            }
            // C# % keeps the sign of the dividend, so the two branches together reduce the angle
            // below 360 in magnitude without changing its sign. Example: 450 becomes 90, -450
            // becomes -90, and exactly 360 is left as it is.
            if (rotationAngle > 360)
            {
                rotationAngle %= 360;
            }
            else if (rotationAngle < 360)
            {
                rotationAngle %= -360;
            }
            _currentMatrix = GUI.matrix;
            Vector2 newPivotPoint = movePivotPoint + XGUIContainer.Settings.GetPivotPoint(position, rotationPivotPoint) + pointOffset;
            // Translating by -pivot, rotating, then translating back rotates about the pivot. A
            // 180-degree turn about X mirrors top to bottom, and one about Y mirrors left to
            // right. Multiplying onto the existing GUI.matrix lets nested rotations compose.
            GUI.matrix *= Matrix4x4.TRS(newPivotPoint, Quaternion.Euler(
                                                                mirror == XGUIContainerEnums.RotationMirrorSetting.MirrorTopBottom ? 180 : 0, 
                                                                mirror == XGUIContainerEnums.RotationMirrorSetting.MirrorLeftRight ? 180 : 0, 
                                                                rotationAngle), 
                                                        Vector3.one)
                        * Matrix4x4.TRS(-newPivotPoint, Quaternion.identity, Vector3.one);
            _lastMatrix = GUI.matrix;
        }

        /// <summary>
        /// Helpers that split a TRS matrix: column 3 holds translation, and the rotation is rebuilt
        /// from the forward and up columns.
        /// </summary>
        public static Vector3 GetPosition(Matrix4x4 matrix)
        {
            return matrix.GetColumn(3);
        }
        public static Quaternion GetRotation(Matrix4x4 matrix)
        {
            return Quaternion.LookRotation(matrix.GetColumn(2), matrix.GetColumn(1));
        }
        /// <summary>
        /// Column magnitudes are never negative, so a mirrored matrix comes back with a positive
        /// scale.
        /// </summary>
        public static Vector3 GetScale(Matrix4x4 matrix)
        {
            return new Vector3(matrix.GetColumn(0).magnitude, matrix.GetColumn(1).magnitude, matrix.GetColumn(2).magnitude);
        }

        public void SetLastUsedMatrix()
        {
            GUI.matrix = _lastMatrix;
        }

        /// <summary>
        /// end rotation 
        /// </summary>
        public void RotateEnd()
        {
            if (useRotation) GUI.matrix = _currentMatrix;
        }
    }

	[Serializable()]
	public class Settings
	{
        [HideInInspector()]
        public XGUIContainer owner;
        /// <summary>
        /// Each of x, y, width and height carries its own value and inPercents flag, so units can
        /// be mixed within one rect.
        /// </summary>
        public XGUISolution.Helpers.RectLayouted position;
        [ShowExtendedGUIHierarchyAttribute()]
        public int drawingOrder;
        public XGUIContainerEnums.LayoutAnchor layoutAnchor;
        public GUISkin skin;
        [ShowExtendedGUISkinAttribute("skin")]
        public string guiStyleName = "box";

        [HideInInspector()]
        public bool checkForMouseOver = true;
        [HideInInspector()]
        public bool pixelPerfect = true;

        [HideInInspector()]
        public RotationSettings rotationSettings;

        [Serializable()]
        public class CopySettings
        {
            public XGUISetter setter;
            public XGUIContainer copyFrom;
            public bool copyInEditorOnly = true;
            public bool CheckForMouse;
            public bool PositionX = true;
            public bool PositionY = true;
            public bool Width = true;
            public bool Height = true;
            public bool LayoutAnchor = true;
            public bool Skin;
            public bool GuiStyleName;
            public bool GuiContent;
            public bool GuiColor = true;

            /// <summary>
            /// The setter is refreshed before the null checks, so it runs even when copying is
            /// skipped. GUIContent is copied through its copy constructor, so later edits to one
            /// container's content do not affect the other.
            /// </summary>
            public void Copy(XGUIContainer copyTo)
            {
                if (setter) setter.UpdateSettings();
                if (copyFrom == null || copyTo == null) return;
                if (CheckForMouse) copyTo.containerSettings.checkForMouseOver = copyFrom.containerSettings.checkForMouseOver;
                CopyPosition(copyTo);
                if (Skin) copyTo.containerSettings.skin = copyFrom.containerSettings.skin;
                if (GuiStyleName) copyTo.containerSettings.guiStyleName = copyFrom.containerSettings.guiStyleName;
                if (GuiContent) copyTo.guiContent = new GUIContent(copyFrom.guiContent);
                if (GuiColor) copyTo.guiColor = copyFrom.guiColor;
            }

            public void CopyPosition(XGUIContainer copyTo)
            {
                if (setter) setter.UpdateSettings();
                if (copyFrom == null || copyTo == null) return;
                if (PositionX) copyTo.containerSettings.position.x = new floatLayouted(copyFrom.containerSettings.position.x);
                if (PositionY) copyTo.containerSettings.position.y = new floatLayouted(copyFrom.containerSettings.position.y);
                if (Width) copyTo.containerSettings.position.width = new floatLayouted(copyFrom.containerSettings.position.width);
                if (Height) copyTo.containerSettings.position.height = new floatLayouted(copyFrom.containerSettings.position.height);
                if (LayoutAnchor) copyTo.containerSettings.layoutAnchor = copyFrom.containerSettings.layoutAnchor;
            }
        }

        [HideInInspector()]
        public XGUIContainer.Settings.CopySettings copySettingsFrom;
		internal enum PositionField
		{
            x,
            y,
            width,
            height,
            rect
		}
        [NonSerialized()]
        [HideInInspector()]
        public bool ignoreCheckForDrag;
        /// <summary>
        /// Not serialized, so it is false after loading until the first CalculatePosition; Update's
        /// RecalculatePosition waits for it.
        /// </summary>
        [NonSerialized()]
        [HideInInspector()]
        public bool hasScreenRect;
        [HideInInspector()]
        public bool drawForDrag;
        /// <summary>
        /// The frame of the last full calculation; zeroing it forces the next CalculatePosition
        /// call to recompute.
        /// </summary>
        private int _lastPositionRecalculateFrame;
        /// <summary>
        /// Owner-local and already anchored and rounded; every per-event test in this file reads
        /// this value.
        /// </summary>
        private Rect _lastCalculatedPosition;
        private Rect _lastCalculatedOwnerPosition;
        [HideInInspector()]
        public XGUIContainer thisContainer;
        [HideInInspector()]
        public Rect screenPosition;

        public Rect GetLastCalculatedPosition()
        {
            return _lastCalculatedPosition;
        }

        internal Rect GetLastCalculatedOwnerPosition()
        {
            return _lastCalculatedOwnerPosition;
        }

        private RectLayouted _lastPosition;
        /// <summary>
        /// Switches anchors while keeping the container in place. The difference between the
        /// current position and the position the same rect would get under newAnchor is added back,
        /// then divided into percents where x or y use them. Width and height take the stored
        /// values, so their units are left unchanged.
        /// </summary>
        public void SetLayoutAnchor(XGUIContainerEnums.LayoutAnchor newAnchor)
        {
            var pos = GetLastCalculatedPosition();
            var lastPos = GetLastCalculatedPosition().GetVector2();
            var newPos = GetLastCalculatedPosition().CalculateXGUILayouts(newAnchor, _lastCalculatedOwnerPosition).GetVector2();
            var deltaPos = lastPos - newPos;
            float procWidth = _lastCalculatedOwnerPosition.width * 0.01f;
            float procHeight = _lastCalculatedOwnerPosition.height * 0.01f;
            pos.x += deltaPos.x;
            pos.y += deltaPos.y;
            if (position.x.inPercents) pos.x /= procWidth;
            if (position.y.inPercents) pos.y /= procHeight;
            pos.width = position.width.value;
            pos.height = position.height.value;
            position.SetRect(pos);
            layoutAnchor = newAnchor;
        }

        /// <summary>
        /// Returns the point of the rect named by the anchor; anchors not listed, such as none,
        /// give (0,0). Example: rect (10,20,100,50) with MiddleCenter gives (60,45).
        /// </summary>
        public static Vector2 GetPivotPoint(Rect position, XGUIContainerEnums.LayoutAnchor rotationPivotPoint)
        {
            Vector2 newPivot = new Vector2();
            switch (rotationPivotPoint)
            {
                case XGUIContainerEnums.LayoutAnchor.UpperLeft:
                    newPivot = new Vector2(position.xMin, position.yMin);
                    break;
                case XGUIContainerEnums.LayoutAnchor.UpperCenter:
                    newPivot = new Vector2(position.center.x, position.yMin);
                    break;
                case XGUIContainerEnums.LayoutAnchor.UpperRight:
                    newPivot = new Vector2(position.xMax, position.yMin);
                    break;
                case XGUIContainerEnums.LayoutAnchor.MiddleLeft:
                    newPivot = new Vector2(position.xMin, position.center.y);
                    break;
                case XGUIContainerEnums.LayoutAnchor.MiddleCenter:
                    newPivot = new Vector2(position.center.x, position.center.y);
                    break;
                case XGUIContainerEnums.LayoutAnchor.MiddleRight:
                    newPivot = new Vector2(position.xMax, position.center.y);
                    break;
                case XGUIContainerEnums.LayoutAnchor.LowerLeft:
                    newPivot = new Vector2(position.xMin, position.yMax);
                    break;
                case XGUIContainerEnums.LayoutAnchor.LowerCenter:
                    newPivot = new Vector2(position.center.x, position.yMax);
                    break;
                case XGUIContainerEnums.LayoutAnchor.LowerRight:
                    newPivot = new Vector2(position.xMax, position.yMax);
                    break;
                default:
                    break;
            }
            return newPivot;
        }

        /// <summary>
        /// Takes a pixel value and stores it in the field's own unit. The value must be a boxed
        /// float, or a boxed Rect for rect, because unboxing any other type throws
        /// InvalidCastException. Example: owner width 400 and x in percents turn 100 px into 25.
        /// </summary>
        internal void SetPositionField(object value, PositionField field)
        {
            var ownerPos = GetLastCalculatedOwnerPosition();
            float procWidth = ownerPos.width * 0.01f;
            float procHeight = ownerPos.height * 0.01f;
            switch (field)
            {
                case PositionField.x:
                    if (position.x.inPercents) position.x.value = (float)value / procWidth;
                    else position.x.SetValue((float)value);
                    break;
                case PositionField.y:
                    if (position.y.inPercents) position.y.value = (float)value / procHeight;
                    else position.y.SetValue((float)value);
                    break;
                case PositionField.width:
                    if (position.width.inPercents) position.width.value = (float)value / procWidth;
                    else position.width.SetValue((float)value);
                    break;
                case PositionField.height:
                    if (position.height.inPercents) position.height.value = (float)value / procHeight;
                    else position.height.SetValue((float)value);
                    break;
                case PositionField.rect:
                    SetResetAnchor((Rect)value);
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// Stores an absolute rect. Anchors with an enum value below UpperCenter store it directly.
        /// Otherwise the rect is stored under anchor none and recalculated, then converted back
        /// with RestoreLayoutAnchor using the fresh owner rect and stored again. When
        /// checkForMouseOver is set, the recalculation reads Event.current.mousePosition, so this
        /// branch needs an active GUI event.
        /// </summary>
        public void SetResetAnchor(Rect absolutePosition)
        {
            var set = absolutePosition;
            if (layoutAnchor < XGUIContainerEnums.LayoutAnchor.UpperCenter)
            {
                SetPositionField(set.x, XGUIContainer.Settings.PositionField.x);
                SetPositionField(set.y, XGUIContainer.Settings.PositionField.y);
                SetPositionField(set.width, XGUIContainer.Settings.PositionField.width);
                SetPositionField(set.height, XGUIContainer.Settings.PositionField.height);
            }
            else
            {
                var oldAnchor = layoutAnchor;
                layoutAnchor = XGUIContainerEnums.LayoutAnchor.none;
                set = set.CalculateXGUILayouts(XGUIContainerEnums.LayoutAnchor.none, GetLastCalculatedOwnerPosition());
                SetPositionField(set.x, XGUIContainer.Settings.PositionField.x);
                SetPositionField(set.y, XGUIContainer.Settings.PositionField.y);
                SetPositionField(set.width, XGUIContainer.Settings.PositionField.width);
                SetPositionField(set.height, XGUIContainer.Settings.PositionField.height);
                // Zeroing the frame stamp defeats the per-frame cache, so CalculatePosition really
                // recomputes within the same frame.
                _lastPositionRecalculateFrame = 0;
                CalculatePosition(owner, thisContainer, UnityEngine.Event.current);
                layoutAnchor = oldAnchor;
                set = RestoreLayoutAnchor(oldAnchor, set, GetLastCalculatedOwnerPosition());
                SetPositionField(set.x, XGUIContainer.Settings.PositionField.x);
                SetPositionField(set.y, XGUIContainer.Settings.PositionField.y);
                SetPositionField(set.width, XGUIContainer.Settings.PositionField.width);
                SetPositionField(set.height, XGUIContainer.Settings.PositionField.height);
                _lastPositionRecalculateFrame = 0;
                CalculatePosition(owner, thisContainer, UnityEngine.Event.current);
            }
        }
        
        /// <summary>
        /// Removes the anchor offset with the same formulas OffsetAnchor applies. Example with
        /// owner width 400 and rect width 80: UpperRight takes x=320 to 320-(400-80)=0.
        /// </summary>
        private Rect RestoreLayoutAnchor(XGUIContainerEnums.LayoutAnchor before, Rect pos, Rect ownerRect)
        {
            switch (before)
            {
                case XGUIContainerEnums.LayoutAnchor.UpperCenter:
                    pos.x -= (ownerRect.width * 0.5f - pos.width * 0.5f); 
                    break;
                case XGUIContainerEnums.LayoutAnchor.UpperRight:
                    pos.x -= (ownerRect.width - pos.width); 
                    break;
                case XGUIContainerEnums.LayoutAnchor.MiddleLeft:
                    pos.y -= (ownerRect.height * 0.5f - pos.height * 0.5f); 
                    break;
                case XGUIContainerEnums.LayoutAnchor.MiddleCenter:
                    pos.x -= (ownerRect.width * 0.5f - pos.width * 0.5f); 
                    pos.y -= (ownerRect.height * 0.5f - pos.height * 0.5f); 
                    break;
                case XGUIContainerEnums.LayoutAnchor.MiddleRight:
                    pos.x -= (ownerRect.width - pos.width); 
                    pos.y -= (ownerRect.height * 0.5f - pos.height * 0.5f); 
                    break;
                case XGUIContainerEnums.LayoutAnchor.LowerLeft:
                    pos.y -= (ownerRect.height - pos.height);
                    break;
                case XGUIContainerEnums.LayoutAnchor.LowerCenter:
                    pos.x -= (ownerRect.width * 0.5f - pos.width * 0.5f); 
                    pos.y -= (ownerRect.height - pos.height);
                    break;
                case XGUIContainerEnums.LayoutAnchor.LowerRight:
                    pos.x -= (ownerRect.width - pos.width); 
                    pos.y -= (ownerRect.height - pos.height);
                    break;
                default:
                    break;
            }
            return pos;
        }

        /// <summary>
        /// Convert all values on rectLayout to screen-based go to top level
        /// </summary>
        /// <returns></returns>
        internal Rect CalculatePosition(XGUIContainer owner, XGUIContainer thisContainer, UnityEngine.Event current)
        {
            if (position.setter) position.setter.UpdateSettings();
            if (_lastPositionRecalculateFrame < Time.renderedFrameCount && _lastPositionRecalculateFrame < int.MaxValue)
            {
                // Copying from another container happens here only in play mode, and only when
                // copyInEditorOnly is off.
                if (copySettingsFrom.setter !=null && copySettingsFrom.setter.enabled && Application.isPlaying && !copySettingsFrom.copyInEditorOnly)
                    copySettingsFrom.Copy(thisContainer);
                this.owner = owner;
                this.thisContainer = thisContainer;
                _lastPositionRecalculateFrame = Time.renderedFrameCount;
                var pos = position.GetRect();
                Rect calculated = new Rect(pos);
                _lastCalculatedOwnerPosition = owner != null ? owner.containerSettings.GetLastCalculatedPosition() : new Rect(0, 0, Screen.width, Screen.height);
                if(position.isUsePercents())
                {
                    float procWidth = _lastCalculatedOwnerPosition.width * 0.01f;
                    float procHeight = _lastCalculatedOwnerPosition.height * 0.01f;
                    if (position.x.inPercents)
                    {
                        calculated.x = pos.x * procWidth;
                    }
                    if (position.y.inPercents)
                    {
                        calculated.y = pos.y * procHeight;
                    }
                    if (position.width.inPercents)
                    {
                        calculated.width = (procWidth * pos.width);
                    }
                    if (position.height.inPercents)
                    {
                        calculated.height = procHeight * pos.height;
                    }
                }
                // Percents are resolved before the anchor is applied, so the anchor offset works
                // on pixel sizes.
                calculated = calculated.CalculateXGUILayouts(layoutAnchor, _lastCalculatedOwnerPosition);
                RoundRect(ref calculated);
                _lastCalculatedPosition = calculated;
                // Example: the owner's screen position is (100,50) and the local rect is at
                // (10,20), so the screen position becomes (110,70).
                screenPosition = owner == null ? new Rect(calculated.x, calculated.y, calculated.width, calculated.height)
                                               : new Rect(calculated.x + owner.containerSettings.screenPosition.x, calculated.y + owner.containerSettings.screenPosition.y, calculated.width, calculated.height);
                hasScreenRect = true;
                if (owner != null)
                {
                    // Inside a mobile scroll view, the view offset and the scroll position are
                    // subtracted, so the screen rect follows the scrolled content.
                    var ownScrollView = owner as XGUIScrollViewMobile;
                    if (ownScrollView != null)
                    {
                        Vector2 lastOffset = ownScrollView.lastOffsetViewRect + ownScrollView.scrollPosition;
                        screenPosition.x -= lastOffset.x;
                        screenPosition.y -= lastOffset.y;
                    }
                }
                rotationSettings.RotateBegin(thisContainer, thisContainer.containerSettings.GetLastCalculatedPosition());
                // Sets the global hover flags when the pointer is over this rect; this method
                // itself never sets them to false.
                if (checkForMouseOver && _lastCalculatedPosition.Contains(current.mousePosition))
                {
                    XGUIGlobal.MouseOverGUI = true;
                    XGUIGlobal.MouseOverXGUIContainer = thisContainer;
                }
                rotationSettings.RotateEnd();
            }
            // The inside-parent test sits outside the per-frame cache, so it reflects the current
            // event on every call.
            if (owner == null)
            {
                //always inside
                thisContainer._isInsideParentContainer = true;
            }
            else
            {
                thisContainer._isInsideParentContainer = owner.IsInsideParentContainer(thisContainer, current);
            }
            return _lastCalculatedPosition;
        }

        /// <summary>
        /// Edges are rounded rather than position and size. Example: xMin 10.4 and xMax 50.6 become
        /// 10 and 51, a width of 41, not the rounded 40.2.
        /// </summary>
        private void RoundRect(ref Rect pos)
        {
            if(pixelPerfect)
            {
                pos.xMin = Mathf.Round(pos.xMin);
                pos.yMin = Mathf.Round(pos.yMin);
                pos.xMax = Mathf.Round(pos.xMax);
                pos.yMax = Mathf.Round(pos.yMax);
            }
        }

		public Rect GetScreenRect()
		{
			return screenPosition;
		}

		/// <summary>
		/// Changes a field's unit while keeping the same pixel result, and returns early when the
		/// field already has the requested unit. Example: owner width 400 turns 100 px into 25
		/// percent; the reverse turns 25 into 100 px. The rect case and any unlisted case only log
		/// an error.
		/// </summary>
		internal void PercentsToPixels(PositionField posType, bool inPercents)
		{
			// The owner's live rect is preferred; the rect cached by the last calculation is the
			// fallback.
			var owner = this.owner != null ? this.owner.containerSettings.GetLastCalculatedPosition() : GetLastCalculatedOwnerPosition();
			float procWidth = owner.width * 0.01f;
			float procHeight = owner.height * 0.01f;
            XGUISolution.Helpers.floatLayouted set;
            switch (posType)
			{
				case PositionField.x:
                    set = this.position.x;
					if (inPercents == set.inPercents) return;
					if (inPercents)
					{
						set.value /= procWidth;
					}
					else
					{
						set.SetValue(set.value * procWidth);
					}
					break;
				case PositionField.y:
                    set = this.position.y;
					if (inPercents == set.inPercents) return;
					if (inPercents)
					{
						set.value /= procHeight;
					}
					else
					{
						set.SetValue(set.value * procHeight);
					}
					break;
				case PositionField.width:
                    set = this.position.width;
					if (inPercents == set.inPercents) return;
					if (inPercents)
					{
						set.value /= procWidth;
					}
					else
					{
						set.SetValue(set.value * procWidth);
					}
					break;
				case PositionField.height:
					set = this.position.height;
					if (inPercents == set.inPercents) return;
					if (inPercents)
					{
						set.value /= procHeight;
					}
					else
					{
						set.SetValue(set.value * procHeight);
					}
					break;
				case PositionField.rect:
					Debug.LogError(posType.ToString() + " conversion is not implemented");
					break;
				default:
					Debug.LogError(posType.ToString() + " conversion is not implemented");
					break;
			}
		}


	}

    /// <summary>
    /// Sorts containers by drawingOrder, lowest first, in the Comparison form that
    /// List&lt;T&gt;.Sort accepts.
    /// </summary>
    private static int CompareOrder(XGUIContainer a, XGUIContainer b)
    {
        return a.containerSettings.drawingOrder.CompareTo(b.containerSettings.drawingOrder);
    }
}
