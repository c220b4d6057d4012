/*
 * Demo that keeps the boxes in objs in step with a list selection: the selected box is scaled to
 * 0.4 and the rest to 0.3. Start applies the scales from the list's current selection, the list's
 * selection messages reapply them, and a left press whose raycast hits a box scales the boxes and
 * writes that index back to list.Selection.
 */
using UnityEngine;
using ACCESS.Event;
using ACCESS.Message;

public class TestList : MonoBehaviour
{
	public AccessListScript list;

	public GameObject[] objs = new GameObject[8];

	//--------------------------------------------
	//-- Message Listeners
	//--------------------------------------------
	
	//-- Onclick Methods
	
	private void OnBoxesSelChanged(AccessListScript list) 
	{
		for (int i = 0; i < objs.Length; i++)
		{
			GameObject obj = objs[i];
			// A Selection outside 0 to objs.Length-1 leaves every box at 0.3.
			if (i == list.Selection)
			{
				obj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			}
			else
			{
				obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			}
		}
	}
	
	private void OnRaycast(RaycastHit hit, Transform hitedTransform) 
	{
		if(!Input.GetMouseButtonDown(0)) return;
		
		// -1 marks a hit on none of the boxes, so presses elsewhere leave the selection unchanged.
		int index = -1;
		for (int i = 0; i < objs.Length; i++)
		{
			GameObject obj = objs[i];
			if (hitedTransform == obj.transform)
			{
				index = i;
				break;
			}
		}
		if (index != -1)
		{
			for (int i = 0; i < objs.Length; i++)
			{
				GameObject obj = objs[i];
				if (i == index)
				{
					obj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				}
				else
				{
					obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
				}
			}
			list.Selection = index;
		}
	}

	//--------------------------------------------
	//-- MonoBehaviour Methods
	//--------------------------------------------
	
	void Start()
	{	
		for (int i = 0; i < objs.Length; i++)
		{
			GameObject obj = objs[i];
			if (i == list.Selection)
			{
				obj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			}
			else
			{
				obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			}
		}
		Manager.MessageRegister(this, MessageName.Demo_List_BoxSelChanged, OnBoxesSelChanged);
		Manager.MessageRegister(this, MessageName.Demo_List_BoxSelSet, OnBoxesSelChanged);
		Manager.MessageRegister<RaycastHit, Transform>(this, "AGUI_OnSomethingRaycasted", OnRaycast);
	}

	void Update()
	{
			
	}
}
