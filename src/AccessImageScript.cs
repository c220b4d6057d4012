/*
 * Builds a flat textured mesh for a layout image from either a raw texture or a named region of an
 * atlas. Parse briefly fills a zero width or height with the source's pixel size so the base
 * layout pass can size the element, then sets it back to zero. CreateContent rebuilds the mesh as
 * a single quad or a grid of repeated tiles and assigns a material: the atlas page's shared one,
 * or a copy of the base material for raw textures. SetTexture changes the texture on that copy,
 * and AOnDisable destroys it.
 */
using UnityEngine;

/// <summary>
/// Image script. A pictures with different parameters and raw text.
/// </summary>
public class AccessImageScript : AccessLayoutScript
{
	/// <summary>
	/// RAW texture. Will be used if useAtlas == false;
	/// </summary>
	public Texture2D texture;
	/// <summary>
	/// Set to true to use texture in the atlas.
	/// </summary>
	public bool useAtlas;
	/// <summary>
	/// Atlas name. Set if useAtlas == true or do nothing.
	/// </summary>
	public string atlasName;
	/// <summary>
	/// RegionName in the atlas. Set if useAtlas == true or do nothing.
	/// </summary>
	public string regionName;
	/// <summary>
	/// Set true if image made from the several tiled part.
	/// </summary>
	public bool isTiledTexture;

	/// <summary>
	/// <b>Editor only.</b>
	/// </summary>
	[HideInInspector]
	public bool isEditorUnfoldImage;

	/// <summary>
	/// Null until CreateContent or SetTexture fills it; a copy for raw textures, the atlas page's
	/// own material for atlas images.
	/// </summary>
	protected Material _material;

	public AccessImageScript()
	{
	}

	//custom functions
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
		// These flags record which dimensions were zero, so the same ones can be set back to zero
		// after base.Parse.
		bool _setWidth = false;
		bool _setHeight = false;
		if (width == 0 || height == 0)
		{
			float w = 0;
			float h = 0;
			if (useAtlas)
			{
				AccessAtlas.Atlas _atlas = guiScript.atlases.GetAtlas(atlasName);
				if (_atlas != null)
				{
					AccessTexturePacker.TextureRegion _tr = _atlas.GetTextureRegion(regionName);
					if (_tr != null)
					{
						// The region rect is in normalized page units, so a 0.25 x 0.5 region on a
						// 512 x 256 page gives 128 x 128 pixels.
						w = _tr.texture.width * _tr.rect.width;
						h = _tr.texture.height * _tr.rect.height;
					}
				}
			}
			else
			{
				if (texture != null)
				{
					w = texture.width;
					h = texture.height;
				}
			}
			// If neither source is found, w and h stay 0 and the zero dimension is still flagged
			// and later restored.
			if (width == 0)
			{
				_setWidth = true;
				width = w;
			}
			if (height == 0)
			{
				_setHeight = true;
				height = h;
			}
		}
		type = AccessLayoutType.Image;
		base.Parse(_parent, doParent);

		// Setting the dimension back to zero means the next Parse sizes it from the source again,
		// e.g. after SetTexture.
		if (_setWidth)
		{
			width = 0;
		}
		if (_setHeight)
		{
			height = 0;
		}
		ParseChildren();
	}

	internal void SetTexture(Texture2D _texture)
	{
		texture = _texture;
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
		if (meshRenderer != null)
		{
			if (_material == null)
			{
				// Outside play mode the copy gets HideAndDontSave, so it is neither shown in the
				// hierarchy nor saved into the scene.
				_material = new Material(material);
				if (!Application.isPlaying)
				{
					_material.hideFlags = HideFlags.HideAndDontSave;
				}
			}
			_material.mainTexture = texture;
			_material.mainTextureOffset = Vector2.zero;
			meshRenderer.material = _material;
		}
	}

	/// <summary>
	/// Create and configure GameObject used as image.
	/// </summary>
	public override void CreateContent()
	{
		// The transform is placed by layout only when layouting is on and the element is not
		// free-transform.
		if (!isFreeTransform && guiScript.enableLayouting)
		{
			SetTransform();
		}
		Vector2 ratio = guiScript.ratioScreenToWorld;

		MeshFilter mf = gameObject.GetComponent<MeshFilter>();
		if (!mf)
		{
			mf = gameObject.AddComponent<MeshFilter>();
		}
		Mesh m;
		// An existing mesh is cleared and reused; a new one is marked DontSave so it is not
		// written into the scene.
		if (mf.sharedMesh)
		{
			m = mf.sharedMesh;
			m.Clear();
		}
		else
		{
			m = mf.sharedMesh = new Mesh();
			m.hideFlags = HideFlags.DontSave;
		}

		float w = 0.5f * rect.width;
		float h = 0.5f * rect.height;
		// The pivot moves the quad off centre by half the size per unit: pivot.x 1 with width 200
		// gives posModif.x 100, so x runs from -200 to 0.
		Vector2 posModif = new Vector2(0.5f * pivot.x * rect.width, 0.5f * pivot.y * rect.height);
		AccessAtlas.Atlas atlas = null;
		Texture2D texture_ = null;
		AccessTexturePacker.TextureRegion tr = null;
		if (useAtlas)
		{
			atlas = guiScript.atlases.GetAtlas(atlasName);
			if (atlas != null)
			{
				tr = atlas.GetTextureRegion(regionName);
				if (tr != null)
				{
					texture_ = tr.texture;
				}
			}
		}
		else
		{
			texture_ = texture;
		}
		// Without a texture the cleared mesh stays empty, but a material is still chosen and
		// assigned below.
		if (texture_ != null)
		{
			float widthRaw = 0;
			float heightRaw = 0;
			float u0;
			float v0;
			float u3;
			float v3;

			if (useAtlas)
			{
				widthRaw = tr.texture.width * tr.rect.width;
				heightRaw = tr.texture.height * tr.rect.height;
				u0 = tr.rect.xMin;
				u3 = tr.rect.xMax;
				v0 = tr.rect.yMin;
				v3 = tr.rect.yMax;
			}
			else
			{
				widthRaw = texture.width;
				heightRaw = texture.height;
				u0 = 0;
				u3 = 1;
				v0 = 0;
				v3 = 1;
			}

			if (isTiledTexture)
			{
				// Counts are column and row boundaries: width 250 over 100-pixel tiles gives
				// ceil(2.5) + 1 = 4 boundaries at -125, -25, 75 and 125, i.e. three columns, the
				// last 50 wide.
				int wC = (int)Mathf.Ceil(rect.width / widthRaw) + 1;
				int hC = (int)Mathf.Ceil(rect.height / heightRaw) + 1;

				float[] x = new float[wC];
				for (int i = 0; i < wC - 1; i++)
				{
					x[i] = AccessMathUtil.RoundToZero(-w - posModif.x + widthRaw * i);
				}
				x[wC - 1] = AccessMathUtil.RoundToZero(w - posModif.x);
				for (int i = 0; i < wC; i++)
				{
					x[i] *= ratio.x;
				}

				float[] y = new float[hC];
				for (int j = 0; j < hC - 1; j++)
				{
					y[j] = AccessMathUtil.RoundToZero(-h - posModif.y + heightRaw * j);
				}
				y[hC - 1] = AccessMathUtil.RoundToZero(h - posModif.y);
				for (int j = 0; j < hC; j++)
				{
					y[j] *= ratio.y;
				}

				float u3_;
				float v3_;
				if (useAtlas)
				{
					// The last tile shows only the leftover part: 250 - 100 * 2 = 50 pixels, so a
					// raw texture samples up to u = 0.5, and an atlas region up to xMin plus 50
					// over the page width.
					u3_ = tr.rect.xMin + (rect.width - widthRaw * (wC - 2)) / tr.texture.width;
					v3_ = tr.rect.yMin + (rect.height - heightRaw * (hC - 2)) / tr.texture.height;
				}
				else
				{
					u3_ = (rect.width - widthRaw * (wC - 2)) / widthRaw;
					v3_ = (rect.height - heightRaw * (hC - 2)) / heightRaw;
				}
				// Each tile has its own four vertices so its UVs can restart at u0, v0 instead of
				// sharing edges with its neighbours; tile (i, j) is stored at i * (hC - 1) + j.
				Vector3[] vertices = new Vector3[4 * (wC - 1) * (hC - 1)];
				Vector2[] uv = new Vector2[4 * (wC - 1) * (hC - 1)];
				int[] triangles = new int[6 * (wC - 1) * (hC - 1)];
				Color[] colors = new Color[4 * (wC - 1) * (hC - 1)];
				for (int i = 0; i < wC - 1; i++)
				{
					for (int j = 0; j < hC - 1; j++)
					{
						vertices[(i * (hC - 1) + j) * 4] = new Vector3(x[i], y[j]);
						vertices[(i * (hC - 1) + j) * 4 + 1] = new Vector3(x[i], y[j + 1]);
						vertices[(i * (hC - 1) + j) * 4 + 2] = new Vector3(x[i + 1], y[j + 1]);
						vertices[(i * (hC - 1) + j) * 4 + 3] = new Vector3(x[i + 1], y[j]);

						// Only the last column and the last row use the shortened UV end.
						float uu3 = (i < wC - 2) ? u3 : u3_;
						float vv3 = (j < hC - 2) ? v3 : v3_;

						uv[(i * (hC - 1) + j) * 4] = new Vector2(u0, v0);
						uv[(i * (hC - 1) + j) * 4 + 1] = new Vector2(u0, vv3);
						uv[(i * (hC - 1) + j) * 4 + 2] = new Vector2(uu3, vv3);
						uv[(i * (hC - 1) + j) * 4 + 3] = new Vector2(uu3, v0);

						// Each tile is two triangles, 0-1-2 and 2-3-0, in the same vertex order as
						// the single quad.
						triangles[(i * (hC - 1) + j) * 6] = (i * (hC - 1) + j) * 4;
						triangles[(i * (hC - 1) + j) * 6 + 1] = (i * (hC - 1) + j) * 4 + 1;
						triangles[(i * (hC - 1) + j) * 6 + 2] = (i * (hC - 1) + j) * 4 + 2;
						triangles[(i * (hC - 1) + j) * 6 + 3] = (i * (hC - 1) + j) * 4 + 2;
						triangles[(i * (hC - 1) + j) * 6 + 4] = (i * (hC - 1) + j) * 4 + 3;
						triangles[(i * (hC - 1) + j) * 6 + 5] = (i * (hC - 1) + j) * 4;

						colors[(i * (hC - 1) + j) * 4] = Color.white;
						colors[(i * (hC - 1) + j) * 4 + 1] = Color.white;
						colors[(i * (hC - 1) + j) * 4 + 2] = Color.white;
						colors[(i * (hC - 1) + j) * 4 + 3] = Color.white;
					}
				}
				m.vertices = vertices;
				m.uv = uv;
				m.triangles = triangles;
				m.colors = colors;
			}
			else
			{
				// A single quad stretches the whole texture or region across the rect.
				float x0 = AccessMathUtil.RoundToZero(-w - posModif.x);
				float x1 = AccessMathUtil.RoundToZero(w - posModif.x);
				float y0 = AccessMathUtil.RoundToZero(-h - posModif.y);
				float y1 = AccessMathUtil.RoundToZero(h - posModif.y);

				x0 *= ratio.x;
				x1 *= ratio.x;
				y0 *= ratio.y;
				y1 *= ratio.y;

				Vector3[] vertices = new Vector3[]
				{
					new Vector3(x0, y0, 0),
					new Vector3(x0, y1, 0),
					new Vector3(x1, y1, 0),
					new Vector3(x1, y0, 0)
				};
				Vector2[] uv = new Vector2[]
				{
					new Vector2(u0, v0),
					new Vector2(u0, v3),
					new Vector2(u3, v3),
					new Vector2(u3, v0)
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
					Color.white,
				};
				m.vertices = vertices;
				m.uv = uv;
				m.triangles = triangles;
				m.colors = colors;
			}
		}

		m.RecalculateNormals();
		m.RecalculateBounds();
		m.Optimize();

		// Atlas images share the atlas material of the page holding the region, so they are never
		// copied or destroyed per image; one whose atlas is missing gets none.
		if (useAtlas)
		{
			// The material is picked by the page texture's position in atlas.textures, so the
			// materials list must line up with it by index.
			_material = texture_ != null ? atlas.materials[atlas.textures.IndexOf(texture_)] : null;
		}
		else
		{
			// The copy is made once and reused on later calls.
			if (_material == null)
			{
				_material = new Material(material);
				if (!Application.isPlaying)
				{
					_material.hideFlags = HideFlags.HideAndDontSave;
				}
			}
		}
		// With no texture found, the material keeps whatever texture it had.
		if (texture_ != null)
		{
			_material.mainTexture = texture_;
			_material.mainTextureOffset = Vector2.zero;
		}

		MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
		if (!mr)
		{
			mr = gameObject.AddComponent<MeshRenderer>();
		}
		mr.material = _material;
	}

	/// <summary>
	/// <b>Internal use only.</b>
	/// </summary>
	internal override void AOnDisable()
	{
		// Destroys only a material copy; atlas images hold the atlas page's shared material.
		if (_material != null && !useAtlas)
		{
			// DestroyImmediate is used so the copy is freed in edit mode as well.
			DestroyImmediate(_material);
		}
	}
}
