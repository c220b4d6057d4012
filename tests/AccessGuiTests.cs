/*
 * Exercises the AccessGUI layer under xUnit: nested layout, pointer events, raw and atlas images,
 * atlas and font loading, labels with scroll views, the joystick, style states with culling, and
 * errors for missing data. Gui builds a root with its own camera. Add builds each element on an
 * inactive GameObject so its fields are set before Unity runs its Awake, then activates it under
 * the given parent. Text, Xml, Atlases, Skin and Fonts write data files under a Resources folder
 * beside the test binaries and load them back through Resources.Load. Positions are checked on
 * screen through the root's camera, and sizes through ratioScreenToWorld.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ACCESS.Action;
using ACCESS.FSM;
using ACCESS.Message;
using AccessAtlas;
using AccessBmFont;
using AccessGUIAtlas;
using UnityEngine;
using Xunit;

public class AccessGuiTests
{
	class Count : AccessActionBase
	{
		public int n;
		public override void DoAction(params object[] data) { n++; }
	}

	/// <summary>
	/// A two-glyph BMFont description: line height 20, a 64 by 64 page, and glyphs 97 and 98, whose
	/// offsets and advances (9 and 7) give the label test its numbers.
	/// </summary>
	const string Bmf = "info face=\"T\" size=16\ncommon lineHeight=20 base=16 scaleW=64 scaleH=64 pages=1\npage id=0 file=\"t.png\"\nchars count=2\n"
		+ "char id=97 x=0 y=0 width=8 height=10 xoffset=1 yoffset=2 xadvance=9 page=0\nchar id=98 x=8 y=0 width=6 height=12 xoffset=0 yoffset=0 xadvance=7 page=0\n";
	/// <summary>
	/// Numbers each written file, so every asset in a run has its own name and a load never returns
	/// earlier text.
	/// </summary>
	static int files;

	// The root is created first, as a scene would order it, so it lays out and raycasts before the elements.
	static AccessGUIScript Gui(bool renderRects = false)
	{
		var gui = new GameObject().AddComponent<AccessGUIScript>();
		// The root sits 10 units along the view of the new camera, which stays at the origin.
		gui.transform.position = new Vector3(0, 0, 10);
		gui.guiCamera = new GameObject().AddComponent<Camera>();
		gui.renderRects = renderRects;
		return gui;
	}

	static T Add<T>(Component parent, Action<T> set = null) where T : Component
	{
		var g = new GameObject();
		g.SetActive(false);
		g.transform.parent = parent == null ? null : parent.transform;
		g.transform.localPosition = new Vector3();
		T c = g.AddComponent<T>();
		if (set != null) set(c);
		g.SetActive(true);
		return c;
	}

	static TextAsset Text(string text)
	{
		// Resources.Load takes the folder-relative name without extension, matching the file
		// written here.
		string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "AccessGuiTests"), name = "t" + files++;
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, name + ".txt"), text);
		return (TextAsset)Resources.Load("AccessGuiTests/" + name);
	}

	static TextAsset Xml<T>(params T[] items)
	{
		var w = new StringWriter();
		new XmlSerializer(typeof(List<T>)).Serialize(w, new List<T>(items));
		return Text(w.ToString());
	}

	static Texture2D Tex(int w, int h) { return new Texture2D(w, h, TextureFormat.ARGB32, false); }

	static Vector3 Scr(AccessGUIScript gui, Component c) { return gui.guiCamera.WorldToScreenPoint(c.transform.position); }

	static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.01f, expected + 0.01f); }

	static AccessAtlasesScript Atlases(AccessGUIScript gui)
	{
		// The atlas script is linked to the root after Add has activated it; region btn is a
		// quarter wide and half high of the 256 px texture, 64 by 128 px.
		return gui.atlases = Add<AccessAtlasesScript>(null, a =>
		{
			a.atlasMaterial = new Material("gui");
			a.atlases.Add(new Atlas { name = "ui", textures = new List<Texture2D> { Tex(256, 256) },
				infoFile = Xml(new TextureRegionInfo { name = "btn", rect = new Rect(0.5f, 0, 0.25f, 0.5f) }) });
		});
	}

	static AccessGUIAtlasesScript Skin()
	{
		return Add<AccessGUIAtlasesScript>(null, a =>
		{
			a.atlasMaterial = new Material("skin");
			// Two regions for style label: NORMAL from uv (0, 0) and HOVER from (0.5, 0.5), each
			// half the texture on a side.
			a.atlases.Add(new GUIAtlas { name = "skin", textures = new List<Texture2D> { Tex(128, 128) }, infoFile = Xml(
				new StyleTextureRegionInfo { styleName = "label", styleState = AccessStyleState.NORMAL, rect = new Rect(0, 0, 0.5f, 0.5f) },
				new StyleTextureRegionInfo { styleName = "label", styleState = AccessStyleState.HOVER, rect = new Rect(0.5f, 0.5f, 0.5f, 0.5f) }) });
		});
	}

	static AccessFontsScript Fonts()
	{
		return Add<AccessFontsScript>(null, f =>
		{
			f.fontMaterial = new Material("font");
			f.fonts.Add(new FontData { name = "main", fontFile = Text(Bmf), texture = Tex(64, 64) });
		});
	}

	[Fact]
	public void Layout_PlacesNestedElementsAndRecreates()
	{
		Host.Reset();
		var gui = Gui(true);
		// On the 800 by 600 screen, a is 50% of 800 = 400 px wide and 200 px high, centred and 20
		// px below the top, so its centre is at (400, 580 - 100 = 480); padding 10 leaves the 380
		// by 180 that the collider and mesh take.
		var a = Add<AccessPanelScript>(gui, p => { p.width = 50; p.widthUnits = AccessLayoutScript.Units.PERCENTS; p.height = 200;
			p.alignHorizontal = AccessLayoutScript.AlignHorizontal.CENTER; p.padding = 10; p.spacingTop = 20; p.addCollider = true; });
		// b fills a's inner width, with its bottom 10 px above a's inner bottom: 390 + 10 + 25 =
		// 425.
		var b = Add<AccessPanelScript>(a, p => { p.fill = AccessLayoutScript.Fill.X; p.height = 50;
			p.alignVertical = AccessLayoutScript.AlignVertical.BOTTOM; p.spacingBottom = 10; });
		var c = Add<AccessPanelScript>(a, p => { p.width = 25; p.widthUnits = p.heightUnits = AccessLayoutScript.Units.PERCENTS; p.height = 20;
			p.alignHorizontal = AccessLayoutScript.AlignHorizontal.RIGHT; p.spacingRight = 5; p.alignVertical = AccessLayoutScript.AlignVertical.CENTER; });
		Host.Frame();

		Vector2 r = gui.ratioScreenToWorld;
		Vector3 pa = Scr(gui, a), pb = Scr(gui, b), pc = Scr(gui, c);
		Near(400, pa.x); Near(480, pa.y, 0.1f);
		Near(400, pb.x); Near(425, pb.y, 0.1f);
		Near(537, pc.x, 0.1f); Near(480, pc.y, 0.1f);
		// Each nesting level sits nearer the camera at the origin than its parent, so children lie
		// in front.
		Assert.True(b.transform.position.z < a.transform.position.z && a.transform.position.z < gui.transform.position.z);
		Vector3 size = a.GetComponent<BoxCollider>().size;
		Near(380 * r.x, size.x); Near(180 * r.y, size.y);
		Assert.Null(b.GetComponent<BoxCollider>());
		Vector3 corner = a.GetComponent<MeshFilter>().sharedMesh.vertices[2];
		Near(190 * r.x, corner.x); Near(90 * r.y, corner.y);
		Assert.NotNull(a.GetComponent<MeshRenderer>());

		// Recreate applies the new height: 400 + 100 / 2 = 450.
		b.height = 100;
		b.Recreate();
		Near(450, Scr(gui, b).y, 0.1f);
		Assert.Empty(Host.Log.FindAll(l => l.StartsWith("Error")));
	}

	[Fact]
	public void Pointer_FiresPressClickReleaseAndDrag()
	{
		Host.Reset();
		FSMCore.SetActive(FSMStates.ASTRAHAN_SOUND_ON, this);
		var gui = Gui();
		var counts = new Count[4];
		// With no alignment set, the panel sits at the top-left, rect (0, 500, 100, 100) by the
		// same reckoning as the style test's label rect, so (50, 550) is its centre.
		var panel = Add<AccessPanelScript>(gui, p => { p.width = p.height = 100; p.addCollider = true;
			p.gameObject.AddComponent<BoxCollider>();
			p.gameObject.AddComponent<AccessBase>();
			// handlers and counts share indexes (press, click, release, drag), and each count is
			// gated on SOUND_ON, set above.
			AccessEventHandler[] handlers = { p.gameObject.AddComponent<AccessOnPress>(), p.gameObject.AddComponent<AccessOnClick>(),
				p.gameObject.AddComponent<AccessOnRelease>(), p.gameObject.AddComponent<AccessOnMouseDrag>() };
			for (int i = 0; i < 4; i++)
			{
				counts[i] = new GameObject().AddComponent<Count>();
				counts[i].fsmStates = new[] { FSMStates.ASTRAHAN_SOUND_ON };
				handlers[i].actions.Add(counts[i]);
			}
		});
		Host.MouseMove(50, 550);
		Host.Frame();
		Host.MouseDown();
		Host.Frame();
		// Press fires on the down frame; click and release wait for the up frame, and without
		// movement drag stays 0.
		Assert.Equal(1, counts[0].n);
		Host.MouseUp();
		Host.Frame();
		Assert.Equal(new[] { 1, 1, 1, 0 }, Array.ConvertAll(counts, c => c.n));

		Host.MouseDown();
		Host.Frame();
		// A 5 px move keeps the drag off (OnDragDisable); at 20 px from the press, two frames turn
		// OnDragEnable on and bring the drag count to 2.
		Host.MouseMove(55, 550);
		Host.Frame();
		Assert.True(FSMCore.IsActive(FSMStates.Mouse_Mobile_OnDragDisable));
		Host.MouseMove(70, 550);
		Host.Frames(2);
		Assert.True(FSMCore.IsActive(FSMStates.Mouse_Mobile_OnDragEnable));
		Assert.Equal(2, counts[3].n);
		// Released at (400, 300), off the panel: the drag ends, and neither click nor release is
		// counted.
		Host.MouseMove(400, 300);
		Host.MouseUp();
		Host.Frames(2);
		Assert.True(FSMCore.IsActive(FSMStates.Mouse_Mobile_OnDragDisable));
		Assert.Equal(new[] { 2, 1, 1, 2 }, Array.ConvertAll(counts, c => c.n));

		// That press ended off the panel: a press elsewhere released over the panel is no click.
		Host.MouseDown();
		Host.Frame();
		Host.MouseMove(50, 550);
		Host.MouseUp();
		Host.Frame();
		// Press and release are not counted either, so every count stays as it was.
		Assert.Equal(new[] { 2, 1, 1, 2 }, Array.ConvertAll(counts, c => c.n));
	}

	[Fact]
	public void Image_RawOrAtlasQuadAndTiles()
	{
		Host.Reset();
		var gui = Gui();
		var atlases = Atlases(gui);
		// raw keeps its texture size, 64 by 32 px; tiled stretches to 100 px, so a second tile
		// covers 36 px, uv 36 / 64 = 0.5625, and the mesh holds two quads, 8 vertices.
		var raw = Add<AccessImageScript>(gui, i => { i.material = new Material("img"); i.texture = Tex(64, 32); });
		var tiled = Add<AccessImageScript>(gui, i => { i.material = new Material("img"); i.texture = Tex(64, 32);
			i.isTiledTexture = true; i.width = 100; });
		var fromAtlas = Add<AccessImageScript>(gui, i => { i.useAtlas = true; i.atlasName = "ui"; i.regionName = "btn"; });
		// An unknown atlas name leaves an empty mesh and logs no error.
		var noAtlas = Add<AccessImageScript>(gui, i => { i.useAtlas = true; i.atlasName = "none"; i.regionName = "btn"; });
		Host.Frame();
		Assert.Empty(noAtlas.GetComponent<MeshFilter>().sharedMesh.vertices);
		Assert.Empty(Host.Log.FindAll(l => l.StartsWith("Error")));

		Vector2 r = gui.ratioScreenToWorld;
		Mesh m = raw.GetComponent<MeshFilter>().sharedMesh;
		Near(64 * r.x, m.vertices[2].x - m.vertices[0].x); Near(32 * r.y, m.vertices[2].y - m.vertices[0].y);
		Assert.Same(raw.texture, raw.renderer.sharedMaterial.mainTexture);
		m = tiled.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(8, m.vertices.Length);
		Near(0.5625f, m.uv[6].x);
		Near(100 * r.x, m.vertices[6].x - m.vertices[0].x);
		m = fromAtlas.GetComponent<MeshFilter>().sharedMesh;
		// The far uv corner is the region's x + width and y + height: (0.5 + 0.25, 0 + 0.5) =
		// (0.75, 0.5).
		Near(64 * r.x, m.vertices[2].x - m.vertices[0].x); Near(128 * r.y, m.vertices[2].y - m.vertices[0].y);
		Near(0.75f, m.uv[2].x); Near(0.5f, m.uv[2].y);
		Material atlasMaterial = atlases.atlases[0].materials[0];
		Assert.Same(atlasMaterial, fromAtlas.renderer.sharedMaterial);

		// Deactivating must destroy the raw image's renderer material, which then tests false as a
		// Unity object, while the atlas's shared material survives.
		fromAtlas.gameObject.SetActive(false);
		raw.gameObject.SetActive(false);
		Assert.True(atlasMaterial);
		Assert.False(raw.renderer.sharedMaterial);
	}

	[Fact]
	public void Atlases_LoadAndAnswerRegions()
	{
		Host.Reset();
		var gui = Gui();
		var atlases = Atlases(gui);
		var skin = Skin();
		Near(0.25f, atlases.GetAtlas("ui").GetTextureRegion("btn").rect.width);
		Assert.Null(atlases.GetAtlas("none"));
		var tr = skin.GetAtlas("skin").GetTextureRegion("label", AccessStyleState.HOVER);
		Near(0.5f, tr.rect.x);
		Assert.Same(skin.atlases[0].textures[0], tr.texture);
		// A missing region throws with a message that names what is missing: the region, the
		// style, or a state that the existing style lacks.
		Assert.Contains("'none'", Assert.ThrowsAny<Exception>(() => atlases.GetAtlas("ui").GetTextureRegion("none")).Message);
		Assert.Contains("style 'x'", Assert.ThrowsAny<Exception>(() => skin.GetAtlas("skin").GetTextureRegion("x", AccessStyleState.NORMAL)).Message);
		Assert.Contains("state 'ON_HOVER'", Assert.ThrowsAny<Exception>(() => skin.GetAtlas("skin").GetTextureRegion("label", AccessStyleState.ON_HOVER)).Message);

		// A texture added after the materials were made gets its own material on the next Init.
		skin.atlases[0].textures.Add(Tex(128, 128));
		skin.Init();
		Assert.Same(skin.atlases[0].textures[1], skin.atlases[0].materials[1].mainTexture);
		atlases.atlases[0].textures.Add(Tex(256, 256));
		atlases.Init();
		Assert.Same(atlases.atlases[0].textures[1], atlases.atlases[0].materials[1].mainTexture);
	}

	[Fact]
	public void Fonts_LoadAndAnswerByName()
	{
		Host.Reset();
		var fonts = Fonts();
		// Instance answers for the script just made; LineHeight 20 comes from the common line of
		// Bmf.
		FontData font = AccessFontsScript.Instance.GetFont("main");
		Assert.Equal(20, font.info.Common.LineHeight);
		Assert.Same(fonts.fonts[0].texture, font.material.mainTexture);
		Assert.Null(fonts.GetFont("other"));
		Material material = font.material;
		// A second Init must keep the font's existing material.
		fonts.Init();
		Assert.Same(material, font.material);
	}

	[Fact]
	public void Label_MovesTextIntoScrollViewStepOneLine()
	{
		Host.Reset();
		var gui = Gui();
		var font = Fonts().fonts[0];
		var prefabs = new GameObject();
		// Under an inactive root, the prefab stays inactive in the hierarchy; with isScroll on,
		// the label clones it and moves its text into the clone.
		prefabs.SetActive(false);
		var view = Add<AccessScrollViewScript>(prefabs.transform);
		Add<AccessScrollAreaScript>(Add<AccessScrollPanelScript>(view));
		var label = Add<AccessLabelScript>(gui, l => { l.width = 200; l.height = 40; l.isScroll = true; l.scrollViewPrefab = view.gameObject; });
		var text = Add<AccessTextScript>(label, t => { t.text = "ab\nb\na"; t.fontName = "main"; });
		Host.Frame();

		var clone = label.GetComponentInChildren<AccessScrollViewScript>();
		Assert.NotSame(view, clone);
		Assert.Same(clone.GetComponentInChildren<AccessScrollAreaScript>().transform, text.transform.parent);
		Vector2 r = gui.ratioScreenToWorld;
		// Scroll buttons step one line, the font's lineHeight of 20 px, on both axes.
		Near(20 * r.x, clone.deltaScrollButtons.x); Near(20 * r.y, clone.deltaScrollButtons.y);
		// The text is sized from its lines (16 x 60 px); the first glyph sits at its top-left by its offsets.
		Vector3[] glyphs = text.GetComponent<MeshFilter>().sharedMesh.vertices;
		// Four glyphs (a, b, b, a) at four vertices each make 16; vertex 1 is at -16 / 2 + xoffset
		// 1 = -7 and 60 / 2 - yoffset 2 = 28.
		Assert.Equal(16, glyphs.Length);
		Near(-7 * r.x, glyphs[1].x); Near(28 * r.y, glyphs[1].y);
		Assert.Same(font.material, text.renderer.sharedMaterial);

		// With isScroll off, Recreate moves the text back under the label and drops the clone.
		label.isScroll = false;
		label.Recreate();
		Assert.Same(label.transform, text.transform.parent);
		Assert.Null(label.GetComponentInChildren<AccessScrollViewScript>());
		Assert.Empty(Host.Log.FindAll(l => l.StartsWith("Error")));
	}

	[Fact]
	public void Joystick_DragInsideUnitCircleAndDoubleTap()
	{
		Host.Reset();
		var gui = Gui();
		// Centred on the 800 by 600 screen, the 200 px joystick has its centre at (400, 300).
		var joy = Add<AccessJoystickScript>(gui, j => { j.width = j.height = 200; j.addCollider = true;
			j.alignHorizontal = AccessLayoutScript.AlignHorizontal.CENTER; j.alignVertical = AccessLayoutScript.AlignVertical.CENTER; });
		int taps = 0;
		// The owner is a live GameObject, since listeners of a destroyed owner no longer run.
		Manager.MessageRegister(new GameObject(), joy.doubleTapMessageName, () => taps++);
		Host.MouseMove(400, 300);
		Host.Frames(20);
		Host.MouseDown();
		Host.Frame();
		Host.MouseMove(410, 300);
		Host.Frame();
		// pos is the world offset over sensitivity, here 10 px times the ratio; the far move caps
		// its length at 1, and release returns it to 0.
		Near(10 * gui.ratioScreenToWorld.x / joy.sensitivity, joy.pos.x);
		Host.MouseMove(700, 500);
		Host.Frame();
		Near(1, joy.pos.magnitude);
		Host.MouseUp();
		Host.Frame();
		Assert.Equal(0, joy.pos.magnitude);
		Assert.Equal(0, taps);
		// A press a few frames after the previous one is a double tap and sends the message; after
		// 20 idle frames, a press is too late for one.
		Host.MouseMove(400, 300);
		Host.MouseDown();
		Host.Frame();
		Assert.Equal(1, taps);
		Host.MouseUp();
		Host.Frames(20);
		Host.MouseDown();
		Host.Frame();
		Assert.Equal(1, taps);
	}

	[Fact]
	public void Style_StateFromSkinAndCullByMargins()
	{
		Host.Reset();
		var gui = Gui();
		var skin = Skin();
		var label = Add<AccessLabelScript>(gui, l => { l.width = 200; l.height = 40; l.addCollider = true; l.guiAtlasName = "skin"; l.styleName = "label"; });
		Add<AccessTextScript>(label);
		Host.Frame();
		Mesh m = label.GetComponent<MeshFilter>().sharedMesh;
		// NORMAL's region gives uv[2].x = 0 + 0.5 = 0.5 and HOVER's gives 0.5 + 0.5 = 1, written
		// into the same mesh.
		Near(0.5f, m.uv[2].x);
		Assert.Same(skin.atlases[0].materials[0], label.renderer.sharedMaterial);
		label.State = AccessStyleState.HOVER;
		Near(1, m.uv[2].x);
		// Setting the state already held must leave the mesh untouched.
		m.uv = new Vector2[0];
		label.State = AccessStyleState.HOVER;
		Assert.Empty(m.uv);

		// The label's rect is (0, 560, 200, 40): its top on the grown edge is shown, 8 px past it is not.
		label.SetCull(new Rect(0, 0, 800, 596), new Vector4(0, 500, 0, 4));
		Assert.True(label.renderer.enabled && label.collider.enabled);
		// The fourth margin moves the top edge: 596 + 4 = 600 meets the label's top, while 600 - 8
		// = 592 falls short; renderer and collider switch together.
		label.SetCull(new Rect(0, 0, 800, 600), new Vector4(0, 0, 0, -8));
		Assert.False(label.renderer.enabled || label.collider.enabled);
	}

	[Fact]
	public void MissingData_SaysWhatIsMissing()
	{
		Host.Reset();
		// Each script lacks one piece and must log one error, in activation order: atlas material,
		// info files for 'bare' and 'gbare', font material, and the description of 'nofile'.
		Add<AccessAtlasesScript>(null);
		Add<AccessAtlasesScript>(null, a => { a.atlasMaterial = new Material("m"); a.atlases.Add(new Atlas { name = "bare", textures = new List<Texture2D> { Tex(8, 8) } }); });
		Add<AccessGUIAtlasesScript>(null, a => { a.atlasMaterial = new Material("m"); a.atlases.Add(new GUIAtlas { name = "gbare", textures = new List<Texture2D> { Tex(8, 8) } }); });
		Add<AccessFontsScript>(null);
		Add<AccessFontsScript>(null, f => { f.fontMaterial = new Material("m"); f.fonts.Add(new FontData { name = "nofile" }); });
		Assert.Equal(new[] { "Material for GUI atlas not specified", "Texture/information files are missing for atlas 'bare'",
			"Texture/information files are missing for atlas 'gbare'", "Material for GUI text not specified", "Description file is missing for font 'nofile'" },
			Host.Log.FindAll(l => l.StartsWith("Error")).ConvertAll(l => l.Replace("Error: Exception: ", "")));
	}

	/// <summary>
	/// The same check with a tolerance given by the caller, used at 0.1 for the layout's screen
	/// positions.
	/// </summary>
	static void Near(float expected, float actual, float tolerance) { Assert.InRange(actual, expected - tolerance, expected + tolerance); }
}
