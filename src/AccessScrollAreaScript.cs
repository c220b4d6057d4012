using UnityEngine;
using ACCESS.Attributes;

/// <summary>
/// The content of a scroll view, scrolled by its local position inside the scroll panel.
/// </summary>
[Group("Layout/ScrollArea")]
public class AccessScrollAreaScript : AccessLayoutScript
{
	public bool isSizeFromContent;

	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.ScrollArea;
		base.Parse(_parent, doParent);

		ParseChildren();

		// Keeps the top edge and reaches down to the lowest element inside.
		if(isSizeFromContent)
		{
			rect.yMin = ContentBottom(this, rect.yMax);
		}
	}

	private static float ContentBottom(AccessLayoutScript layout, float yMin)
	{
		foreach(var child in layout.children)
		{
			yMin = ContentBottom(child, Mathf.Min(yMin, child.rect.yMin));
		}

		return yMin;
	}
}
