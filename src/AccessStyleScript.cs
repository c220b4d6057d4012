using UnityEngine;

/// <summary>
/// Element drawn with a style of the scene's GUI atlas: the region of styleName for the current
/// State, as a quad over rect.
/// </summary>
public class AccessStyleScript : AccessLayoutScript
{
	public string guiAtlasName;
	public string styleName;

	[HideInInspector]
	public AccessTextScript textScript;

	[HideInInspector]
	public bool isOn;

	private AccessStyleState state;
	private bool isCulled, isCullDue;
	private Rect cullRect;
	private Vector4 cullMargins;
	private Vector3 laidAt, culledAt;

	public AccessStyleState State
	{
		get
		{
			return state;
		}

		set
		{
			if(value != state)
			{
				state = value;
				ShowState();
			}
		}
	}

	public override void CreateContent()
	{
		base.CreateContent();
		ShowState();
		// The layout puts the element at rect; the tree below is built after this, so the cull is
		// applied again in LateUpdate.
		laidAt = _Transform().position;
		isCullDue = isCulled;
	}

	private void ShowState()
	{
		if(string.IsNullOrEmpty(styleName) || guiScript == null)
		{
			return;
		}

		AccessGUIAtlasesScript atlases = (AccessGUIAtlasesScript)FindObjectOfType(typeof(AccessGUIAtlasesScript));
		AccessGUIAtlas.GUIAtlas atlas = atlases.GetAtlas(guiAtlasName);
		AccessTexturePacker.TextureRegion tr = atlas.GetTextureRegion(styleName, state);

		MeshFilter mf = gameObject.GetComponent<MeshFilter>();
		if(!mf)
		{
			mf = gameObject.AddComponent<MeshFilter>();
		}

		if(!mf.sharedMesh)
		{
			mf.sharedMesh = new Mesh();
			mf.sharedMesh.hideFlags = HideFlags.DontSave;
		}

		Mesh mesh = mf.sharedMesh;
		mesh.Clear();
		Vector2 ratio = guiScript.ratioScreenToWorld;
		float x0 = -0.5f * (1 + pivot.x) * rect.width * ratio.x;
		float x1 = 0.5f * (1 - pivot.x) * rect.width * ratio.x;
		float y0 = -0.5f * (1 + pivot.y) * rect.height * ratio.y;
		float y1 = 0.5f * (1 - pivot.y) * rect.height * ratio.y;
		mesh.vertices = new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		mesh.uv = new Vector2[]
		{
			new Vector2(tr.rect.xMin, tr.rect.yMin),
			new Vector2(tr.rect.xMin, tr.rect.yMax),
			new Vector2(tr.rect.xMax, tr.rect.yMax),
			new Vector2(tr.rect.xMax, tr.rect.yMin)
		};
		mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };
		mesh.colors = new Color[] { Color.white, Color.white, Color.white, Color.white };
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();

		MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
		if(!mr)
		{
			mr = gameObject.AddComponent<MeshRenderer>();
		}

		mr.material = atlas.materials[atlas.textures.IndexOf(tr.texture)];
	}

	/// <summary>
	/// Shows the element, its renderers and collider, only while its place on screen, moved with its
	/// parents since the layout, lies inside screenRect grown by margins (left, bottom, right, top).
	/// Checked again whenever the element moves.
	/// </summary>
	public void SetCull(Rect screenRect, Vector4 margins)
	{
		cullRect = screenRect;
		cullMargins = margins;
		isCulled = true;
		Cull();
	}

	private void LateUpdate()
	{
		if(isCulled && (isCullDue || _Transform().position != culledAt))
		{
			Cull();
		}
	}

	private void Cull()
	{
		isCullDue = false;
		culledAt = _Transform().position;
		Vector3 moved = guiScript.guiCamera.WorldToScreenPoint(culledAt) - guiScript.guiCamera.WorldToScreenPoint(laidAt);
		bool isShown = rect.xMin + moved.x >= cullRect.xMin - cullMargins.x && rect.yMin + moved.y >= cullRect.yMin - cullMargins.y
			&& rect.xMax + moved.x <= cullRect.xMax + cullMargins.z && rect.yMax + moved.y <= cullRect.yMax + cullMargins.w;

		foreach(Renderer r in GetComponentsInChildren<Renderer>(true))
		{
			r.enabled = isShown;
		}

		if(_Collider(true))
		{
			_Collider().enabled = isShown;
		}
	}
}
