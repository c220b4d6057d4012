using UnityEngine;
using ACCESS.Event;
using ACCESS.Message;

public class TestSlidePanelAddPage : MonoBehaviour
{
	public AccessSlidePanelScript slidePanel;

	//--------------------------------------------
	//-- Message Listeners
	//--------------------------------------------
	
	//-- Onclick Methods
	
	private void OnAddPageFront(AccessButtonBaseScript button)
	{
		// The new page goes one position past the current maximum, and the one in OnAddPageBack goes
		// one before the minimum, so repeated presses keep growing the range outward without
		// collisions.
		slidePanel.AddPage(slidePanel.posXMax + 1);
	}
	
	private void OnAddPageBack(AccessButtonBaseScript button)
	{
		slidePanel.AddPage(slidePanel.posXMin - 1);
	}
	
	private void OnRecreate(AccessButtonBaseScript button)
	{
		slidePanel.Recreate();
	}

	//--------------------------------------------
	//-- MonoBehaviour Methods
	//--------------------------------------------
	
	void Start()
	{	
		Manager.MessageRegister(this, MessageName.Demo_SlidePanelAddPage_AddFront, OnAddPageFront);
		Manager.MessageRegister(this, MessageName.Demo_SlidePanelAddPage_AddBack, OnAddPageBack);
		Manager.MessageRegister(this, MessageName.Demo_SlidePanelAddPage_Recreate, OnRecreate);
	}
}
