/*
 * Layout node for a vertical scrollbar: parsing reports a hierarchy error unless the parent is a
 * scroll view, sets its type, then parses base data and its children.
 */
using UnityEngine;
using ACCESS;
using ACCESS.Attributes;
using ACCESS.Message;

[Group("Layout/Scrollbars/VScrollbar")]
public class AccessVScrollbarScript : AccessLayoutScript {
    public AccessVScrollbarScript() {}
	
    public override void Parse(AccessLayoutScript _parent, bool doParent = true) {
        if (_parent.type != AccessLayoutType.ScrollView) {
            HandleHierarchyError(AccessLayoutType.ScrollView);
        }

        type = AccessLayoutType.VScrollbar;
        base.Parse(_parent, doParent);

        ParseChildren();
    }
}
