using UnityEngine;
using ACCESS.Attributes;
using ACCESS.Message;

/// <summary>
/// Root of the layout: its rect is the whole screen. It lays out the tree below it in Start and,
/// at the start of every Update, sends what the pointer ray hits, so it must come before the
/// elements in the update order (created first, or early in the script execution order).
/// </summary>
[Group("Layout/GUI")]
public class AccessGUIScript : AccessLayoutScript
{
	public Camera guiCamera;
	public bool enableLayouting = true;
	public bool renderRects;
	public AccessAtlasesScript atlases;

	public Vector2 ratioScreenToWorld
	{
		get
		{
			float z = _Transform().position.z;
			Vector3 p0 = guiCamera.ScreenToWorldPoint(new Vector3(0, 0, z));
			Vector3 p1 = guiCamera.ScreenToWorldPoint(new Vector3(1, 1, z));
			return new Vector2(p1.x - p0.x, p1.y - p0.y);
		}
	}

	public Vector2 ScreenSize
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}

	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.GUI;
		rect = new Rect(0, 0, Screen.width, Screen.height);
		ParseChildren();
	}

	private void Start()
	{
		guiScript = this;
		Recreate();
	}

	private void Update()
	{
		Vector3 mousePos = AccessInputManager.mousePosition;
		Vector3 origin = guiCamera.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, 0));
		Vector3 direction = guiCamera.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, 1)) - origin;
		RaycastHit hit;
		if(Physics.Raycast(origin, direction, out hit, float.PositiveInfinity))
		{
			Manager.MessageCall(this, "AGUI_OnSomethingRaycasted", hit, hit.collider.transform);
		}

		if(AccessInputManager.GetMouseButtonUp(0))
		{
			Manager.MessageCall(this, "OnDragStop");
		}
	}
}
