/*
 * A checkbox that flips isChecked when a press and its release both land on its own collider, then
 * sends itself under changedMessageName. Hits arrive through the "AGUI_OnSomethingRaycasted"
 * message, and the FSM gate applies only while usingFsm is set.
 */
using UnityEngine;
using ACCESS.Attributes;
using ACCESS.Message;

/// <summary>
/// A click (press and release on its collider) flips isChecked and sends the checkbox.
/// </summary>
[Group("Layout/Checkbox")]
public class AccessCheckboxScript : AccessLayoutScript
{
	public bool isChecked;
	public MessageName changedMessageName;

	private bool isPressed;

	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.Checkbox;
		base.Parse(_parent, doParent);

		ParseChildren();
	}

	private void Start()
	{
		Manager.MessageRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
	}

	/// <summary>
	/// LateUpdate runs after the raycast message sent from an Update, so in the release frame
	/// OnRaycast still sees isPressed and can toggle before this clears it.
	/// </summary>
	private void LateUpdate()
	{
		// A release anywhere ends the press.
		if(AccessInputManager.GetMouseButtonUp(0))
		{
			isPressed = false;
		}
	}

	private void OnDestroy()
	{
		Manager.MessageUnRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
	}

	private void OnRaycast(RaycastHit hit, Transform hitedTransform)
	{
		// A frame whose ray hits nothing sends no message, so a release off every collider is
		// cleared only in LateUpdate.
		if(hitedTransform != _Transform() || usingFsm && !ACCESS.FSM.FSMCore.IsAnyStateActive(fsmStates))
		{
			return;
		}

		if(AccessInputManager.GetMouseButtonDown(0))
		{
			isPressed = true;
		}
		else if(isPressed && AccessInputManager.GetMouseButtonUp(0))
		{
			isPressed = false;
			isChecked = !isChecked;
			Manager.MessageCall(this, changedMessageName, this);
		}
	}
}
