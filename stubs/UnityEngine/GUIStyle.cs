// Stand-in for the Unity engine (not the real engine): IMGUI styles with a fixed-width font metric.
using System;

namespace UnityEngine {
	public class GUIStyleState {
		public Texture2D background;
		internal GUIStyleState Copy() { return new GUIStyleState { background = background }; }
	}

	public class GUIStyle {
		internal string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public float fixedWidth, fixedHeight;
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool richText, wordWrap;

		internal static GUIStyle s_None;
		public static GUIStyle none { get { return s_None ?? (s_None = new GUIStyle()); } }

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) {
			name = other.name; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight; font = other.font; fontSize = other.fontSize;
			fontStyle = other.fontStyle; alignment = other.alignment; richText = other.richText; wordWrap = other.wordWrap;
			normal = other.normal.Copy(); hover = other.hover.Copy(); active = other.active.Copy(); focused = other.focused.Copy();
			onNormal = other.onNormal.Copy(); onHover = other.onHover.Copy(); onActive = other.onActive.Copy(); onFocused = other.onFocused.Copy();
		}

		internal float charWidth { get { return (fontSize > 0 ? fontSize : 13) * 0.6f; } }
		internal float lineHeight { get { return (fontSize > 0 ? fontSize : 13) * 1.2f; } }

		internal int LineCount(string text, float width) {
			int lines = 0, perLine = Math.Max(1, (int)(width / charWidth));
			foreach (string para in (text ?? "").Split('\n')) {
				if (!wordWrap || width <= 0 || para.Length <= perLine) { lines++; continue; }
				int len = 0;
				lines++;
				foreach (string word in para.Split(' ')) {
					if (len > 0 && len + 1 + word.Length > perLine) { lines++; len = 0; }
					else if (len > 0) len++;
					len += word.Length;
					while (len > perLine) { lines++; len -= perLine; }
				}
			}
			return lines;
		}

		/// <summary>
		/// Height here comes only from a fixed-width metric and line count. Unity measures with the
		/// real font.
		/// </summary>
		public float CalcHeight(GUIContent content, float width) {
			if (fixedHeight > 0) return fixedHeight;
			string text = content.text;
			if (string.IsNullOrEmpty(text) && content.image != null) return content.image.height;
			return LineCount(text, width) * lineHeight;
		}

		/// <summary>
		/// Widths use the same fixed per-character metric, not Unity's measurement with the real
		/// font.
		/// </summary>
		public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth) {
			if (fixedWidth > 0) { minWidth = maxWidth = fixedWidth; return; }
			int longest = 0, word = 0;
			foreach (string para in (content.text ?? "").Split('\n')) {
				longest = Math.Max(longest, para.Length);
				foreach (string w in para.Split(' ')) word = Math.Max(word, w.Length);
			}
			float image = content.image != null ? content.image.width : 0;
			maxWidth = longest * charWidth + image;
			minWidth = wordWrap ? word * charWidth + image : maxWidth;
		}

		internal int IndexAt(Rect position, string text, Vector2 point) {
			string[] lines = text.Split('\n');
			int line = Mathf.RoundToInt(Mathf.Clamp(Mathf.Floor((point.y - position.y) / lineHeight), 0, lines.Length - 1));
			int index = 0;
			for (int i = 0; i < line; i++) index += lines[i].Length + 1;
			return index + (int)Mathf.Clamp(Mathf.Round((point.x - position.x) / charWidth), 0, lines[line].Length);
		}

		public void Draw(Rect position, GUIContent content, int controlID) { Draw(position, content, controlID, false); }
		public void Draw(Rect position, GUIContent content, int controlID, bool on) {
			GUI.Record("Draw", position, content, this, on ? " on" : "");
		}
	}
}
