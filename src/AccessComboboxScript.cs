/*
 * A layout element typed as Combobox that lays out its own children after its own rect.
 */
using UnityEngine;
using ACCESS.Attributes;

[Group("Layout/Combobox")]
public class AccessComboboxScript : AccessLayoutScript
{
	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.Combobox;
		base.Parse(_parent, doParent);

		ParseChildren();
	}
}
