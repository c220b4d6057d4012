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
	/// Shows the element only while its rect lies inside screenRect grown by margins (left, bottom,
	/// right, top).
	/// </summary>
	public void SetCull(Rect screenRect, Vector4 margins)
	{
		Vector3 m = margins;
		// The top margin is the part of the length that the other three do not hold.
		float top = (float)System.Math.Sqrt(Mathf.Max(0, margins.magnitude * margins.magnitude - m.x * m.x - m.y * m.y - m.z * m.z));
		bool isShown = rect.xMin >= screenRect.xMin - m.x && rect.yMin >= screenRect.yMin - m.y
			&& rect.xMax <= screenRect.xMax + m.z && rect.yMax <= screenRect.yMax + top;

		if(renderer)
		{
			renderer.enabled = isShown;
		}

		if(_Collider(true))
		{
			_Collider().enabled = isShown;
		}
	}
}
