// Stand-in for the Unity engine (not the real engine): the text editing state behind IMGUI text fields.
namespace UnityEngine {
	public class TextEditor {
		public enum DblClickSnapping : byte { WORDS, PARAGRAPHS }
		internal const KeyCode Backspace = (KeyCode)8;

		public GUIContent content = new GUIContent();
		public GUIStyle style = GUIStyle.none;
		public Rect position;
		public bool multiline;
		public int controlID;
		internal int pos, selectPos;
		private bool m_HasFocus;
		DblClickSnapping m_Snapping;
		bool m_WholeWords;
		string m_OldText;

		internal bool hasFocus { get { return m_HasFocus; } set { m_HasFocus = value; } }
		string text { get { return content.text ?? ""; } set { content.text = value; } }

		internal void CheckFocus() {
			if (m_HasFocus) return;
			m_HasFocus = true;
			selectPos = 0;
			pos = multiline ? 0 : text.Length;
		}

		public void ClampPos() {
			pos = Mathf.RoundToInt(Mathf.Clamp(pos, 0, text.Length));
			selectPos = Mathf.RoundToInt(Mathf.Clamp(selectPos, 0, text.Length));
		}

		public void SaveBackup() { m_OldText = text; }
		public void DblClickSnap(DblClickSnapping snapping) { m_Snapping = snapping; }
		public void MouseDragSelectsWholeWords(bool on) { m_WholeWords = on; }
		public void MoveTextEnd() { pos = selectPos = text.Length; }

		public void MoveCursorToPosition(Vector2 cursorPosition) {
			pos = style.IndexAt(position, text, cursorPosition);
			if (Event.current == null || !Event.current.shift) selectPos = pos;
		}

		public void SelectToPosition(Vector2 cursorPosition) {
			pos = style.IndexAt(position, text, cursorPosition);
			if (!m_WholeWords) return;
			bool back = pos < selectPos;
			if (m_Snapping == DblClickSnapping.WORDS) pos = back ? WordStart(pos) : WordEnd(pos);
			else pos = back ? LineStart(pos) : LineEnd(pos);
		}

		public void SelectCurrentWord() { selectPos = WordStart(pos); pos = WordEnd(pos); }
		public void SelectCurrentParagraph() { selectPos = LineStart(pos); pos = LineEnd(pos); }

		int WordStart(int i) { while (i > 0 && char.IsLetterOrDigit(text[i - 1])) i--; return i; }
		int WordEnd(int i) { while (i < text.Length && char.IsLetterOrDigit(text[i])) i++; return i; }
		int LineStart(int i) { return i > 0 ? text.LastIndexOf('\n', i - 1) + 1 : 0; }
		int LineEnd(int i) { int n = text.IndexOf('\n', i); return n < 0 ? text.Length : n; }

		public void ReplaceSelection(string replace) {
			int start = System.Math.Min(pos, selectPos), end = System.Math.Max(pos, selectPos);
			text = text.Substring(0, start) + replace + text.Substring(end);
			pos = selectPos = start + replace.Length;
		}

		public void Insert(char c) { ReplaceSelection(c.ToString()); }

		public bool HandleKeyEvent(Event e) {
			CheckFocus();
			// Backspace is the only key handled here; Unity's TextEditor also handles cursor
			// movement, delete, copy and paste.
			if (e.keyCode != Backspace) return false;
			if (pos != selectPos) ReplaceSelection("");
			else if (pos > 0) { text = text.Remove(pos - 1, 1); pos = selectPos = pos - 1; }
			return true;
		}

		public void DrawCursor(string text) {
			CheckFocus();
			GUI.Record("Cursor", position, new GUIContent(text, content.tooltip), style, " cursor=" + pos + " select=" + selectPos);
		}
	}
}
