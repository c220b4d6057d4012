using UnityEngine;
using ACCESS.Attributes;

/// <summary>
/// The visible window of a scroll view; its scroll area moves behind it.
/// </summary>
[Group("Layout/ScrollPanel")]
public class AccessScrollPanelScript : AccessLayoutScript
{
	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.ScrollPanel;
		// The wheel and the list items find the panel by raycast.
		addCollider = true;
		base.Parse(_parent, doParent);

		ParseChildren();
	}

	/// <summary>
	/// pos 0..1 spans the area's range: y = 1 puts its top at the panel's top, y = 0 its bottom at
	/// the panel's bottom.
	/// </summary>
	public void ScrollToPos(Vector2 pos)
	{
		AccessScrollAreaScript area = GetComponentInChildren<AccessScrollAreaScript>();
		Transform areaTransform = area._Transform();
		float ratio = guiScript.ratioScreenToWorld.y;
		float y = ((0.5f - pos.y) * (area.rect.height - rect.height) + 0.5f * area.pivot.y * area.rect.height) * ratio;
		areaTransform.localPosition = new Vector3(areaTransform.localPosition.x, y, areaTransform.localPosition.z);
	}
}
