/*
 * A layout node for a vertical scrollbar's track: Parse tags it VScrollbarArea, runs the base
 * parse, then parses its children. While the component lives it listens for raycast hits and
 * reports a button 0 press on its own transform.
 */
using UnityEngine;
using ACCESS.Attributes;
using ACCESS.Message;

/// <summary>
/// Track of a vertical scrollbar handle; a press on it sends the world point pressed.
/// </summary>
[Group("Layout/Scrollbars/VScrollbar Area")]
public class AccessVScrollbarAreaScript : AccessLayoutScript
{
	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.VScrollbarArea;
		base.Parse(_parent, doParent);

		ParseChildren();
	}

	private void Start()
	{
		Manager.MessageRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
	}

	private void OnDestroy()
	{
		Manager.MessageUnRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
	}

	private void OnRaycast(RaycastHit hit, Transform hitedTransform)
	{
		if(hitedTransform == _Transform() && AccessInputManager.GetMouseButtonDown(0))
		{
			// The world hit point loses its z when cast to Vector2.
			Manager.MessageCall(this, MessageName.Access_GUILayout_VScrollbarAreaClick, this, (Vector2)hit.point);
		}
	}
}
