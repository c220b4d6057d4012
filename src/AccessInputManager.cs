using UnityEngine;

/// <summary>
/// Pointer input of the ACCESS GUI: the mouse, which on touch devices the engine drives from the
/// first touch.
/// </summary>
public static class AccessInputManager
{
	public static Vector3 mousePosition
	{
		get { return Input.mousePosition; }
	}

	public static bool GetMouseButtonDown(int button)
	{
		return Input.GetMouseButtonDown(button);
	}

	public static bool GetMouseButtonUp(int button)
	{
		return Input.GetMouseButtonUp(button);
	}

	public static bool GetMouseButton(int button)
	{
		return Input.GetMouseButton(button);
	}
}
