/*
 * Lays out a label whose text child sits either directly under the label or inside a scroll view
 * made from a prefab. Parse finds the text, creates or reuses the scroll view when scrolling is on
 * and moves the text into its scroll area, or otherwise moves the text back and destroys any
 * scroll view. After the children are parsed, the scroll button step is set to one font line in
 * world units.
 */
using UnityEngine;
using ACCESS.Attributes;

/// <summary>
/// Label script.
/// </summary>
[Group("Text/Label")]
public class AccessLabelScript : AccessStyleScript
{
	public bool isScroll;

	public GameObject scrollViewPrefab;
	/// <summary>
	/// <b>Editor only.</b>
	/// </summary>
	[HideInInspector]
	public bool isEditorUnfoldLabel;

	public AccessLabelScript()
	{
		
	}

	/// <summary>
	/// Parse the specified _parent and doParent.
	/// </summary>
	/// <param name='_parent'>
	/// _parent.
	/// </param>
	/// <param name='doParent'>
	/// Do parent.
	/// </param>
	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.Label;
		base.Parse(_parent, doParent);
		textScript = _Transform().GetComponentInChildren<AccessTextScript>();

		// Looked up before any reparenting, so a scroll view left by an earlier Parse is reused
		// rather than duplicated.
		AccessScrollViewScript scrollViewScript = _Transform().GetComponentInChildren<AccessScrollViewScript>();

		if (isScroll)
		{
			if (scrollViewScript == null)
			{
				// The prefab must contain an AccessScrollViewScript with an AccessScrollAreaScript
				// below it.
				GameObject g = (GameObject)Instantiate(scrollViewPrefab);
				g.transform.parent = _Transform();
				scrollViewScript = g.GetComponent<AccessScrollViewScript>();
			}
			scrollViewScript.fill = Fill.ALL;
			AccessScrollAreaScript scrollAreaScript = scrollViewScript._Transform().GetComponentInChildren<AccessScrollAreaScript>();
			scrollAreaScript.fill = Fill.ALL;
			scrollAreaScript.isSizeFromContent = true;
			textScript._Transform().parent = scrollAreaScript._Transform();
		}
		else
		{
			// The text is moved out first so it survives destroying the scroll view.
			textScript._Transform().parent = _Transform();
			if (scrollViewScript != null)
			{
				DestroyImmediate(scrollViewScript.gameObject);
				scrollViewScript = null;
			}
		}

		ParseChildren();
		if (scrollViewScript != null && textScript.Font != null)
		{
			// A line height of 32 with a ratio of 0.01 gives a step of 0.32 on each axis.
			scrollViewScript.deltaScrollButtons = new Vector2(textScript.Font.info.Common.LineHeight * guiScript.ratioScreenToWorld.x, textScript.Font.info.Common.LineHeight * guiScript.ratioScreenToWorld.y);
		}
	}
}
