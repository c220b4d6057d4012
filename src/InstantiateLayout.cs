/*
 * Spawns one copy of the assigned layout prefab when the scene starts, at the prefab's own
 * position and rotation.
 */
using UnityEngine;

public class InstantiateLayout : MonoBehaviour
{
	public GameObject layoutPrefab;
	
	//--------------------------------------------
	//-- MonoBehaviour Methods
	//--------------------------------------------
	
	void Start()
	{	
		Instantiate(layoutPrefab);
	}
}
