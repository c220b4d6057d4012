using UnityEngine;
using ACCESS.Attributes;

/// <summary>
/// A scroll panel (the window) over a scroll area (the content), with optional scrollbars.
/// </summary>
[Group("Layout/ScrollView")]
public class AccessScrollViewScript : AccessLayoutScript
{
	public Vector2 deltaScrollButtons;

	public AccessScrollPanelScript scrollPanel;
	public AccessScrollAreaScript scrollArea;

	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.ScrollView;
		base.Parse(_parent, doParent);

		// The scrollbars size their handles from the panel and area, so these are laid out first.
		scrollPanel = GetComponentInChildren<AccessScrollPanelScript>();
		scrollArea = scrollPanel.GetComponentInChildren<AccessScrollAreaScript>();
		scrollPanel.guiScript = guiScript;
		scrollPanel.Parse(this);

		ParseChildren();
	}
}
