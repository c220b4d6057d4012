/*
 * Button layout node: parsing sets its type to VScrollbarUButton before base parsing, then parses
 * its children.
 */
using UnityEngine;
using ACCESS;
using ACCESS.Attributes;
using ACCESS.Message;

[Group("Layout/Scrollbars/VScrollbar UButton")]
public class AccessVScrollbarUButtonScript : AccessButtonBaseScript {
    public AccessVScrollbarUButtonScript() {}
	
    public override void Parse(AccessLayoutScript _parent, bool doParent = true) {
        // Lack of checking parent type is intentional

        type = AccessLayoutType.VScrollbarUButton;
        base.Parse(_parent, doParent);
        
        ParseChildren();
    }
}
