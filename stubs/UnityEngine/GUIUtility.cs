// Stand-in for the Unity engine (not the real engine): IMGUI control ids, hot and keyboard control, state objects.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Control ids ignore the hint and the position and just count up from the current behaviour's
	/// base, where Unity also uses the hint.
	/// </summary>
	public static class GUIUtility {
		public static int hotControl;
		public static int keyboardControl;
		internal static bool textFieldInput { get; set; }
		internal static Dictionary<int, object> states = new Dictionary<int, object>();
		internal static int idBase, idCount;
		internal static string nextName, focusName;
		internal static Dictionary<string, int> names = new Dictionary<string, int>();

		public static int GetControlID(FocusType focus, Rect position) { return GetControlID(0, focus); }

		public static int GetControlID(int hint, FocusType focus) {
			int id = idBase + ++idCount;
			if (nextName != null) {
				names[nextName] = id;
				if (nextName == focusName) { keyboardControl = id; focusName = null; }
				nextName = null;
			}
			return id;
		}

		public static object GetStateObject(Type t, int controlID) {
			object o;
			if (!states.TryGetValue(controlID, out o) || o.GetType() != t) states[controlID] = o = Activator.CreateInstance(t);
			return o;
		}
	}
}
