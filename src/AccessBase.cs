/*
 * Turns raycast hits on this object into press, click, release and drag calls on the
 * AccessEventHandler components of the same GameObject. Start gathers those handlers and sorts
 * them by exact type into per-kind lists; if a drag handler exists it also builds a DragObserver
 * and subscribes its OnMouseUp to "OnDragStop". While enabled with a collider the object listens
 * for "AGUI_OnSomethingRaycasted", and each hit on its own transform sets isOver and fires
 * handlers from the left-button state. LateUpdate clears isOver, ends presses on release and
 * advances the drag check each frame.
 */
using System.Collections.Generic;
using ACCESS.Event;
using UnityEngine;
using ACCESS.FSM;
using ACCESS.Message;

[AddComponentMenu("ACCESS/Access Base")]
public sealed class AccessBase : MonoBehaviour 
{
	[HideInInspector]
	public bool HideAllClosedInspectors;
	
    /// <summary>
    /// Cached in Start; OnSomethingRaycasted compares each hit transform with it to decide whether
    /// the hit belongs to this object.
    /// </summary>
    private Transform _transform;

    [HideInInspector]
    public bool isOver = false;
    /// <summary>
    /// Set by a left press on this object and cleared by any left release, so a click needs both
    /// the press and the release over it.
    /// </summary>
    private bool _pressed;
    [HideInInspector]
    public List<AccessEventHandler> events = new List<AccessEventHandler>();
    /// <summary>
    /// Each list stays null until Start finds a handler of that exact type, which is why every
    /// dispatch loop checks for null first.
    /// </summary>
    private List<AccessOnClick> _antaresGuiOnClick;
    private List<AccessOnPress> _antaresGuiOnPress;
    private List<AccessOnRelease> _antaresGuiOnRelease;
    private List<AccessOnMouseDrag> _antaresGuiOnDrag;

    private DragObserver dragObserver;

    /// <summary>
    /// Decides when a press becomes a drag: once the pointer has moved distanceToStartDrag pixels
    /// from where it went down, it switches the FSM from drag-disabled to drag-enabled and calls
    /// each drag handler every frame until the release.
    /// </summary>
    private class DragObserver
    {
        private List<AccessOnMouseDrag> _antaresGuiOnDrag;

        private Vector2 startDragMousePos;

        private bool isMouseDown;

        private float distanceToStartDrag = 10;

        public DragObserver(List<AccessOnMouseDrag> _antaresGuiOnDrag, float distanceToStartDrag)
        {
            this.distanceToStartDrag = distanceToStartDrag;
            this._antaresGuiOnDrag = _antaresGuiOnDrag;

            // Starting in the disabled state means the first qualifying move in Update flips it to
            // enabled.
            FSMCore.SetStateActive(FSMStates.Mouse_Mobile_OnDragDisable, this);
        }

        public void OnMouseDown()
        {
            startDragMousePos = Input.mousePosition;
            isMouseDown = true;
        }

        public void OnMouseUp()
        {
            isMouseDown = false;
            // Only an active drag is switched back, so a release without a drag leaves the state
            // untouched.
            if (FSMCore.IsActive(FSMStates.Mouse_Mobile_OnDragEnable))
            {
                FSMCore.SetStateActive(FSMStates.Mouse_Mobile_OnDragDisable, this);
            }
        }

        public void Update()
        {
            if (!isMouseDown) return;
            // With the threshold of 10 used by Start, a move from (100,100) to (106,108) is
            // exactly 10 away and starts the drag, while (106,107) is about 9.2 and does not.
            if (Vector2.Distance(startDragMousePos, Input.mousePosition) < distanceToStartDrag) return;
            if (FSMCore.IsActive(FSMStates.Mouse_Mobile_OnDragDisable))
            {
                FSMCore.SetStateActive(FSMStates.Mouse_Mobile_OnDragEnable, this);
            }

            if (_antaresGuiOnDrag != null)
            {
                // The count is read once before the loop, so handlers appended during the calls do
                // not run this frame.
                for (int i = _antaresGuiOnDrag.Count, j = 0; j < i; j++)
                {
                    _antaresGuiOnDrag[j].OnEvent();
                }
            }
        }
    }

    private void Start()
    {
        _transform = transform;
        // Clearing first makes the list hold exactly the AccessEventHandler components found on
        // this GameObject now, whatever was serialized before.
        events.Clear();
        foreach (AccessEventHandler handler in GetComponents<AccessEventHandler>())
        {
            events.Add(handler);
        }

        for (int i = events.Count, j = 0; j < i; j++)
        {
            AccessEventHandler e = events[j];
            if (e == null)
            {
                continue;
            }

            // Matching uses the exact type, so a subclass of any of these handler types is not
            // sorted into a list.
            if (e.GetType() == typeof (AccessOnClick))
            {
                if (_antaresGuiOnClick == null)
                {
                    _antaresGuiOnClick = new List<AccessOnClick>();
                }
                _antaresGuiOnClick.Add(e as AccessOnClick);
            }
            else if (e.GetType() == typeof (AccessOnPress))
            {
                if (_antaresGuiOnPress == null)
                {
                    _antaresGuiOnPress = new List<AccessOnPress>();
                }
                _antaresGuiOnPress.Add(e as AccessOnPress);
            }
            else if (e.GetType() == typeof (AccessOnRelease))
            {
                if (_antaresGuiOnRelease == null)
                {
                    _antaresGuiOnRelease = new List<AccessOnRelease>();
                }
                _antaresGuiOnRelease.Add(e as AccessOnRelease);
            }
            else if (e.GetType() == typeof (AccessOnMouseDrag))
            {
                if (_antaresGuiOnDrag == null)
                {
                    _antaresGuiOnDrag = new List<AccessOnMouseDrag>();
                }
                _antaresGuiOnDrag.Add(e as AccessOnMouseDrag);
                // Each drag handler found creates a DragObserver over the shared list and
                // registers its OnMouseUp for "OnDragStop"; LateUpdate drives the last one
                // created.
                dragObserver = new DragObserver(_antaresGuiOnDrag, 10);
                Manager.MessageRegister(this, "OnDragStop", dragObserver.OnMouseUp);
            }
        }
    }

    private void OnEnable()
    {
        // The raycast listener is only registered when a collider is present, while OnDisable
        // unregisters it in every case.
        if (collider)
        {
            Manager.MessageRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnSomethingRaycasted);
        }
    }

    private void OnDisable()
    {
        Unregister();
    }

    private void Unregister()
    {
        Manager.MessageUnRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnSomethingRaycasted);
    }

    private  void LateUpdate()
    {
        // isOver is cleared every LateUpdate, so it only stays true during frames where a raycast
        // hit arrives; a release anywhere ends the press, so only a press on this object clicks.
        isOver = false;
        if (Input.GetMouseButtonUp(0))
        {
            _pressed = false;
        }
        if (dragObserver != null)
        {
            dragObserver.Update();
        }
    }

    /// <summary>
    /// Cancels a pending press so that the next release does not count as a click.
    /// </summary>
    private void ParentOnDrag()
    {
        _pressed = false;
    }

    private void OnSomethingRaycasted(RaycastHit hit, Transform hitedTransform)
	{
        // Only a hit on this object's own transform goes further; a hit on anything else clears
        // isOver.
        if (hitedTransform != _transform)
        {
            isOver = false;
            return;
        }

        isOver = true;
        if (Input.GetMouseButtonDown(0))
        {
            if (dragObserver != null)
            {
                dragObserver.OnMouseDown();
            }

            // With more than one touch the press is not recorded and no press handlers run,
            // although the drag observer has already taken its start position.
            if (Input.touchCount > 1)
            {
                return;
            }
            _pressed = true;
            if (_antaresGuiOnPress != null)
            {
                for (int i = _antaresGuiOnPress.Count, j = 0; j < i; j++)
                {
                    _antaresGuiOnPress[j].OnEvent();
                }
            }
        }
        else if (Input.GetMouseButtonUp(0) && _pressed)
        {
            if (Input.touchCount > 1)
            {
                return;
            }
            if (_pressed)
            {
                if (_antaresGuiOnClick != null)
                {
                    for (int i = _antaresGuiOnClick.Count, j = 0; j < i; j++)
                    {
                        _antaresGuiOnClick[j].OnEvent();
                    }
                }
                if (dragObserver != null)
                {
                    dragObserver.OnMouseUp();
                }
            }

            _pressed = false;

            if (_antaresGuiOnRelease != null)
            {
                for (int i = _antaresGuiOnRelease.Count, j = 0; j < i; j++)
                {
                    _antaresGuiOnRelease[j].OnEvent();
                }
            }
        }
   	}
}
