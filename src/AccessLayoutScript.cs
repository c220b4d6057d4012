/*
 * Lays out a tree of GUI nodes in screen space, then places, draws and makes clickable each node
 * in the world through the GUI camera. Parse links a node to its parent and computes its rect from
 * the parent's rect, or from the screen size at the root, using pixel or percent size, alignment,
 * fill, padding and spacing. ParseChildren parses each active child, so a parent's rect exists
 * before its children read it. CreateContent then moves the transform, builds a quad mesh and
 * updates the collider, and Init is a per-type hook; CreateContentChildren and InitChildren run
 * each phase depth-first. Recreate runs parse, content and init in that order.
 */
using UnityEngine;
using System.Collections.Generic;
using ACCESS.Attributes;

[Group("Layout/Layout")]
public class AccessLayoutScript : AccessEventHandler
{
	/// <summary>
	/// PIXELS values are used as given; PERCENTS values are hundredths of a reference size, which
	/// is the parent rect for size and spacing and this node's unpadded rect for padding.
	/// </summary>
	public enum Units
	{
		PIXELS,
		PERCENTS
	}

	public enum AlignHorizontal
	{
		LEFT,
		CENTER,
		RIGHT
	}

	public enum AlignVertical
	{
		TOP,
		CENTER,
		BOTTOM
	}

	/// <summary>
	/// ALL, X or Y make the rect take the parent's full extent on those axes, ignoring width,
	/// height and alignment there.
	/// </summary>
	public enum Fill
	{
		NONE,
		ALL,
		X,
		Y
	}

	public Material material;
	public bool addCollider;
	public float width;
	public Units widthUnits;
	public float height;
	public Units heightUnits;
	public AlignHorizontal alignHorizontal;
	public AlignVertical alignVertical;
	public float padding;
	public Units paddingUnits;
	public float paddingLeft;
	public Units paddingLeftUnits;
	public float paddingRight;
	public Units paddingRightUnits;
	public float paddingTop;
	public Units paddingTopUnits;
	public float paddingBottom;
	public Units paddingBottomUnits;
	public float spacing;
	public Units spacingUnits;
	public float spacingLeft;
	public Units spacingLeftUnits;
	public float spacingRight;
	public Units spacingRightUnits;
	public float spacingTop;
	public Units spacingTopUnits;
	public float spacingBottom;
	public Units spacingBottomUnits;
	public Fill fill;
	public bool isFreeTransform;
	/// <summary>
	/// Offset from the rect center in half-extents: (1, 1) puts the transform at the top-right
	/// corner and (-1, -1) at the bottom-left, while the mesh is shifted back so it still covers
	/// the rect.
	/// </summary>
	public Vector2 pivot = new Vector2(0, 0);
	/// <summary>
	/// SetTransform sets a child's local z to -0.001 times this value, placing it in front of its
	/// parent.
	/// </summary>
	public int zOrderInc = 1;

	[HideInInspector]
	public bool isEditorUnfoldLayout;
	
	[HideInInspector]
	public bool isEditorUnfoldPadding;
	
	[HideInInspector]
	public bool isEditorUnfoldSpacing;

	[HideInInspector]
	public bool isEditorUnfoldPivot;

	/// <summary>
	/// Rect size captured before padding is subtracted; percent padding is measured against it, so
	/// it is only valid once Parse has set it.
	/// </summary>
	private Vector2 paddingSize;
	
	////////
	
	public AccessGUIScript guiScript;
	public AccessLayoutType type;
	internal AccessLayoutScript parent;
	/// <summary>
	/// ParseChildren clears this list, and each child's Parse adds itself back through ParentTo.
	/// </summary>
	internal List<AccessLayoutScript> children = new List<AccessLayoutScript>();
	/// <summary>
	/// Screen-space rect after padding and spacing; y grows upward, since BOTTOM alignment puts
	/// rect.y at the parent's y.
	/// </summary>
	internal Rect rect;

	/// <summary>
	/// In percent units this reads parent.rect, so it needs a parent that has already been parsed.
	/// </summary>
	public float Width
	{
		get
		{
			if(widthUnits == Units.PIXELS)
			{
				return width;
			}
			else
			{
				return width / 100 * parent.rect.width;
			}
		}

		set
		{
			width = value;
		}
	}

	public float Height
	{
		get
		{
			if(heightUnits == Units.PIXELS)
			{
				return height;
			}
			else
			{
				return height / 100 * parent.rect.height;
			}
		}

		set
		{
			height = value;
		}
	}

	public bool IsFillX
	{
		get
		{
			return fill == Fill.ALL || fill == Fill.X;
		}
	}

	public bool IsFillY
	{
		get
		{
			return fill == Fill.ALL || fill == Fill.Y;
		}
	}

	/// <summary>
	/// Write-only; sets the shared value and all four sides, so no side value is left to override
	/// it.
	/// </summary>
	public float Padding
	{
		set
		{
			padding = paddingLeft = paddingRight = paddingTop = paddingBottom = value;
		}
	}

	/// <summary>
	/// A side value of 0 falls back to the shared padding and its units, so a side cannot be zeroed
	/// while the shared padding is non-zero. Example: padding 10 in percent, paddingLeft 0,
	/// unpadded width 200, giving 10 / 100 * 200 = 20.
	/// </summary>
	public float PaddingLeft
	{
		get
		{
			float p;
			Units u;
			if(paddingLeft != 0)
			{
				p = paddingLeft;
				u = paddingLeftUnits;
			}
			else
			{
				p = padding;
				u = paddingUnits;
			}
			
			if(u == Units.PIXELS)
			{
				return p;
			}
			else
			{
				return p / 100 * paddingSize.x;
			}
		}

		set
		{
			paddingLeft = value;
		}
	}

	public float PaddingRight
	{
		get
		{
			float p;
			Units u;
			if(paddingRight != 0)
			{
				p = paddingRight;
				u = paddingRightUnits;
			}
			else
			{
				p = padding;
				u = paddingUnits;
			}
			
			if(u == Units.PIXELS)
			{
				return p;
			}
			else
			{
				return p / 100 * paddingSize.x;
			}
		}

		set
		{
			paddingRight = value;
		}
	}

	public float PaddingTop
	{
		get
		{
			float p;
			Units u;
			if(paddingTop != 0)
			{
				p = paddingTop;
				u = paddingTopUnits;
			}
			else
			{
				p = padding;
				u = paddingUnits;
			}
			
			if(u == Units.PIXELS)
			{
				return p;
			}
			else
			{
				return p / 100 * paddingSize.y;
			}
		}

		set
		{
			paddingTop = value;
		}
	}

	public float PaddingBottom
	{
		get
		{
			float p;
			Units u;
			if(paddingBottom != 0)
			{
				p = paddingBottom;
				u = paddingBottomUnits;
			}
			else
			{
				p = padding;
				u = paddingUnits;
			}
			
			if(u == Units.PIXELS)
			{
				return p;
			}
			else
			{
				return p / 100  * paddingSize.y;
			}
		}

		set
		{
			paddingBottom = value;
		}
	}

	public float Spacing
	{
		set
		{
			spacing = spacingLeft = spacingRight = spacingTop = spacingBottom = value;
		}
	}

	/// <summary>
	/// Same fallback as padding, but percent spacing is measured against the parent's rect rather
	/// than this node's own, so a parent is required.
	/// </summary>
	public float SpacingLeft
	{
		get
		{
			float p;
			Units u;
			if(spacingLeft != 0)
			{
				p = spacingLeft;
				u = spacingLeftUnits;
			}
			else
			{
				p = spacing;
				u = spacingUnits;
			}
			
			if(u == Units.PIXELS)
			{
				return p;
			}
			else
			{
				return p / 100 * parent.rect.width;
			}
		}

		set
		{
			spacingLeft = value;
		}
	}

	public float SpacingRight
	{
		get
		{
			float p;
			Units u;
			if(spacingRight != 0)
			{
				p = spacingRight;
				u = spacingRightUnits;
			}
			else
			{
				p = spacing;
				u = spacingUnits;
			}
			
			if(u == Units.PIXELS)
			{
				return p;
			}
			else
			{
				return p / 100  * parent.rect.width;
			}
		}

		set
		{
			spacingRight = value;
		}
	}

	public float SpacingTop
	{
		get
		{
			float p;
			Units u;
			if(spacingTop != 0)
			{
				p = spacingTop;
				u = spacingTopUnits;
			}
			else
			{
				p = spacing;
				u = spacingUnits;
			}
			
			if(u == Units.PIXELS)
			{
				return p;
			}
			else
			{
				return p / 100 * parent.rect.height;
			}
		}

		set
		{
			spacingTop = value;
		}
	}

	public float SpacingBottom
	{
		get
		{
			float p;
			Units u;
			if(spacingBottom != 0)
			{
				p = spacingBottom;
				u = spacingBottomUnits;
			}
			else
			{
				p = spacing;
				u = spacingUnits;
			}
			
			if(u == Units.PIXELS)
			{
				return p;
			}
			else
			{
				return p / 100  * parent.rect.height;
			}
		}

		set
		{
			spacingBottom = value;
		}
	}

	/// <summary>
	/// Rect size converted to world units; the collider is sized with it.
	/// </summary>
	internal Vector2 Size
	{
		get
		{
			Vector2 ratio = guiScript.ratioScreenToWorld;
			return new Vector2(rect.width * ratio.x, rect.height * ratio.y);
		}
	}

	/// <summary>
	/// Walks up from the parent, so this is true only when layout is an ancestor, and false for the
	/// node itself.
	/// </summary>
	public bool IsChild(AccessLayoutScript layout)
	{
		AccessLayoutScript tmp = parent;
		while(tmp != null)
		{
			if(tmp == layout)
			{
				return true;
			}
			
			tmp = tmp.parent;
		}
		
		return false;
	}

	/// <summary>
	/// Returns the nearest ancestor of the given type, or null when the root is passed without a
	/// match.
	/// </summary>
	public AccessLayoutScript FindParentOfType(AccessLayoutType type)
	{
		AccessLayoutScript tmp = parent;
		while(tmp != null)
		{
			if(tmp.type == type)
			{
				break;
			}
			else
			{
				tmp = tmp.parent;
			}
		}
		
		return tmp;
	}

	/// <summary>
	/// Only direct transform children are visited, so layout components below a non-layout object
	/// are not reached. guiScript is copied down before Parse because Parse reads the screen size
	/// and the camera from it.
	/// </summary>
	public void ParseChildren()
	{
		children.Clear();
		foreach(Transform child in _Transform())
		{
			if(child.gameObject.activeInHierarchy)
			{
				AccessLayoutScript refScript = child.GetComponent<AccessLayoutScript>();
				if(refScript)
				{
					refScript.guiScript = guiScript;
					refScript.Parse(this);
				}
			}
		}
	}

	/// <summary>
	/// Pre-order: each child builds its content before its own children do.
	/// </summary>
	public void CreateContentChildren()
	{
		foreach(var child in children)
		{
			child.CreateContent();
			child.CreateContentChildren();
		}
	}

	public void InitChildren()
	{
		foreach(var child in children)
		{
			child.Init();
			child.InitChildren();
		}
	}

	public void ParentTo(AccessLayoutScript _parent)
	{
		parent = _parent;
		if(!parent.children.Contains(this))
		{
			parent.children.Add(this);
		}
	}

	/// <summary>
	/// Builds names joined with dots from the scene root down to this object.
	/// </summary>
	protected string GetHierarchyPath()
	{
		string path = gameObject.name;
		Transform currTransform = _Transform();
		while(currTransform.parent != null)
		{
			currTransform = currTransform.parent;
			path = currTransform.gameObject.name + "." + path;
		}
		
		return path;
	}

	protected void HandleHierarchyError(AccessLayoutType parentType)
	{
		Debug.LogError("Error parsing " + GetHierarchyPath() + " , parent expected: " + parentType, gameObject);
	}
	
	/// <summary>
	/// The parent's rect must already be computed, because every percent size and all the alignment
	/// below read it.
	/// </summary>
	public virtual void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		if(doParent && _parent != null)
		{
			ParentTo(_parent);
		}

		Rect parentRect;
		if(_parent != null)
		{
			parentRect = _parent.rect;
		}
		else
		{
			Vector2 scrSize = guiScript.ScreenSize;
			parentRect = new Rect(0, 0, scrSize.x, scrSize.y);
		}
		
		float w;
		if(widthUnits == Units.PIXELS)
		{
			w = width;
		}
		else
		{
			// Example: width 50 in percent of an 800-pixel parent gives 400.
			w = 0.01f * width * parentRect.width;
		}
		
		float h;
		if(heightUnits == Units.PIXELS)
		{
			h = height;
		}
		else
		{
			h = 0.01f * height * parentRect.height;
		}

		bool isFillX = false;
		if(fill == Fill.ALL || fill == Fill.X)
		{
			isFillX = true;
		}

		bool isFillY = false;
		if(fill == Fill.ALL || fill == Fill.Y)
		{
			isFillY = true;
		}

		if(isFillX)
		{
			rect.x = parentRect.x;
			rect.width = parentRect.width;
		}
		else
		{
			switch(alignHorizontal)
			{
			case AlignHorizontal.LEFT:
				rect.x = parentRect.x;
				break;
				
			case AlignHorizontal.RIGHT:
				rect.x = parentRect.x + (parentRect.width - w);
				break;
				
			case AlignHorizontal.CENTER:
				rect.x = parentRect.x + 0.5f * (parentRect.width - w);
				break;
			}
			
			rect.width = w;
		}

		if(isFillY)
		{
			rect.y = parentRect.y;
			rect.height = parentRect.height;
		}
		else
		{
			switch(alignVertical)
			{
			case AlignVertical.BOTTOM:
				rect.y = parentRect.y;
				break;
				
			case AlignVertical.TOP:
				// TOP aligns the rect's upper edge with the parent's: parent y 0, height 600, h
				// 100 gives y 500.
				rect.y = parentRect.y + (parentRect.height - h);
				break;
				
			case AlignVertical.CENTER:
				rect.y = parentRect.y + 0.5f * (parentRect.height - h);
				break;
			}
			
			rect.height = h;
		}

		// Padding shrinks the rect inward from each side; the percent values use the size stored
		// just before.
		paddingSize = new Vector2(rect.width, rect.height);
		rect.xMin += PaddingLeft;
		rect.xMax -= PaddingRight;
		rect.yMin += PaddingBottom;
		rect.yMax -= PaddingTop;
		
		// Spacing is only applied on the side the node is aligned to, so CENTER gets none, and it
		// still applies when fill is set.
		if(alignHorizontal == AlignHorizontal.LEFT)
		{
			rect.x += SpacingLeft;
		}
		
		if(alignHorizontal == AlignHorizontal.RIGHT)
		{
			rect.x -= SpacingRight;
		}
		
		if(alignVertical == AlignVertical.BOTTOM)
		{
			rect.y += SpacingBottom;
		}
		
		if(alignVertical == AlignVertical.TOP)
		{
			rect.y -= SpacingTop;
		}

		// A free-transform label keeps its computed size but is re-centered on its transform's
		// current screen position, less the pivot offset.
		if(isFreeTransform && type == AccessLayoutType.Label)
		{
			Vector3 screenPos = guiScript.guiCamera.WorldToScreenPoint(_Transform().position);
			Vector2 pivotOffset = new Vector2(0.5f * pivot.x * rect.width, 0.5f * pivot.y * rect.height);
			rect.x = screenPos.x - 0.5f * rect.width - pivotOffset.x;
			rect.y = screenPos.y - 0.5f * rect.height - pivotOffset.y;
		}
	}

	/// <summary>
	/// The anchor point (center plus pivot offset) is floored to whole pixels. A child's
	/// localPosition becomes the world-space difference between its anchor and the parent's anchor,
	/// computed the same way, so it follows the parent's placement. A root instead gets a world
	/// position and keeps its current z.
	/// </summary>
	protected void SetTransform()
	{	
		gameObject.layer = guiScript.gameObject.layer;

		Vector2 pivotOffset = new Vector2(0.5f * pivot.x * rect.width, 0.5f * pivot.y * rect.height);
		Vector3 pos = rect.center + pivotOffset;
		pos.x = Mathf.Floor(pos.x);
		pos.y = Mathf.Floor(pos.y);
		pos.z = _Transform().position.z;

		if(parent != null)
		{
			Vector2 parentPivotOffset = new Vector2(0.5f * parent.pivot.x * parent.rect.width, 0.5f * parent.pivot.y * parent.rect.height);
			Vector3 parentPos = parent.rect.center + parentPivotOffset;
			parentPos.x = Mathf.Floor(parentPos.x);
			parentPos.y = Mathf.Floor(parentPos.y);
			parentPos.z = parent._Transform().position.z;

			Vector3 localPos = guiScript.guiCamera.ScreenToWorldPoint(pos) - guiScript.guiCamera.ScreenToWorldPoint(parentPos);
			// The z from the screen-to-world conversion is replaced, so depth under a parent
			// depends only on zOrderInc.
			localPos.z = -0.001f * zOrderInc;
			_Transform().localPosition = localPos;
		}
		else
		{
			Vector3 worldPos = guiScript.guiCamera.ScreenToWorldPoint(pos);
			worldPos.z = _Transform().position.z;
			_Transform().position = worldPos;
		}
	}

	/// <summary>
	/// The collider is sized to the rect in world units. A kinematic Rigidbody is added with it.
	/// </summary>
	protected void CreateCollider()
	{
		// An existing BoxCollider is reused and resized. A Rigidbody is made kinematic only when
		// it is added here, and an existing one is left as it is.
		if(addCollider)
		{
			BoxCollider coll = gameObject.GetComponent<BoxCollider>();
			if(coll)
			{
				coll.size = Size;
			}
			else
			{
				coll = gameObject.AddComponent<BoxCollider>();
				coll.size = Size;
			}

			Rigidbody rig = gameObject.GetComponent<Rigidbody>();
			if(rig == null)
			{
				rig = gameObject.AddComponent<Rigidbody>();
				rig.isKinematic = true;
			}
		}
		else
		{
			BoxCollider coll = gameObject.GetComponent<BoxCollider>();
			if(coll)
			{
				DestroyImmediate(coll);
			}

			Rigidbody rig = gameObject.GetComponent<Rigidbody>();
			if(rig)
			{
				DestroyImmediate(rig);
			}
		}
	}
	
	/// <summary>
	/// Free-transform nodes are never moved here. Other nodes are moved only when layouting is
	/// enabled, or when they are one of the listed scroll or slide types.
	/// </summary>
	public virtual void CreateContent()
	{
		if(!isFreeTransform)
		{
			if(guiScript.enableLayouting
				|| type == AccessLayoutType.SlidePanelArea
				|| type == AccessLayoutType.SlidePage
				|| type == AccessLayoutType.ScrollArea
				|| type == AccessLayoutType.ElasticPanelArea)
			{
				SetTransform();
			}
		}

		Vector2 ratio = guiScript.ratioScreenToWorld;

		// Outside play mode the quad is always built, so rects show in the editor; in play mode it
		// is built only when renderRects is set, and otherwise removed.
		if(guiScript.renderRects || !Application.isPlaying)
		{
			MeshFilter mf = gameObject.GetComponent<MeshFilter>();
			if(!mf)
			{
				mf = gameObject.AddComponent<MeshFilter>();
			}

			Mesh mesh;
			// An existing shared mesh is cleared and refilled rather than replaced. A new mesh is
			// marked DontSave so it is not written into the scene.
			if(mf.sharedMesh)
			{
				mesh = mf.sharedMesh;
				mesh.Clear();
			}
			else
			{
				mesh = mf.sharedMesh = new Mesh();
				mesh.hideFlags = HideFlags.DontSave;
			}
				
			// Half-extents in world units; vertices are offset by minus the pivot offset, so the
			// quad covers the rect while the transform sits at the pivot point.
			float xPos = 0.5f * rect.width * ratio.x;
			float yPos = 0.5f * rect.height * ratio.y;
			Vector2 pivotOffset = new Vector2(0.5f * pivot.x * rect.width * ratio.x, 0.5f * pivot.y * rect.height * ratio.y);
			Vector3[] vertices = new Vector3[]
			{
				new Vector3(-xPos - pivotOffset.x, -yPos - pivotOffset.y), // left-bottom
				new Vector3(-xPos - pivotOffset.x, +yPos - pivotOffset.y), // left-top
				new Vector3(+xPos - pivotOffset.x, +yPos - pivotOffset.y), // right-top
				new Vector3(+xPos - pivotOffset.x, -yPos - pivotOffset.y)  // right-bottom
			};
			
			Vector2[] uv = new Vector2[]
			{
				new Vector2(0, 0),
				new Vector2(0, 1),
				new Vector2(1, 1),
				new Vector2(1, 0)
			};
			
			int[] triangles = new int[]
			{
				0, 1, 2,
				2, 3, 0
			};
			
			Color[] colors = new Color[]
			{
				Color.white,
				Color.white,
				Color.white,
				Color.white
			};

			mesh.vertices = vertices;
			mesh.uv = uv;
			mesh.triangles = triangles;
			mesh.colors = colors;
		
			mesh.RecalculateNormals();
			mesh.RecalculateBounds();
			mesh.Optimize();
			
			MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
			if(!mr)
			{
				mr = gameObject.AddComponent<MeshRenderer>();
			}
			
			mr.material = material;
		}
		else
		{
			DeleteContent();
		}

		CreateCollider();
	}
	
	/// <summary>
	/// Destroys the shared mesh as well as both components.
	/// </summary>
	public void DeleteContent()
	{
		MeshFilter mf = gameObject.GetComponent<MeshFilter>();
		if(mf)
		{
			if(mf.sharedMesh)
			{
				DestroyImmediate(mf.sharedMesh);
			}
			DestroyImmediate(mf);
		}
		
		MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
		if(mr)
		{
			DestroyImmediate(mr);
		}
	}
	
	/// <summary>
	/// Base hook with no work; subclasses resolve their related nodes and register messages here.
	/// </summary>
	public virtual void Init()
	{
	}

	/// <summary>
	/// A free-transform node is re-parsed against its parent, or against guiScript when it has
	/// none, without re-registering as a child. The subtree is then rebuilt and initialized in that
	/// order.
	/// </summary>
	public void Recreate()
	{
		if(isFreeTransform)
		{
			Parse(parent != null ? parent : guiScript, doParent: false);
		}
		else
		{
			Parse(parent);
		}
		
		CreateContent();
		CreateContentChildren ();
		
		Init();
		InitChildren();
	}
}
