using UnityEngine;
using ACCESS.Attributes;
using ACCESS.Message;

/// <summary>
/// A button pressed by a raycast hit on its collider; it sends itself once on press, every frame
/// while held and once on release, wherever the mouse is released.
/// </summary>
[Group("Layout/Button")]
public class AccessButtonBaseScript : AccessLayoutScript
{
	public MessageName downMessageName;
	public MessageName messageName;
	public MessageName upMessageName;

	private bool isPressed;

	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		// Subclasses set their own type and parse their own children.
		if(GetType() != typeof(AccessButtonBaseScript))
		{
			base.Parse(_parent, doParent);
			return;
		}

		type = AccessLayoutType.Button;
		base.Parse(_parent, doParent);

		ParseChildren();
	}

	private void Start()
	{
		Manager.MessageRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
	}

	private void Update()
	{
		if(usingFsm && !ACCESS.FSM.FSMCore.IsAnyStateActive(fsmStates))
		{
			return;
		}

		if(!isPressed)
		{
			return;
		}

		if(AccessInputManager.GetMouseButton(0))
		{
			Manager.MessageCall(this, messageName, this);
		}
		else
		{
			isPressed = false;
			Manager.MessageCall(this, upMessageName, this);
		}
	}

	private void OnDestroy()
	{
		Manager.MessageUnRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
	}

	private void OnRaycast(RaycastHit hit, Transform hitedTransform)
	{
		if(usingFsm && !ACCESS.FSM.FSMCore.IsAnyStateActive(fsmStates))
		{
			return;
		}

		if(hitedTransform == _Transform() && !isPressed && AccessInputManager.GetMouseButtonDown(0))
		{
			isPressed = true;
			Manager.MessageCall(this, downMessageName, this);
		}
	}
}
