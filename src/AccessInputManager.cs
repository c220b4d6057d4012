using UnityEngine;

/// <summary>
/// Pointer input of the ACCESS GUI: the mouse, which on touch devices the engine drives from the
/// first touch. The held state is kept from the down and up events; AccessGUIScript feeds it every
/// frame.
/// </summary>
public static class AccessInputManager
{
	private static bool[] held = new bool[3];
	private static int lastFrame = -1;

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
		Update();
		return held[button];
	}

	internal static void Update()
	{
		int frame = Time.renderedFrameCount;
		if(frame == lastFrame)
		{
			return;
		}

		for(int b = 0; b < held.Length; b++)
		{
			held[b] = (held[b] || Input.GetMouseButtonDown(b)) && !Input.GetMouseButtonUp(b);
		}
		lastFrame = frame;
	}
}
