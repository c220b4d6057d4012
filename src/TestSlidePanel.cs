/*
 * Demo listener that drives slidePanel from six demo buttons: three call SwitchPage and three call
 * SetPage, with page values -1, 0 and 1. Start registers all six handlers, and each handler
 * ignores its button argument.
 */
using UnityEngine;
using ACCESS.Message;

public class TestSlidePanel : MonoBehaviour
{
	public AccessSlidePanelScript slidePanel;

	//--------------------------------------------
	//-- Message Listeners
	//--------------------------------------------
	
	//-- Onclick Methods
	
	private void OnSwitchPage1(AccessButtonBaseScript button)
	{
		// Page1 maps to -1, Page2 to 0 and Page3 to 1, so each value passed is two less than the
		// number in the message name.
		slidePanel.SwitchPage(-1);
	}
	
	private void OnSwitchPage2(AccessButtonBaseScript button)
	{
		slidePanel.SwitchPage(0);
	}
	
	private void OnSwitchPage3(AccessButtonBaseScript button)
	{
		slidePanel.SwitchPage(1);
	}
	
	private void OnSetPage1(AccessButtonBaseScript button)
	{
		slidePanel.SetPage(-1);
	}
	
	private void OnSetPage2(AccessButtonBaseScript button)
	{
		slidePanel.SetPage(0);
	}
	
	private void OnSetPage3(AccessButtonBaseScript button)
	{
		slidePanel.SetPage(1);
	}

	//--------------------------------------------
	//-- MonoBehaviour Methods
	//--------------------------------------------
	
	void Start()
	{	
		Manager.MessageRegister(this, MessageName.Demo_SlidePanel_SwitchPage1, OnSwitchPage1);
		Manager.MessageRegister(this, MessageName.Demo_SlidePanel_SwitchPage2, OnSwitchPage2);
		Manager.MessageRegister(this, MessageName.Demo_SlidePanel_SwitchPage3, OnSwitchPage3);
		Manager.MessageRegister(this, MessageName.Demo_SlidePanel_SetPage1, OnSetPage1);
		Manager.MessageRegister(this, MessageName.Demo_SlidePanel_SetPage2, OnSetPage2);
		Manager.MessageRegister(this, MessageName.Demo_SlidePanel_SetPage3, OnSetPage3);
	}
}
