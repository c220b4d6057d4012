/*
 * Plain container that tags itself Panel, lays itself out, then parses its children.
 */
using UnityEngine;
using ACCESS.Attributes;

[Group("Layout/Panel")]
public class AccessPanelScript : AccessLayoutScript
{
	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.Panel;
		
		base.Parse(_parent, doParent: true);
		
		ParseChildren();
	}
}
