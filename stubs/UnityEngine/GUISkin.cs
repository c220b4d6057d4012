// Stand-in for the Unity engine (not the real engine): a skin of named IMGUI styles.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// A skin here holds only twelve preset styles, looked up by name with case ignored. Its
	/// settings always report that a double click selects a word and a triple click a line, where
	/// Unity lets both be set.
	/// </summary>
	public sealed class GUISettings {
		public bool doubleClickSelectsWord { get { return true; } }
		public bool tripleClickSelectsLine { get { return true; } }
	}

	public sealed class GUISkin : ScriptableObject {
		public Font font = new Font();
		internal GUIStyle box = S("box");
		public GUIStyle button = S("button"), toggle = S("toggle"), label = S("label"), textField = S("textfield"), textArea = S("textarea", true);
		internal GUIStyle horizontalSlider = S("horizontalslider", false, 0, 12), horizontalSliderThumb = S("horizontalsliderthumb", false, 10, 12);
		internal GUIStyle verticalSlider = S("verticalslider", false, 12, 0), verticalSliderThumb = S("verticalsliderthumb", false, 12, 10);
		public GUIStyle horizontalScrollbar = S("horizontalscrollbar", false, 0, 15), verticalScrollbar = S("verticalscrollbar", false, 15, 0);
		readonly GUISettings m_Settings = new GUISettings();
		public GUISettings settings { get { return m_Settings; } }

		static GUIStyle S(string name, bool wordWrap = false, float fixedWidth = 0, float fixedHeight = 0) {
			return new GUIStyle { name = name, wordWrap = wordWrap, fixedWidth = fixedWidth, fixedHeight = fixedHeight };
		}

		IEnumerable<GUIStyle> Styles() {
			return new[] { box, button, toggle, label, textField, textArea, horizontalSlider, horizontalSliderThumb, verticalSlider,
				verticalSliderThumb, horizontalScrollbar, verticalScrollbar };
		}

		public GUIStyle FindStyle(string styleName) {
			foreach (GUIStyle s in Styles())
				if (s != null && string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}

		public IEnumerator GetEnumerator() { return Styles().GetEnumerator(); }
	}
}
