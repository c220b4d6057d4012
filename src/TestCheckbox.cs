/*
 * Demo listener that shows or hides obj's renderer to match the demo checkbox whenever its checked
 * state changes.
 */
using UnityEngine;
using ACCESS.Message;

public class TestCheckbox : MonoBehaviour
{
	//-- Editable In Inspector --

	public GameObject obj;

	//--------------------------------------------
	//-- Message Listeners
	//--------------------------------------------
	
	//-- Onclick Methods
	
	private void OnShowObjCheckChanged(AccessCheckboxScript checkbox)
	{
		// The state is copied rather than toggled, so a repeated message leaves the renderer as it
		// is.
		obj.renderer.enabled = checkbox.isChecked;
	}
	
	//--------------------------------------------
	//-- MonoBehaviour Methods
	//--------------------------------------------
	
	void Start()
	{	
		Manager.MessageRegister(this, MessageName.Demo_Checkbox_ShowObjCheckChanged, OnShowObjCheckChanged);
	}
}
