// Stand-in for the Unity engine (not the real engine): immediate-mode lines and quads, recorded as drawing lines.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine {
	public static class GL {
		public const int LINES = 1, QUADS = 7;
		static int s_Mode;
		static Color s_Color = UnityEngine.Color.white;
		static readonly List<Vector2> s_Vertices = new List<Vector2>();

		static bool Recording { get { return Event.current == null || Event.current.type == EventType.Repaint; } }

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void Begin(int mode) { s_Mode = mode; s_Vertices.Clear(); }
		public static void Color(Color c) { s_Color = c; }
		public static void TexCoord2(float x, float y) { }
		public static void Vertex3(float x, float y, float z) { s_Vertices.Add(GUI.ToScreen(new Vector2(x, y))); }

		/// <summary>
		/// Draws no geometry and only records one text line of the vertices, and only when there is
		/// no current event or during Repaint, whereas Unity's GL draws on every call.
		/// </summary>
		public static void End() {
			if (!Recording) return;
			var b = new StringBuilder(s_Mode == LINES ? "GL.LINES" : s_Mode == QUADS ? "GL.QUADS" : "GL." + s_Mode);
			foreach (Vector2 v in s_Vertices) b.Append(' ').Append(GUI.F(v));
			Host.Draw(b.Append(" color=").Append(GUI.F(s_Color)).Append(GUI.Target).ToString());
		}

		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) {
			if (Recording) Host.Draw("GL.Clear" + (clearColor ? " color=" + GUI.F(backgroundColor) : "") + (clearDepth ? " depth" : "") + GUI.Target);
		}
	}
}
