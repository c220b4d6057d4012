/*
 * Demo listener that nudges obj along x by 0.01 per step while the left or right demo button is
 * held, with key-repeat timing. Start registers the down, held and up handlers for each button:
 * down moves once and stamps the time, held repeats on a timer, and up resets the repeat flag.
 */
using UnityEngine;
using ACCESS.Message;

public class TestButton : MonoBehaviour
{
	//-- Editable In Inspector --

	public GameObject obj;
	
	private float timeButton;
	private bool isRepeat;
	/// <summary>
	/// The first repeat waits 0.3 s after the press; later repeats come every 0.03 s.
	/// </summary>
	private float timeStartRepeat = 0.3f;
	private float timeRepeat = 0.03f;

	//--------------------------------------------
	//-- Message Listeners
	//--------------------------------------------
	
	//-- Onclick Methods
	
	private void OnLeft()
	{
		Vector3 v = obj.transform.position;
		v.x -= 0.01f;
		obj.transform.position = v;
	}
	
	private void OnRight()
	{
		Vector3 v = obj.transform.position;
		v.x += 0.01f;
		obj.transform.position = v;
	}
	
	private void OnLButtonDown(AccessButtonBaseScript button)
	{
		timeButton = Time.time;
		OnLeft();
	}
	
	private void OnLButton(AccessButtonBaseScript button)
	{
		float dt = Time.time - timeButton;
		// For example, pressed at t=1.0: no further move until t≥1.3, then isRepeat is set and
		// moves follow at t≥1.33, 1.36 and so on, at most one per call.
		if (isRepeat && dt >= timeRepeat || !isRepeat && dt >= timeStartRepeat)
		{
			isRepeat = true;
			timeButton = Time.time;
			OnLeft();
		}
	}

	private void OnLButtonUp(AccessButtonBaseScript button)
	{
		isRepeat = false;
	}

	private void OnRButtonDown(AccessButtonBaseScript button)
	{
		timeButton = Time.time;
		OnRight();
	}
	
	/// <summary>
	/// Both buttons share timeButton and isRepeat, so the right button repeats with the same timing
	/// as the left.
	/// </summary>
	private void OnRButton(AccessButtonBaseScript button)
	{
		float dt = Time.time - timeButton;
		if (isRepeat && dt >= timeRepeat || !isRepeat && dt >= timeStartRepeat)
		{
			isRepeat = true;
			timeButton = Time.time;
			OnRight();
		}
	}
	
	private void OnRButtonUp(AccessButtonBaseScript button)
	{
		isRepeat = false;
	}
	
	//--------------------------------------------
	//-- MonoBehaviour Methods
	//--------------------------------------------
	
	void Start()
	{	
		Manager.MessageRegister(this, MessageName.Demo_Button_LButtonDown, OnLButtonDown);
		Manager.MessageRegister(this, MessageName.Demo_Button_LButtonUp, OnLButtonUp);
		Manager.MessageRegister(this, MessageName.Demo_Button_LButton, OnLButton);
		Manager.MessageRegister(this, MessageName.Demo_Button_RButtonDown, OnRButtonDown);
		Manager.MessageRegister(this, MessageName.Demo_Button_RButtonUp, OnRButtonUp);
		Manager.MessageRegister(this, MessageName.Demo_Button_RButton, OnRButton);
	}

	void Update()
	{
			
	}
}
