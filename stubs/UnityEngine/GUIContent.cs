// Stand-in for the Unity engine (not the real engine): text, image and tooltip of an IMGUI control.
namespace UnityEngine {
	public class GUIContent {
		string m_Text = "", m_Tooltip = "";
		Texture m_Image;
		public string text { get { return m_Text; } set { m_Text = value; } }
		public Texture image { get { return m_Image; } set { m_Image = value; } }
		public string tooltip { get { return m_Tooltip; } set { m_Tooltip = value; } }

		public GUIContent() { }
		public GUIContent(string text, string tooltip) { m_Text = text; m_Tooltip = tooltip; }
		public GUIContent(GUIContent src) { m_Text = src.m_Text; m_Tooltip = src.m_Tooltip; m_Image = src.m_Image; }

		internal static GUIContent Temp(string text) { return new GUIContent(text, ""); }
		internal static GUIContent Temp(Texture image) { return new GUIContent { m_Image = image }; }
	}
}
