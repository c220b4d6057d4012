/*
 * Parse lays out the area and its pages by hand. The area is shifted left by posX panel widths,
 * and page i is shifted right by (posXMin + i) widths. SetPage jumps to a position at once.
 * SwitchPage only sets the target, and Update then slides toward it. AddPage instantiates
 * pagePrefab, inserts the page into the pages list and calls Recreate. The pages list keeps its
 * order across Parse calls.
 */
using UnityEngine;
using System.Collections.Generic;
using ACCESS.Attributes;

/// <summary>
/// Pages side by side in an area (the first layout child), one panel width apart, at positions
/// posXMin..posXMax in the order of the area's children; the area moves to show a page.
/// </summary>
[Group("Layout/SlidePanel")]
public class AccessSlidePanelScript : AccessLayoutScript
{
	public int posXMin;
	public int posXMax;
	public GameObject pagePrefab;
	private float switchTime = 0.3f;

	private AccessLayoutScript area;
	private List<AccessLayoutScript> pages = new List<AccessLayoutScript>();
	private float posX;
	private int posXTarget;

	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.SlidePanel;
		base.Parse(_parent, doParent);

		children.Clear();
		foreach(Transform child in _Transform())
		{
			area = child.GetComponent<AccessLayoutScript>();
			if(area)
			{
				break;
			}
		}

		area.guiScript = guiScript;
		area.Parse(this);
		area.type = AccessLayoutType.SlidePanelArea;
		area.rect.x -= posX * rect.width;

		// Pages added by AddPage are already in place; others join at the end.
		foreach(Transform child in area._Transform())
		{
			AccessLayoutScript page = child.GetComponent<AccessLayoutScript>();
			if(page && !pages.Contains(page))
			{
				pages.Add(page);
			}
		}

		// For example, posXMin = -1 with 3 pages gives posXMax = 1.
		posXMax = posXMin + pages.Count - 1;
		area.children.Clear();
		for(int i = 0; i < pages.Count; i++)
		{
			AccessLayoutScript page = pages[i];
			page.guiScript = guiScript;
			page.Parse(area);
			page.type = AccessLayoutType.SlidePage;
			// With a panel width of 400 and posXMin = -1, page 0 moves by -400 and page 2 by +400.
			page.rect.x += (posXMin + i) * rect.width;
			page.ParseChildren();
		}
	}

	public void SetPage(int pos)
	{
		posXTarget = pos;
		posX = pos;
		SetAreaPos();
	}

	public void SwitchPage(int pos)
	{
		posXTarget = pos;
	}

	public void AddPage(int pos)
	{
		AccessLayoutScript page = ((GameObject)Instantiate(pagePrefab)).GetComponent<AccessLayoutScript>();
		page._Transform().parent = area._Transform();
		// A pos below posXMin makes the page the first one, and posXMin becomes pos.
		if(pos < posXMin)
		{
			posXMin = pos;
			pages.Insert(0, page);
		}
		else
		{
			// For example, with posXMin = 0 and pos = 2, the page goes in at index 2.
			pages.Insert(pos - posXMin, page);
		}

		Recreate();
	}

	private void Update()
	{
		if(usingFsm && !ACCESS.FSM.FSMCore.IsAnyStateActive(fsmStates))
		{
			return;
		}

		if(posX != posXTarget)
		{
			// The area moves one page per switchTime seconds; at 60 fps this is about 18 frames.
			float step = Time.deltaTime / switchTime;
			posX = posX < posXTarget ? Mathf.Min(posX + step, posXTarget) : Mathf.Max(posX - step, posXTarget);
			SetAreaPos();
		}
	}

	private void SetAreaPos()
	{
		Transform t = area._Transform();
		// The value is converted from screen pixels to world units, and its sign moves the area
		// left as posX grows.
		t.localPosition = new Vector3(-posX * rect.width * guiScript.ratioScreenToWorld.x, t.localPosition.y, t.localPosition.z);
	}
}
