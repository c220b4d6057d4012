// Stand-in for the Unity engine (not the real engine): IMGUI controls, groups, scroll views and the drawing record.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine {
	internal class ScrollViewState {
		public Rect position, view;
		public Vector2 scroll, visible;
		public bool apply;
	}

	public static class GUI {
		struct Clip { public Vector2 offset; public Rect rect; public ScrollViewState scroll; }
		static readonly Rect s_Everywhere = new Rect(-1e7f, -1e7f, 2e7f, 2e7f);
		static List<Clip> s_Clips = new List<Clip>();
		static Matrix4x4 s_Matrix = Matrix4x4.identity;
		static GUISkin s_Skin;
		internal static GUISkin s_DefaultSkin;
		internal static string s_Tooltip = "", s_LastTooltip = "";
		internal static bool s_TooltipSet;

		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true;
		public static bool changed;
		public static int depth { get { return GUIPass.Depth; } set { GUIPass.Depth = value; } }
		public static Matrix4x4 matrix { get { return s_Matrix; } set { s_Matrix = value; UpdateMouse(); } }
		public static GUISkin skin {
			get {
				if (s_Skin) return s_Skin;
				if (!s_DefaultSkin) s_DefaultSkin = new GUISkin();
				return s_DefaultSkin;
			}
			set { s_Skin = value; }
		}
		public static string tooltip {
			get { return s_TooltipSet ? s_Tooltip : s_LastTooltip; }
			set { s_Tooltip = value ?? ""; s_TooltipSet = true; }
		}

		internal static void Begin() {
			s_Matrix = Matrix4x4.identity;
			color = backgroundColor = contentColor = Color.white;
			enabled = true; changed = false; s_Skin = null;
			s_Clips.Clear();
			s_Clips.Add(new Clip { rect = s_Everywhere });
			UpdateMouse();
		}

		static Clip Top { get { return s_Clips.Count > 0 ? s_Clips[s_Clips.Count - 1] : new Clip { rect = s_Everywhere }; } }

		static void UpdateMouse() {
			Event e = Event.current;
			if (e != null) e.mousePosition = (Vector2)s_Matrix.inverse.MultiplyPoint(e.screenMouse) - Top.offset;
		}

		internal static Vector2 ToScreen(Vector2 p) {
			return Event.current == null ? p : (Vector2)s_Matrix.MultiplyPoint(p + Top.offset);
		}

		static Rect Intersect(Rect a, Rect b) {
			return Rect.MinMaxRect(Mathf.Max(a.xMin, b.xMin), Mathf.Max(a.yMin, b.yMin), Mathf.Min(a.xMax, b.xMax), Mathf.Min(a.yMax, b.yMax));
		}

		static Rect Ordered(Rect r) {
			return Rect.MinMaxRect(Mathf.Min(r.xMin, r.xMax), Mathf.Min(r.yMin, r.yMax), Mathf.Max(r.xMin, r.xMax), Mathf.Max(r.yMin, r.yMax));
		}

		static Rect Absolute(Rect r) { Vector2 o = Top.offset; return Ordered(new Rect(r.x + o.x, r.y + o.y, r.width, r.height)); }

		internal static bool Inside(Rect r) {
			Vector2 m = Event.current.mousePosition;
			return r.Contains(m) && Top.rect.Contains(m + Top.offset);
		}

		static string F(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }
		internal static string F(Vector2 v) { return "(" + F(v.x) + "," + F(v.y) + ")"; }
		internal static string F(Rect r) { return "(" + F(r.x) + "," + F(r.y) + "," + F(r.width) + "," + F(r.height) + ")"; }
		internal static string F(Color c) { return "RGBA(" + F(c.r) + "," + F(c.g) + "," + F(c.b) + "," + F(c.a) + ")"; }
		internal static string Target {
			get { RenderTexture rt = RenderTexture.active; return " target=" + (rt ? (string.IsNullOrEmpty(rt.name) ? "RenderTexture" : rt.name) : "screen"); }
		}
		static Rect TargetRect {
			get { RenderTexture rt = RenderTexture.active; return rt ? new Rect(0, 0, rt.width, rt.height) : new Rect(0, 0, Screen.width, Screen.height); }
		}
		static bool Repainting { get { return Event.current != null && Event.current.type == EventType.Repaint; } }

		/// <summary>
		/// Unity paints the control, but this stub paints nothing. Only during Repaint, it writes
		/// one text line to Host.Draw holding the kind, the screen rect, the quoted text with
		/// newlines escaped, any texture, the style name and font size, the tint and the caller's
		/// extra flags.
		/// </summary>
		internal static void Record(string kind, Rect position, GUIContent content, GUIStyle style, string extra) {
			if (!Repainting) return;
			if (content != null && !string.IsNullOrEmpty(content.tooltip) && Inside(position)) tooltip = content.tooltip;
			var b = new StringBuilder();
			if (content != null) {
				b.Append(" \"").Append((content.text ?? "").Replace("\n", "\\n")).Append('"');
				if (content.image) b.Append(" tex=").Append(content.image.name);
			}
			if (style != null && style.name != "") b.Append(" style=").Append(style.name);
			if (style != null && style.fontSize > 0) b.Append(" size=").Append(style.fontSize);
			b.Append(" color=").Append(F(Color.Mul(color, contentColor)));
			if (backgroundColor.r != 1 || backgroundColor.g != 1 || backgroundColor.b != 1 || backgroundColor.a != 1) b.Append(" bg=").Append(F(Color.Mul(color, backgroundColor)));
			Line(kind, position, b.Append(extra).ToString());
		}

		/// <summary>
		/// A control whose rect is cut away entirely by the group clip, or by the screen or active
		/// render texture, is left out of the record, where Unity would just clip its pixels. The
		/// rect written is the bounding box of the matrix-transformed corners.
		/// </summary>
		static void Line(string kind, Rect position, string body) {
			Rect abs = Absolute(position), r = Intersect(abs, Top.rect);
			if ((r.width <= 0 || r.height <= 0) && abs.width > 0 && abs.height > 0) return;
			Vector2 a = s_Matrix.MultiplyPoint(new Vector2(r.xMin, r.yMin)), c = s_Matrix.MultiplyPoint(new Vector2(r.xMax, r.yMax));
			Vector2 b = s_Matrix.MultiplyPoint(new Vector2(r.xMax, r.yMin)), d = s_Matrix.MultiplyPoint(new Vector2(r.xMin, r.yMax));
			Rect s = Rect.MinMaxRect(Mathf.Min(Mathf.Min(a.x, b.x), Mathf.Min(c.x, d.x)), Mathf.Min(Mathf.Min(a.y, b.y), Mathf.Min(c.y, d.y)),
				Mathf.Max(Mathf.Max(a.x, b.x), Mathf.Max(c.x, d.x)), Mathf.Max(Mathf.Max(a.y, b.y), Mathf.Max(c.y, d.y)));
			Rect t = Intersect(s, TargetRect);
			if ((t.width <= 0 || t.height <= 0) && s.width > 0 && s.height > 0) return;
			Host.Draw(kind + " " + F(t.width >= 0 && t.height >= 0 ? t : s) + body + (enabled ? "" : " disabled") + Target);
		}

		static void Image(string kind, Rect position, Texture image, string extra) {
			if (!Repainting || !image) return;
			Line(kind, position, " tex=" + image.name + " color=" + F(color) + extra);
		}

		public static void Label(Rect position, string text) { Label(position, GUIContent.Temp(text), skin.label); }
		public static void Label(Rect position, Texture image) { Label(position, GUIContent.Temp(image), skin.label); }
		public static void Label(Rect position, GUIContent content) { Label(position, content, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, GUIContent.Temp(text), style); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Label(position, GUIContent.Temp(image), style); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Record("Label", position, content, style, ""); }

		public static void Box(Rect position, string text) { Box(position, GUIContent.Temp(text), skin.box); }
		public static void Box(Rect position, Texture image) { Box(position, GUIContent.Temp(image), skin.box); }
		public static void Box(Rect position, GUIContent content) { Box(position, content, skin.box); }
		public static void Box(Rect position, string text, GUIStyle style) { Box(position, GUIContent.Temp(text), style); }
		public static void Box(Rect position, Texture image, GUIStyle style) { Box(position, GUIContent.Temp(image), style); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) {
			GUIUtility.GetControlID(0, FocusType.Passive);
			Record("Box", position, content, style, "");
		}

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, 0, true, 0); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image, scaleMode, true, 0); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image, scaleMode, alphaBlend, 0); }
		/// <summary>
		/// alphaBlend is ignored and nothing is drawn, unlike Unity. The texture only appears as a
		/// DrawTexture record, with uv written when ScaleAndCrop crops it.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) {
			if (!image) return;
			float aspect = imageAspect != 0 ? imageAspect : image.height > 0 ? (float)image.width / image.height : 1, rectAspect = position.width / position.height;
			Rect uv = new Rect(0, 0, 1, 1);
			if (scaleMode == ScaleMode.ScaleToFit) {
				if (rectAspect > aspect) { float w = position.height * aspect; position = new Rect(position.x + (position.width - w) / 2, position.y, w, position.height); }
				else { float h = position.width / aspect; position = new Rect(position.x, position.y + (position.height - h) / 2, position.width, h); }
			} else if (scaleMode == ScaleMode.ScaleAndCrop) {
				if (rectAspect > aspect) { float v = aspect / rectAspect; uv = new Rect(0, (1 - v) / 2, 1, v); }
				else { float u = rectAspect / aspect; uv = new Rect((1 - u) / 2, 0, u, 1); }
			}
			Image("DrawTexture", position, image, uv.width < 1 || uv.height < 1 ? " uv=" + F(uv) : "");
		}
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTextureWithTexCoords(position, image, texCoords, true); }
		/// <summary>
		/// alphaBlend is ignored here as well.
		/// </summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend) {
			Image("DrawTexture", position, image, " uv=" + F(texCoords));
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style) {
			int id = GUIUtility.GetControlID(FocusType.Passive, position);
			if (Event.current.type == EventType.Repaint) Record("Button", position, content, style, GUIUtility.hotControl == id ? " active" : "");
			return Clicked(id, position);
		}

		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) {
			int id = GUIUtility.GetControlID(FocusType.Passive, position);
			if (Event.current.type == EventType.Repaint) Record("Toggle", position, content, style, value ? " on" : "");
			return Clicked(id, position) ? !value : value;
		}

		static bool Clicked(int id, Rect position) {
			Event e = Event.current;
			switch (e.GetTypeForControl(id)) {
				case EventType.MouseDown:
					if (Inside(position)) { GUIUtility.hotControl = id; e.Use(); }
					break;
				case EventType.MouseDrag:
					if (GUIUtility.hotControl == id) e.Use();
					break;
				case EventType.MouseUp:
					if (GUIUtility.hotControl != id) break;
					GUIUtility.hotControl = 0;
					e.Use();
					if (Inside(position)) { changed = true; return true; }
					break;
			}
			return false;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			return Slider(position, value, leftValue, rightValue, slider, thumb, true);
		}
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb) {
			return Slider(position, value, topValue, bottomValue, slider, thumb, false);
		}

		static float Slider(Rect position, float value, float start, float end, GUIStyle slider, GUIStyle thumb, bool horizontal) {
			int id = GUIUtility.GetControlID(FocusType.Passive, position);
			Event e = Event.current;
			switch (e.GetTypeForControl(id)) {
				case EventType.MouseDown:
				case EventType.MouseDrag:
					if (e.type == EventType.MouseDown ? !Inside(position) : GUIUtility.hotControl != id) break;
					GUIUtility.hotControl = id;
					e.Use();
					float size = horizontal ? thumb.fixedWidth : thumb.fixedHeight, span = (horizontal ? position.width : position.height) - size;
					float at = (horizontal ? e.mousePosition.x - position.x : e.mousePosition.y - position.y) - size / 2;
					float v = start + Mathf.Clamp(span > 0 ? at / span : 0, 0, 1) * (end - start);
					if (v != value) { value = v; changed = true; }
					break;
				case EventType.MouseUp:
					if (GUIUtility.hotControl == id) { GUIUtility.hotControl = 0; e.Use(); }
					break;
				case EventType.Repaint:
					Record(horizontal ? "HorizontalSlider" : "VerticalSlider", position, null, slider, " value=" + F(value));
					break;
			}
			return value;
		}

		public static string TextField(Rect position, string text, GUIStyle style) {
			GUIContent content = GUIContent.Temp(text);
			DoTextField(position, GUIUtility.GetControlID(FocusType.Keyboard, position), content, false, -1, style);
			return content.text;
		}
		public static string TextArea(Rect position, string text, GUIStyle style) { return TextArea(position, text, -1, style); }
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) {
			GUIContent content = GUIContent.Temp(text);
			DoTextField(position, GUIUtility.GetControlID(FocusType.Keyboard, position), content, true, maxLength, style);
			return content.text;
		}
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) {
			EventType t = Event.current.type;
			GUIContent content = GUIContent.Temp(t == EventType.Repaint || t == EventType.MouseDown ? new string(maskChar, password.Length) : password);
			bool wasChanged = changed;
			changed = false;
			DoTextField(position, GUIUtility.GetControlID(FocusType.Keyboard, position), content, false, maxLength, style);
			string result = changed ? content.text : password;
			changed |= wasChanged;
			return result;
		}

		static void DoTextField(Rect position, int id, GUIContent content, bool multiline, int maxLength, GUIStyle style) {
			if (maxLength >= 0 && content.text.Length > maxLength) content.text = content.text.Substring(0, maxLength);
			var editor = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), id);
			editor.content.text = content.text;
			editor.SaveBackup();
			editor.position = position;
			editor.style = style;
			editor.multiline = multiline;
			editor.controlID = id;
			editor.ClampPos();
			Event e = Event.current;
			bool edited = false;
			switch (e.GetTypeForControl(id)) {
				case EventType.MouseDown:
					if (!Inside(position)) break;
					GUIUtility.hotControl = GUIUtility.keyboardControl = id;
					editor.hasFocus = true;
					editor.MoveCursorToPosition(e.mousePosition);
					if (e.clickCount == 2) editor.SelectCurrentWord();
					e.Use();
					break;
				case EventType.MouseDrag:
					if (GUIUtility.hotControl != id) break;
					editor.SelectToPosition(e.mousePosition);
					e.Use();
					break;
				case EventType.MouseUp:
					if (GUIUtility.hotControl == id) { GUIUtility.hotControl = 0; e.Use(); }
					break;
				case EventType.KeyDown:
					if (GUIUtility.keyboardControl != id) return;
					if (editor.HandleKeyEvent(e)) { edited = true; break; }
					char c = e.character;
					if (e.keyCode == KeyCode.Tab || c == '\t' || c == '\n' && !multiline) return;
					Font font = style.font ? style.font : skin.font;
					if (font.HasCharacter(c) || c == '\n') { editor.Insert(c); edited = true; }
					else e.Use();
					break;
				case EventType.Repaint:
					if (GUIUtility.keyboardControl == id) editor.DrawCursor(content.text);
					else Record(multiline ? "TextArea" : "TextField", position, content, style, "");
					break;
			}
			if (GUIUtility.keyboardControl == id) GUIUtility.textFieldInput = true;
			if (!edited) return;
			changed = true;
			content.text = editor.content.text;
			if (maxLength >= 0 && content.text.Length > maxLength) content.text = content.text.Substring(0, maxLength);
			e.Use();
		}

		public static void BeginGroup(Rect position) { BeginGroup(position, GUIContent.Temp(""), GUIStyle.none); }
		public static void BeginGroup(Rect position, string text) { BeginGroup(position, GUIContent.Temp(text), GUIStyle.none); }
		public static void BeginGroup(Rect position, Texture image) { BeginGroup(position, GUIContent.Temp(image), GUIStyle.none); }
		public static void BeginGroup(Rect position, GUIContent content) { BeginGroup(position, content, GUIStyle.none); }
		public static void BeginGroup(Rect position, GUIStyle style) { BeginGroup(position, GUIContent.Temp(""), style); }
		public static void BeginGroup(Rect position, string text, GUIStyle style) { BeginGroup(position, GUIContent.Temp(text), style); }
		public static void BeginGroup(Rect position, Texture image, GUIStyle style) { BeginGroup(position, GUIContent.Temp(image), style); }
		public static void BeginGroup(Rect position, GUIContent content, GUIStyle style) {
			GUIUtility.GetControlID(0, FocusType.Passive);
			if (style != GUIStyle.none || !string.IsNullOrEmpty(content.text) || content.image) Record("Group", position, content, style, "");
			Push(position, Vector2.zero, null);
		}
		public static void EndGroup() { Pop(); }

		static void Push(Rect position, Vector2 scroll, ScrollViewState state) {
			Clip top = Top;
			Rect abs = Absolute(position);
			s_Clips.Add(new Clip { rect = Intersect(top.rect, abs), offset = new Vector2(abs.x, abs.y) - scroll, scroll = state });
			UpdateMouse();
		}

		static Clip Pop() {
			Clip top = Top;
			if (s_Clips.Count > 1) s_Clips.RemoveAt(s_Clips.Count - 1);
			UpdateMouse();
			return top;
		}

		/// <summary>
		/// The scrollbars are only recorded and are never clicked or dragged, so the scroll
		/// position changes here only through the wheel in EndScrollView, while in Unity the
		/// scrollbars are live controls.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar) {
			int id = GUIUtility.GetControlID(0, FocusType.Passive);
			var state = (ScrollViewState)GUIUtility.GetStateObject(typeof(ScrollViewState), id);
			if (state.apply) { scrollPosition = state.scroll; state.apply = false; }
			Rect clip = position;
			bool needH = viewRect.width > clip.width;
			if (needH) clip.height -= horizontalScrollbar.fixedHeight;
			bool needV = viewRect.height > clip.height;
			if (needV) clip.width -= verticalScrollbar.fixedWidth;
			if (needV && !needH && viewRect.width > clip.width) { needH = true; clip.height -= horizontalScrollbar.fixedHeight; }
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(viewRect.width - clip.width, 0));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(viewRect.height - clip.height, 0));
			if (needH && horizontalScrollbar.fixedHeight > 0)
				Record("HorizontalScrollbar", new Rect(position.x, position.yMax - horizontalScrollbar.fixedHeight, clip.width, horizontalScrollbar.fixedHeight), null, horizontalScrollbar, " value=" + F(scrollPosition.x));
			if (needV && verticalScrollbar.fixedWidth > 0)
				Record("VerticalScrollbar", new Rect(position.xMax - verticalScrollbar.fixedWidth, position.y, verticalScrollbar.fixedWidth, clip.height), null, verticalScrollbar, " value=" + F(scrollPosition.y));
			state.position = position; state.view = viewRect; state.scroll = scrollPosition; state.visible = new Vector2(clip.width, clip.height);
			Push(clip, scrollPosition + new Vector2(viewRect.x, viewRect.y), state);
			return scrollPosition;
		}

		public static void EndScrollView() { EndScrollView(true); }
		public static void EndScrollView(bool handleScrollWheel) {
			ScrollViewState state = Pop().scroll;
			Event e = Event.current;
			if (state == null || !handleScrollWheel || e.type != EventType.ScrollWheel || !state.position.Contains(e.mousePosition)) return;
			state.scroll.x = Mathf.Clamp(state.scroll.x + e.delta.x * 20, 0, Mathf.Max(state.view.width - state.visible.x, 0));
			state.scroll.y = Mathf.Clamp(state.scroll.y + e.delta.y * 20, 0, Mathf.Max(state.view.height - state.visible.y, 0));
			state.apply = true;
			e.Use();
		}

		public static void SetNextControlName(string name) { GUIUtility.nextName = name; }
		public static void FocusControl(string name) {
			int id;
			GUIUtility.keyboardControl = name != null && GUIUtility.names.TryGetValue(name, out id) ? id : 0;
			GUIUtility.focusName = name;
		}

		/// <summary>
		/// These window calls do nothing here, while Unity reorders or focuses the window with that
		/// ID.
		/// </summary>
		public static void BringWindowToBack(int windowID) { }
		public static void BringWindowToFront(int windowID) { }
		public static void FocusWindow(int windowID) { }
		public static void UnfocusWindow() { }
	}
}
