/*
 * A list shown as rows built from the items strings. Parse sizes the list to show at most
 * numItemsShown rows, destroys or instantiates row prefabs until their count equals items.Count,
 * and gives each row its index, text and on-state. It then parses the children and clips the rows
 * to the scroll panel. While the pointer is held, items write activeSel; Update commits it to sel
 * on mouse-up and sends selChangedMessageName. The Selection setter changes sel directly and sends
 * selSetMessageName, which items use to refresh isOn.
 */
using UnityEngine;
using System.Collections.Generic;
using ACCESS.Message;
using ACCESS.Attributes;

[Group("Layout/List")]
public class AccessListScript : AccessStyleScript
{
    public int sel;
    
	public MessageName selChangedMessageName;
	public MessageName selSetMessageName;

    public int numItemsShown;

	public GameObject listRowPrefab;

	[HideInInspector]
	public bool isEditorUnfoldList;

	[HideInInspector]
	public bool isEditorUnfoldItems;

	[HideInInspector]
	public bool isNumItemsEdited;

	[HideInInspector]
	public int numItems;

    public List<string> items = new List<string>();
	
	internal bool isPressed;
    internal int activeSel = -1;

    /// <summary>
    /// Values at or above items.Count are ignored, with no message sent.
    /// </summary>
    public int Selection
    {
        get { return sel; }
        set
        {
            if(value < items.Count)
            {
				sel = activeSel = value;
                Manager.MessageCall(this, selSetMessageName, this);
            }
        }
    }
	
	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
        AccessScrollViewScript scrollView = GetComponentInChildren<AccessScrollViewScript>();

        AccessScrollPanelScript scrollPanel = scrollView.GetComponentInChildren<AccessScrollPanelScript>();

        AccessRowScript rowPrefab = listRowPrefab.GetComponent<AccessRowScript>();

        // Height is fitted to the rows shown. Example: row height 30 and 10 items with
        // numItemsShown 4, plus 5 of top and 5 of bottom padding, gives 30 * 4 + 10 = 130. With
        // numItemsShown 0 the height is left unchanged.
        if(numItemsShown > 0)
        {
            int numItemsDisplayed = 0;
            if(items.Count > numItemsShown)
                numItemsDisplayed = numItemsShown;
            else
                numItemsDisplayed = items.Count;

            height = rowPrefab.height * numItemsDisplayed + scrollView.PaddingTop + scrollView.PaddingBottom;
        }

        type = AccessLayoutType.List;

        base.Parse(_parent, doParent: true);

        // Scroll buttons move by one row height in world units.
        scrollView.deltaScrollButtons = new Vector2(0, rowPrefab.height * guiScript.ratioScreenToWorld.y);

        // create - destroy rows (if necessary)
		AccessTableScript table = GetComponentInChildren<AccessTableScript>();
        AccessRowScript[] rows = table.GetComponentsInChildren<AccessRowScript>();
		// Extra rows are destroyed from the end, so rows 0 to items.Count - 1 remain.
		if(rows.Length > items.Count)
		{
			for(int r = rows.Length - 1; r >= items.Count; r--)
			{
				AccessRowScript row = rows[r];

				DestroyImmediate(row.gameObject);
			}
		}
		else 
		if(rows.Length < items.Count)
		{
			for(int r = rows.Length; r < items.Count; r++)
			{
				GameObject row = (GameObject)Instantiate(listRowPrefab);
				row.name = "Row" + r;
				row.transform.parent = table._Transform();
			}
		}

        // setup rows
        rows = table.GetComponentsInChildren<AccessRowScript>();
		for(int r = 0; r < rows.Length; r++)
		{
			AccessRowScript row = rows[r];
			AccessListItemScript item = row.GetComponentInChildren<AccessListItemScript>();
            AccessTextScript text = item.GetComponentInChildren<AccessTextScript>();
			
            item.index = r;

            if(r == sel)
			{
				item.isOn = true;
			}
			else
			{
				item.isOn = false;
			}

			text.text = items[r];
		}

		ParseChildren();
		
		// Runs after ParseChildren, so the rects computed in that pass are used for culling.
		for(int r = 0; r < rows.Length; r++)
		{
			AccessRowScript row = rows[r];
			AccessListItemScript item = row.GetComponentInChildren<AccessListItemScript>();
			
			item.SetCull(scrollPanel.rect, new Vector4(0, 10, 0, 10));
		}
	}
	
	private void Update()
	{
		if(usingFsm && !ACCESS.FSM.FSMCore.IsAnyStateActive(fsmStates))
		{
			return;
		}

		// A selection is committed only on release after a press that began over this list's
		// items, and the message is sent only when the choice changed.
		if(AccessInputManager.GetMouseButtonUp(0) && isPressed)
		{
			isPressed = false;
            if(activeSel != sel)
			{
                sel = activeSel;
				Manager.MessageCall(this, selChangedMessageName, this);
			}
		}
	}
	
    /// <summary>
    /// Each edit rebuilds the whole list through Recreate; EditItem throws for an index outside the
    /// list.
    /// </summary>
    public void AddItem(string text)
    {
		items.Add(text);
		Recreate();
	}
	
	public void EditItem(int index, string text)
    {
		items[index] = text;
		Recreate();
	}

    public void ScrollToItem(int index)
    {
        AccessScrollPanelScript scrollPanel = GetComponentInChildren<AccessScrollPanelScript>();

        Vector2 pos = new Vector2();
        // Position 1 is the top of the list: index 0 maps to 1, and the last index to 0.
        pos.y = 1 - (float)index / Mathf.Max(items.Count - 1, 1);
        scrollPanel.ScrollToPos(pos);
    }
}
