// Stand-in for the Unity engine (not the real engine): IMGUI events.
namespace UnityEngine {
	public enum EventType {
		MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8,
		DragUpdated = 9, DragPerform = 10, Used = 12, ValidateCommand = 13, ExecuteCommand = 14, DragExited = 15, ContextClick = 16,
		repaint = 7
	}

	public sealed class Event {
		/// <summary>
		/// Unity's EventType has a public Ignore member of this value, but here it exists only as
		/// this internal constant.
		/// </summary>
		internal const EventType Ignore = (EventType)11;
		public static Event current { get; internal set; }

		public EventType type;
		public Vector2 mousePosition;
		public KeyCode keyCode;
		public char character;
		internal Vector2 screenMouse;
		public int button { get; internal set; }
		public int clickCount { get; internal set; }
		public Vector2 delta { get; internal set; }
		public bool alt { get; internal set; }
		public bool shift { get; internal set; }
		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public bool isMouse { get { return type == EventType.MouseMove || type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag; } }

		internal Event(EventType type) { this.type = type; }
		internal Event(Event e, EventType type) {
			this.type = type; screenMouse = e.screenMouse; mousePosition = e.mousePosition; keyCode = e.keyCode; character = e.character;
			button = e.button; clickCount = e.clickCount; delta = e.delta;
		}

		public void Use() { type = EventType.Used; }

		public EventType GetTypeForControl(int controlID) {
			if (!GUI.enabled && (isMouse || isKey || type == EventType.ScrollWheel || type == EventType.ContextClick)) return Ignore;
			if (isMouse && GUIUtility.hotControl != 0 && GUIUtility.hotControl != controlID) return Ignore;
			if (isKey && GUIUtility.keyboardControl != 0 && GUIUtility.keyboardControl != controlID) return Ignore;
			return type;
		}
	}
}
