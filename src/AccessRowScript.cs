using UnityEngine;
using ACCESS.Attributes;

/// <summary>
/// A table row; rows stack downward in the order they are parsed.
/// </summary>
[Group("Layout/Row")]
public class AccessRowScript : AccessLayoutScript
{
	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.Row;
		base.Parse(_parent, doParent);

		foreach(var row in parent.children)
		{
			if(row == this)
			{
				break;
			}

			rect.y -= row.rect.height;
		}

		ParseChildren();
	}
}
