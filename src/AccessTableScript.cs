/*
 * A layout element typed as Table that lays out its own children after its own rect.
 */
using UnityEngine;
using ACCESS.Attributes;

[Group("Layout/Table")]
public class AccessTableScript : AccessLayoutScript
{
	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.Table;
		base.Parse(_parent, doParent);

		ParseChildren();
	}
}
