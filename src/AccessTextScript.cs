/*
 * Text element that measures itself in Parse and builds a glyph mesh in CreateContent, both from
 * the bitmap font named by fontName. Parse measures the widest line and the line count, and uses
 * them in place of a zero width or height. CreateContent lays one textured quad per glyph, left to
 * right from the rect's top-left corner, in screen pixels scaled to world units. Characters the
 * font lacks are skipped in both, so measure and mesh agree.
 */
using UnityEngine;
using System.Collections.Generic;
using AccessBmFont;
using ACCESS.Attributes;

/// <summary>
/// Text drawn with a bitmap font of the scene's AccessFontsScript, from the top-left of rect; '\n'
/// starts a new line.
/// </summary>
[Group("Text/Text")]
public class AccessTextScript : AccessLayoutScript
{
	public string text = "";
	public string fontName;

	public FontData Font
	{
		get
		{
			// Without an AccessFontsScript instance Font is null: Parse keeps the set size, and
			// the mesh stays empty.
			AccessFontsScript fonts = AccessFontsScript.Instance;
			return fonts != null ? fonts.GetFont(fontName) : null;
		}
	}

	public override void Parse(AccessLayoutScript _parent, bool doParent = true)
	{
		type = AccessLayoutType.Text;
		// Like an image, a zero width or height is taken from the text for this parse only.
		float w = width;
		float h = height;
		FontData font = Font;
		if(font != null)
		{
			string[] lines = text.Split('\n');
			foreach(string line in lines)
			{
				float lineWidth = 0;
				foreach(char c in line)
				{
					FontChar fc;
					// Each char is looked up by its UTF-16 code; characters the font lacks add no
					// width.
					if(font.info.Chars.TryGetValue(c, out fc))
					{
						lineWidth += fc.XAdvance;
					}
				}

				if(w == 0)
				{
					width = Mathf.Max(width, lineWidth);
				}
			}

			if(h == 0)
			{
				// With "AB\nC", XAdvance 10 and LineHeight 20, the width becomes 20 and the height
				// 2 × 20 = 40.
				height = lines.Length * font.info.Common.LineHeight;
			}
		}

		base.Parse(_parent, doParent);
		// Restoring the zeros makes the next Parse measure the text again.
		width = w;
		height = h;
		ParseChildren();
	}

	public override void CreateContent()
	{
		// A free-transform element, or layouting turned off, keeps its current transform.
		if(!isFreeTransform && guiScript.enableLayouting)
		{
			SetTransform();
		}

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
		// Cleared first so a missing font leaves an empty mesh rather than old glyphs.
		mesh.Clear();
		MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
		if(!mr)
		{
			mr = gameObject.AddComponent<MeshRenderer>();
		}

		FontData font = Font;
		if(font != null)
		{
			List<Vector3> vertices = new List<Vector3>();
			List<Vector2> uv = new List<Vector2>();
			List<int> triangles = new List<int>();
			Vector2 ratio = guiScript.ratioScreenToWorld;
			FontCommon common = font.info.Common;
			// Pivot runs from -1 to 1 with 0 at the centre. For width 100 and pivot.x 0 the pen
			// starts at -50; pivot.x -1 starts it at 0.
			float left = -0.5f * (1 + pivot.x) * rect.width;
			float x = left;
			float y = 0.5f * (1 - pivot.y) * rect.height;
			foreach(char c in text)
			{
				FontChar fc;
				if(c == '\n')
				{
					x = left;
					// Line spacing is counted in font pixels; it is converted to world units only
					// when the glyph quad is placed.
					y -= common.LineHeight;
				}
				else if(font.info.Chars.TryGetValue(c, out fc))
				{
					float x0 = (x + fc.XOffset) * ratio.x;
					float x1 = (x + fc.XOffset + fc.Width) * ratio.x;
					// BMFont yoffset measures down from the line top, so it is subtracted from the
					// pen's y.
					float y1 = (y - fc.YOffset) * ratio.y;
					float y0 = (y - fc.YOffset - fc.Height) * ratio.y;
					float u0 = (float)fc.X / common.ScaleW;
					float u1 = (float)(fc.X + fc.Width) / common.ScaleW;
					// BMFont counts y down from the texture top, while UV v counts up. For Y 0,
					// Height 32 and ScaleH 256, v1 is 1 and v0 is 0.875.
					float v1 = 1 - (float)fc.Y / common.ScaleH;
					float v0 = 1 - (float)(fc.Y + fc.Height) / common.ScaleH;
					int i = vertices.Count;
					vertices.AddRange(new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) });
					uv.AddRange(new Vector2[] { new Vector2(u0, v0), new Vector2(u0, v1), new Vector2(u1, v1), new Vector2(u1, v0) });
					// Two triangles over the four corners just added, indexed from this glyph's
					// first vertex.
					triangles.AddRange(new int[] { i, i + 1, i + 2, i + 2, i + 3, i });
					// Only known glyphs advance the pen, so a '\r' or missing character takes no
					// space.
					x += fc.XAdvance;
				}
			}

			mesh.vertices = vertices.ToArray();
			mesh.uv = uv.ToArray();
			mesh.triangles = triangles.ToArray();
			mesh.RecalculateBounds();
			mr.material = font.material;
		}

		// The collider is made after the mesh, even when no font was found.
		CreateCollider();
	}
}
