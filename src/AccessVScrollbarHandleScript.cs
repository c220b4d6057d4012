/*
 * Drives a vertical scrollbar handle that stays in two-way sync with its scroll view's content
 * area. Parse and Update size the handle from the panel-to-area height ratio, and Update moves the
 * handle whenever the area's local y changes. Dragging, track clicks, arrow-button messages and
 * the mouse wheel move the area instead, directly or through OnUp and OnDown. Start calls Init to
 * cache heights and transforms before registering message handlers, which OnDestroy removes. With
 * a collider, OnRaycast sets per-frame input flags that Update reads and then clears.
 */
using UnityEngine;
using ACCESS;
using ACCESS.Attributes;
using ACCESS.Message;

[Group("Layout/Scrollbars/VScrollbar Handle")]
public class AccessVScrollbarHandleScript : AccessStyleScript {
    private AccessScrollViewScript scrollView;
    /// <summary>
    /// The plain heights are in layout units; the W pair is scaled by ratioScreenToWorld.y for
    /// world-space positioning.
    /// </summary>
    private float scrollPanelHeight;
    private float scrollAreaHeight;
    private float scrollPanelHeightW;
    private float scrollAreaHeightW;
    /// <summary>
    /// The last area local y seen or set; Update compares it each frame to decide whether the
    /// handle must follow.
    /// </summary>
    private float scrollAreaY;

	private Transform scrollPanelTransform;
	private Transform scrollAreaTransform;
    /// <summary>
    /// The grab point inside the handle, recorded on mouse down, so dragging keeps the cursor at
    /// the same spot on the handle.
    /// </summary>
    private Vector2 mouseLocal = new Vector2();
	
    private float timeButton;
    private bool isRepeat;
    private bool isInput;
    private bool isInputScrollPanel;
    private bool isDrag;
    /// <summary>
    /// The hold delay before an arrow button starts repeating, then the interval between repeats,
    /// both in seconds.
    /// </summary>
    private float timeStartRepeat = 0.3f;
    private float timeRepeat = 0.03f;

	public AccessVScrollbarHandleScript() {}
	
    public override void Parse(AccessLayoutScript _parent, bool doParent = true) {
        if (_parent.type != AccessLayoutType.VScrollbarArea) {
            HandleHierarchyError(AccessLayoutType.VScrollbarArea);
        }

		// The scroll view is the track's grandparent; the cast throws if that node is not a scroll
		// view.
		scrollView = (AccessScrollViewScript)_parent.parent.parent;
		scrollPanelHeight = scrollView.scrollPanel.rect.height;
		scrollAreaHeight = scrollView.scrollArea.rect.height;
		
        heightUnits = Units.PERCENTS;
        // Handle length is the visible share of the content, capped at 100%: a 200 panel over 800
        // of content gives 25% of the track.
        height = Mathf.Min(scrollPanelHeight / scrollAreaHeight, 1.0f) * 100.0f;

        type = AccessLayoutType.VScrollbarHandle;
        base.Parse(_parent, doParent);
		
        // Force square size
        if (rect.height < rect.width) {
			rect.height = rect.width;
		}
        ParseChildren();
    }

    public override void Init() {
		// Caches the same heights as Parse, plus world-scaled copies and the panel and area
		// transforms that the scroll helpers move.
		scrollView = (AccessScrollViewScript)parent.parent.parent;
		scrollPanelHeight = scrollView.scrollPanel.rect.height;
		scrollAreaHeight = scrollView.scrollArea.rect.height;

		scrollPanelHeightW = scrollPanelHeight * guiScript.ratioScreenToWorld.y;
		scrollAreaHeightW = scrollAreaHeight * guiScript.ratioScreenToWorld.y;
		scrollPanelTransform = scrollView.scrollPanel._Transform();
		scrollAreaTransform = scrollView.scrollArea._Transform();
	}

    void Start() {
        Init();

		// Without a collider no raycast targets the handle, so isInput is left on and is never
		// cleared.
		if (_Collider()) {
            Manager.MessageRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
        }
        else {
            isInput = true;
        }
        Manager.MessageRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarUButtonDown, OnUButtonDown);        
        Manager.MessageRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarUButtonUp, OnUButtonUp);        
        Manager.MessageRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarUButton, OnUButton);        
        Manager.MessageRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarDButtonDown, OnDButtonDown);        
        Manager.MessageRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarDButtonUp, OnDButtonUp);        
        Manager.MessageRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarDButton, OnDButton);        
        Manager.MessageRegister<AccessVScrollbarAreaScript, Vector2>(this, MessageName.Access_GUILayout_VScrollbarAreaClick, OnAreaClick);
    }
	
    void Update() {
        // With FSM gating on, the handle does nothing unless one of its states is active.
        if (usingFsm && !ACCESS.FSM.FSMCore.IsAnyStateActive(fsmStates)) {
            return;
        }

		bool isChanged = false;
		
		// The panel or content height has changed since last frame, so the cached heights are
		// refreshed and the handle is rebuilt at its new length.
		if (scrollAreaHeight != scrollView.scrollArea.rect.height || scrollPanelHeight != scrollView.scrollPanel.rect.height) {
			isChanged = true;
			scrollPanelHeight = scrollView.scrollPanel.rect.height;
			scrollAreaHeight = scrollView.scrollArea.rect.height;
			scrollPanelHeightW = scrollPanelHeight * guiScript.ratioScreenToWorld.y;
			scrollAreaHeightW = scrollAreaHeight * guiScript.ratioScreenToWorld.y;
            heightUnits = Units.PERCENTS;
            height = Mathf.Min(scrollPanelHeight / scrollAreaHeight, 1.0f) * 100.0f;
			Recreate();
		}
		
		// Area-to-handle sync; it also runs after a resize so the handle is placed for its new
		// length.
		if (isChanged || scrollAreaY != scrollAreaTransform.localPosition.y) {
			scrollAreaY = scrollAreaTransform.localPosition.y;
			// Maps the area's local y into -1..1 by taking away the pivot offset and dividing by
			// the scrollable range (area minus panel height, at least one pixel).
			float factor = -2.0f * (scrollAreaY - 0.5f * scrollView.scrollArea.pivot.y * scrollAreaHeight * guiScript.ratioScreenToWorld.y) / Mathf.Max(scrollAreaHeight - scrollPanelHeight, 1.0f) / guiScript.ratioScreenToWorld.y;
			// Clamped so that content scrolled past its ends still leaves the handle inside the
			// track.
			if (factor > 1.0f) factor = 1.0f;
			else if (factor < -1.0f) factor = -1.0f;
			// Maps factor onto the handle's free travel: a track of 100 and a handle of 25 give
			// ±37.5 units (times the world ratio), with factor 1 at the top.
			float y = factor * 0.5f * (parent.rect.height - rect.height) * guiScript.ratioScreenToWorld.y;
			_Transform().localPosition = new Vector3(_Transform().localPosition.x, y, _Transform().localPosition.z);
		}
		
        if (isInput && AccessInputManager.GetMouseButtonDown(0)) {
            Vector2 mouseWorld = guiScript.guiCamera.ScreenToWorldPoint(new Vector3(AccessInputManager.mousePosition.x, AccessInputManager.mousePosition.y, _Transform().position.z));
            mouseLocal = _Transform().InverseTransformPoint(mouseWorld);
            isDrag = true;
        }
        // A release anywhere ends the drag and resets the style state.
        if (AccessInputManager.GetMouseButtonUp(0)) {
            State = AccessStyleState.NORMAL;
            isDrag = false;
        }
        if (isDrag && AccessInputManager.GetMouseButton(0)) {
            Vector2 mouseWorld = guiScript.guiCamera.ScreenToWorldPoint(new Vector3(AccessInputManager.mousePosition.x, AccessInputManager.mousePosition.y, _Transform().position.z));
            // The cursor in track space minus the grab offset gives the handle's new centre y.
            Vector2 mouseNow = _Transform().parent.InverseTransformPoint(mouseWorld);
            float deltaY = mouseNow.y - mouseLocal.y;
            float limitY = 0.5f * (parent.rect.height - rect.height) * guiScript.ratioScreenToWorld.y;
            if (deltaY > limitY) {
                _Transform().localPosition = new Vector3(_Transform().localPosition.x, limitY, _Transform().localPosition.z);
            }
            else if (deltaY < -limitY) {
                _Transform().localPosition = new Vector3(_Transform().localPosition.x, -limitY, _Transform().localPosition.z);
            }
            else _Transform().localPosition = new Vector3(_Transform().localPosition.x, deltaY, _Transform().localPosition.z);
            
            // A handle that fills the whole track has no travel, so factor is pinned to 1.
            float factor = limitY != 0 ? deltaY / limitY : 1.0f;
            if (factor > 1.0f) factor = 1.0f;
            else if (factor < -1.0f) factor = -1.0f;
            // Inverse of the sync mapping above: with pivot 0, area 800, panel 200 and ratio 1,
            // factor 1 gives -300 and factor -1 gives 300.
            scrollAreaY = (0.5f * (scrollView.scrollArea.pivot.y - factor) * scrollAreaHeight + 0.5f * factor * scrollPanelHeight) * guiScript.ratioScreenToWorld.y;
            scrollAreaTransform.localPosition = new Vector3(scrollAreaTransform.localPosition.x, scrollAreaY, scrollAreaTransform.localPosition.z);
            
            State = AccessStyleState.ACTIVE;
        }
        // Each wheel notch moves three button steps; a positive axis value scrolls up.
        if (isInputScrollPanel) {
            float scroll = Input.GetAxis("Mouse ScrollWheel");
            if (scroll > 0) OnUp(3.0f * scrollView.deltaScrollButtons.y);
            else if (scroll < 0) OnDown(3.0f * scrollView.deltaScrollButtons.y);
        }
		
		// Raycast flags last one frame: they are cleared here and must be set again by OnRaycast
		// before the next Update.
		if (_Collider()) {
            isInput = false;
            isInputScrollPanel = false;
        }
    }
    
    void OnDestroy () {
        if (_Collider()) {
            Manager.MessageUnRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
        }
        Manager.MessageUnRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarUButtonDown, OnUButtonDown);        
        Manager.MessageUnRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarUButtonUp, OnUButtonUp);        
        Manager.MessageUnRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarUButton, OnUButton);        
        Manager.MessageUnRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarDButtonDown, OnDButtonDown);        
        Manager.MessageUnRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarDButtonUp, OnDButtonUp);        
        Manager.MessageUnRegister<AccessButtonBaseScript>(this, MessageName.Access_GUILayout_VScrollbarDButton, OnDButton);        
        Manager.MessageUnRegister<AccessVScrollbarAreaScript, Vector2>(this, MessageName.Access_GUILayout_VScrollbarAreaClick, OnAreaClick);
    }

    /// <summary>
    /// Moves the area up in world space and stops it once its bottom edge would rise above the
    /// panel's bottom edge; pivot.y runs from -1 at the area's bottom edge to 1 at its top, and the
    /// panel is treated as centred. The handle follows on the next Update.
    /// </summary>
    void OnDown(float deltaY) {
        float newY = scrollAreaTransform.position.y + deltaY;
        float diffY = newY - 0.5f * (1.0f + scrollView.scrollArea.pivot.y) * scrollAreaHeightW - (scrollPanelTransform.position.y - 0.5f * scrollPanelHeightW);
        if (diffY > 0) newY -= diffY;
        
        scrollAreaTransform.position = new Vector3(scrollAreaTransform.position.x, newY, scrollAreaTransform.position.z);
    }

    /// <summary>
    /// Mirror of OnDown: moves the area down and stops once its top edge would drop below the
    /// panel's top edge. With panel centre 0, panel 200 and area 800 at pivot 0, it stops at -300,
    /// the spot the handle maps to its top.
    /// </summary>
    void OnUp(float deltaY) {
        float newY = scrollAreaTransform.position.y - deltaY;
        float diffY = newY + 0.5f * (1.0f - scrollView.scrollArea.pivot.y) * scrollAreaHeightW - (scrollPanelTransform.position.y + 0.5f * scrollPanelHeightW);
        if (diffY < 0) newY -= diffY;

        scrollAreaTransform.position = new Vector3(scrollAreaTransform.position.x, newY, scrollAreaTransform.position.z);
    }

    /// <summary>
    /// Reacts only to buttons whose grandparent is this scroll view; it steps once at once, and the
    /// press time starts the repeat clock.
    /// </summary>
    void OnDButtonDown(AccessButtonBaseScript button) {
        if (scrollView == button.parent.parent) {
            timeButton = Time.time;
            OnDown(scrollView.deltaScrollButtons.y);
        }
    }

    void OnDButton(AccessButtonBaseScript button) {
        if (scrollView == button.parent.parent) {
            float timeDelta = Time.time - timeButton;
            // The first repeat comes after 0.3 s of holding, then one every 0.03 s; isRepeat and
            // timeButton are shared by both buttons.
            if (isRepeat && timeDelta >= timeRepeat || !isRepeat && timeDelta >= timeStartRepeat) {
                isRepeat = true;
                timeButton = Time.time;
                OnDown(scrollView.deltaScrollButtons.y);
            }
        }
    }

    void OnDButtonUp(AccessButtonBaseScript button) {
        if (scrollView == button.parent.parent) {
            // Releasing ends repeating, so the next hold waits the full start delay again.
            isRepeat = false;
        }
    }

    void OnUButtonDown(AccessButtonBaseScript button) {
        if (scrollView == button.parent.parent) {
            timeButton = Time.time;
            OnUp(scrollView.deltaScrollButtons.y);
        }
    }

    void OnUButton(AccessButtonBaseScript button) {
        if (scrollView == button.parent.parent) {
            float timeDelta = Time.time - timeButton;
            if (isRepeat && timeDelta >= timeRepeat || !isRepeat && timeDelta >= timeStartRepeat) {
                isRepeat = true;
                timeButton = Time.time;
                OnUp(scrollView.deltaScrollButtons.y);
            }
        }
    }

    void OnUButtonUp(AccessButtonBaseScript button) {
        if (scrollView == button.parent.parent) {
            isRepeat = false;
        }
    }

    /// <summary>
    /// The handle's centre jumps to the clicked point with no grab offset and is clamped to the
    /// track; the area then follows through the same mapping as dragging.
    /// </summary>
    void OnAreaClick(AccessVScrollbarAreaScript area, Vector2 pos) {
        if (parent == area) {
            Vector2 mouseNow = _Transform().parent.InverseTransformPoint(pos);
            float deltaY = mouseNow.y;
            float limitY = 0.5f * (parent.rect.height - rect.height) * guiScript.ratioScreenToWorld.y;
            if (deltaY > limitY) {
                _Transform().localPosition = new Vector3(_Transform().localPosition.x, limitY, _Transform().localPosition.z);
            }
            else if (deltaY < -limitY) {
                _Transform().localPosition = new Vector3(_Transform().localPosition.x, -limitY, _Transform().localPosition.z);
            }
            else _Transform().localPosition = new Vector3(_Transform().localPosition.x, deltaY, _Transform().localPosition.z);
            
            float factor = limitY != 0 ? deltaY / limitY : 1.0f;
            if (factor > 1.0f) factor = 1.0f;
            else if (factor < -1.0f) factor = -1.0f;
            scrollAreaY = (0.5f * (scrollView.scrollArea.pivot.y - factor) * scrollAreaHeight + 0.5f * factor * scrollPanelHeight) * guiScript.ratioScreenToWorld.y;
            scrollAreaTransform.localPosition = new Vector3(scrollAreaTransform.localPosition.x, scrollAreaY, scrollAreaTransform.localPosition.z);
        }
    }

    /// <summary>
    /// Only hits on the handle or on the scroll panel set a flag; any other transform is ignored.
    /// </summary>
    void OnRaycast(RaycastHit hit, Transform hitedTransform) {
        if (hitedTransform == _Transform()) {
            isInput = true;
        }
        else if (hitedTransform == scrollView.scrollPanel._Transform()) {
            isInputScrollPanel = true;
        }
    }
}
