/*
 * Drives one selectable list entry. Init finds the enclosing scroll panel and list, and a combobox
 * when the list sits directly under one, then subscribes to raycast, item and selection messages.
 * While the pointer is held, Update broadcasts "ListItem" with this item, so every item sets isOn
 * according to whether it is the sender, and the sender writes its index into list.activeSel; the
 * list commits that choice on mouse-up. OnListSelSet instead syncs isOn with a selection set
 * through code.
 */
using UnityEngine;
using ACCESS.FSM;
using ACCESS.Message;
using ACCESS.Attributes;

[Group("Layout/ListItem")]
public class AccessListItemScript : AccessStyleScript
{
	private AccessListScript list;
	private AccessScrollPanelScript scrollPanel;
	private AccessComboboxScript combobox;
	private bool isInput;
	
    internal int index = -1;

	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
        type = AccessLayoutType.ListItem;

        base.Parse(_parent, doParent: true);

		textScript = _Transform().GetComponentInChildren<AccessTextScript>();

		ParseChildren();
	}

	public override void Init()
	{
		// Requires a ScrollPanel ancestor which itself has a List ancestor; otherwise the casts
		// fail or scrollPanel is null.
		scrollPanel = (AccessScrollPanelScript)FindParentOfType(AccessLayoutType.ScrollPanel);
        list = (AccessListScript)scrollPanel.FindParentOfType(AccessLayoutType.List);

        if(list.parent.type == AccessLayoutType.Combobox)
            combobox = (AccessComboboxScript)list.parent;
		
		if(_Collider(false))
		{
			Manager.MessageRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
			Manager.MessageRegister<AccessListItemScript>(this, "ListItem", OnListItem);
		}
		else
		{
			isInput = true;
		}
		
        Manager.MessageRegister<AccessListScript>(this, list.selSetMessageName, OnListSelSet);
	}
	
	private void Start()
	{
		Init();
	}

	private void Update()
	{
		if(usingFsm && !FSMCore.IsAnyStateActive(fsmStates))
		{
			return;
		}

		// Pressing the mouse anywhere marks the list as pressed, and while the button is held this
		// item shows as active and broadcasts itself. Once _Collider(false) is truthy, input
		// handling stops until a raycast through the scroll panel turns it back on.
		if(isInput)
		{
			if(AccessInputManager.GetMouseButtonDown(0))
				list.isPressed = true;
			
			if(list.isPressed && AccessInputManager.GetMouseButton(0))
			{
				State = isOn ? AccessStyleState.ON_ACTIVE : AccessStyleState.ACTIVE;
				Manager.MessageCall(this, "ListItem", this);
			}
			else if(_Collider(false))
			{
				State = isOn ? AccessStyleState.ON_HOVER : AccessStyleState.HOVER;
			}
			else
			{
				State = isOn ? AccessStyleState.ON_NORMAL : AccessStyleState.NORMAL;
			}

			if(_Collider(false))
	    		isInput = false;
		}
		else
		{
			State = isOn ? AccessStyleState.ON_NORMAL : AccessStyleState.NORMAL;
		}
	}

	private void OnDestroy()
	{
		if(_Collider(false))
		{
	        Manager.MessageUnRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
			Manager.MessageUnRegister<AccessListItemScript>(this, "ListItem", OnListItem);
		}
		
        Manager.MessageUnRegister<AccessListScript>(this, list.selSetMessageName, OnListSelSet);
    }
	
	private void OnRaycast(RaycastHit hit, Transform hitedTransform)
	{
		if(hitedTransform == _Transform())
		{
			RaycastHit outerCollHit;
			// Casts back along the surface normal from the hit point to find what lies behind the
			// item. The hit is forwarded only when it lands on the scroll panel, the combobox, or
			// a direct child of the combobox.
			bool isOuterCollided = Physics.Raycast(hit.point, -hit.normal, out outerCollHit, float.PositiveInfinity);
			if(isOuterCollided)
			{
				AccessLayoutScript outerLayout = outerCollHit.collider.GetComponent<AccessLayoutScript>();
				if(outerLayout == scrollPanel || (combobox != null && (outerLayout == combobox || outerLayout != null && outerLayout.parent == combobox)))
				{
					if(outerLayout == scrollPanel)
						isInput = true;

					Manager.MessageCall(this, "AGUI_OnSomethingRaycasted", outerCollHit, outerCollHit.collider.transform);
				}
			}
		}
	}

	private void OnListItem(AccessListItemScript listItem)
	{
		if(listItem == this)
		{
			isOn = true;
            list.activeSel = index;
		}
		else
		{
			isOn = false;
		}
	}

	/// <summary>
	/// Matches the list's committed sel; activeSel is not changed here.
	/// </summary>
	private void OnListSelSet(AccessListScript list)
	{
        if(index == list.sel)
		{
			isOn = true;
		}
		else
		{
			isOn = false;
		}
	}
}
