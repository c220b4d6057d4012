using UnityEngine;
using ACCESS.Attributes;

/// <summary>
/// Joystick script.
/// </summary>
[Group("Layout/Joystick")]
public class AccessJoystickScript : AccessLayoutScript
{
	/// <summary>
	/// The pos.
	/// </summary>
	public Vector2 pos = new Vector2();
	/// <summary>
	/// The mouse position last.
	/// </summary>
	private Vector3 mousePosLast = new Vector3();
	/// <summary>
	/// true if mousePosLast was recorded.
	/// </summary>
	private bool isMousePosLast;
	/// <summary>
	/// The delta drag.
	/// </summary>
	private Vector2 deltaDrag = new Vector2();
	/// <summary>
	/// The sensitivity.
	/// </summary>
	public float sensitivity = 0.5f;
	/// <summary>
	/// The time click.
	/// </summary>
	private float timeClick;
	/// <summary>
	/// The double tap interval.
	/// </summary>
	public float doubleTapInterval = 0.3f;
	/// <summary>
	/// The name of the double tap message.
	/// </summary>
	public string doubleTapMessageName = "JoystickDoubleTap";
	/// <summary>
	/// The is input.
	/// </summary>
	private bool isInput;
	/// <summary>
	/// The is drag.
	/// </summary>
	private bool isDrag;

	//custom functions
	/// <summary>
	/// Parse the specified _parent and doParent.
	/// </summary>
	/// <param name='_parent'>
	/// _parent.
	/// </param>
	/// <param name='doParent'>
	/// Do parent.
	/// </param>
	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.Joystick;
		base.Parse(_parent, doParent);
		ParseChildren();
	}

	/// <summary>
	/// <b>Internal use only.</b>
	/// </summary>
	private void Start()
	{
		// With a collider, input is gated by raycast hits on this transform; without one, every
		// press counts.
		if (_Collider(true) != null)
		{
			ACCESS.Message.Manager.MessageRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
		}
		else
		{
			isInput = true;
		}
	}

	/// <summary>
	/// <b>Internal use only.</b>
	/// </summary>
	private void Update()
	{
		if (usingFsm && !ACCESS.FSM.FSMCore.IsAnyStateActive(fsmStates))
		{
			return;
		}

		if (isInput && AccessInputManager.GetMouseButtonDown(0))
		{
			isDrag = true;
			// A second press within doubleTapInterval sends the double-tap message; resetting
			// timeClick stops a third press from firing again.
			if (Time.time - timeClick <= doubleTapInterval)
			{
				ACCESS.Message.Manager.MessageCall(this, doubleTapMessageName);
				timeClick = 0;
			}
			else
			{
				timeClick = Time.time;
			}
		}
		if (isDrag && AccessInputManager.GetMouseButtonUp(0))
		{
			isMousePosLast = false;
			isDrag = false;
			deltaDrag = Vector2.zero;
		}
		// Multi-touch is ignored so pinch gestures do not move the stick.
		if (isDrag && AccessInputManager.GetMouseButton(0) && Input.touchCount <= 1)
		{
			// The first frame only records a position, so a fresh drag does not jump from a stale
			// point.
			if (isMousePosLast)
			{
				Vector2 delta = new Vector2();
				delta.x = (AccessInputManager.mousePosition.x - mousePosLast.x) * guiScript.ratioScreenToWorld.x;
				delta.y = (AccessInputManager.mousePosition.y - mousePosLast.y) * guiScript.ratioScreenToWorld.y;
				deltaDrag += delta;
				// Clamps the drag vector to length sensitivity, so pos below stays within the unit
				// circle.
				if (deltaDrag.magnitude > sensitivity)
				{
					deltaDrag = deltaDrag.normalized * sensitivity;
				}
			}
			mousePosLast = AccessInputManager.mousePosition;
			isMousePosLast = true;
		}
		// With the default 0.5 sensitivity, a 0.25 drag gives a pos of length 0.5; sensitivity
		// must not be zero.
		pos = deltaDrag / sensitivity;

		// isInput is cleared every frame when a collider exists, so only a raycast hit in the same
		// frame enables a press.
		if (_Collider(false) != null)
		{
			isInput = false;
		}
	}

	/// <summary>
	/// <b>Internal use only.</b>
	/// </summary>
	void OnDestroy()
	{
		if (_Collider(true) != null)
		{
			ACCESS.Message.Manager.MessageUnRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
		}
	}

	/// <summary>
	/// <b>Internal use only.</b>
	/// </summary>
	void OnRaycast(RaycastHit hit, Transform hitedTransform)
	{
		if (hitedTransform == _Transform())
		{
			isInput = true;
		}
		else
		{
			isInput = false;
		}
	}

	/// <summary>
	/// <b>Internal use only.</b>
	/// </summary>
	void OnEnable()
	{
		// Drops any drag in progress so re-enabling starts from a centred stick.
		isDrag = false;
		isMousePosLast = false;
		mousePosLast = new Vector3();
		deltaDrag = new Vector2();
	}
}
