// Stand-in for the Unity engine (not the real engine): the per-frame IMGUI pass that turns host input into events and calls OnGUI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Turns the frame's queued host input into IMGUI events, flipping y so the origin is at the
	/// top left, and appends a final Repaint. Each event goes to every OnGUI behaviour in depth
	/// order, which is reversed for Repaint. Behaviours that use GUILayout first get a Layout copy
	/// of the event, then the event itself goes out until one marks it Used. Each behaviour keeps
	/// its own control-id block 10000 wide, and a MouseDown nobody uses clears keyboard focus.
	/// </summary>
	internal static class GUIPass {
		static int s_Held, s_Clicks, s_NextBase;
		static float s_LastClickTime;
		static Vector2 s_Mouse, s_LastClickPos;
		static Dictionary<MonoBehaviour, int> s_Bases = new Dictionary<MonoBehaviour, int>(), s_Depths = new Dictionary<MonoBehaviour, int>();
		static MonoBehaviour s_Current;

		internal static int Depth {
			get { int d; return s_Current != null && s_Depths.TryGetValue(s_Current, out d) ? d : 0; }
			set { if (s_Current != null) s_Depths[s_Current] = value; }
		}

		static void Reset() {
			s_Held = s_Clicks = s_NextBase = 0;
			s_LastClickTime = -1;
			s_Mouse = new Vector2(0, Screen.height);
			s_Bases.Clear(); s_Depths.Clear();
			GUIUtility.hotControl = GUIUtility.keyboardControl = 0;
			GUIUtility.states.Clear(); GUIUtility.names.Clear();
			GUIUtility.focusName = null;
			GUI.s_LastTooltip = "";
			GUI.s_DefaultSkin = null;
			GUIStyle.s_None = null;
		}

		internal static void Run(List<MonoBehaviour> guiBehaviours, Action<MonoBehaviour> callOnGUI) {
			if (Host.frame == 0) Reset();
			GUIUtility.textFieldInput = false;
			var events = new List<Event>();
			foreach (HostInput input in Host.frameInput) {
				Vector2 p = new Vector2(input.position.x, Screen.height - input.position.y);
				Event e;
				switch (input.Kind) {
					case HostInputKind.MouseMove:
						e = new Event(s_Held != 0 ? EventType.MouseDrag : EventType.MouseMove) { delta = p - s_Mouse };
						break;
					case HostInputKind.MouseDown:
						bool again = Time.time - s_LastClickTime < 0.3f && Vector2.Distance(p, s_LastClickPos) < 4;
						s_Clicks = again ? s_Clicks + 1 : 1;
						s_LastClickTime = Time.time; s_LastClickPos = p;
						s_Held |= 1 << input.button;
						e = new Event(EventType.MouseDown) { button = input.button, clickCount = s_Clicks };
						break;
					case HostInputKind.MouseUp:
						s_Held &= ~(1 << input.button);
						e = new Event(EventType.MouseUp) { button = input.button, clickCount = s_Clicks };
						if (input.button == 1) { e.screenMouse = p; events.Add(e); e = new Event(EventType.ContextClick) { button = 1 }; }
						break;
					case HostInputKind.Scroll:
						e = new Event(EventType.ScrollWheel) { delta = new Vector2(0, -input.delta * 30) };
						break;
					case HostInputKind.Key:
						e = new Event(EventType.KeyDown) { keyCode = input.key, character = input.character };
						e.screenMouse = p;
						events.Add(e);
						e = new Event(EventType.KeyUp) { keyCode = input.key };
						break;
					default:
						char c = input.character;
						e = new Event(EventType.KeyDown) { keyCode = c == '\b' ? TextEditor.Backspace : c == '\n' ? KeyCode.Return : default(KeyCode), character = c == '\b' ? '\0' : c };
						break;
				}
				e.screenMouse = s_Mouse = p;
				events.Add(e);
			}
			events.Add(new Event(EventType.Repaint) { screenMouse = s_Mouse });
			foreach (Event e in events) Dispatch(e, guiBehaviours, callOnGUI);
			Event.current = null;
			s_Current = null;
			GUI.s_LastTooltip = GUI.s_TooltipSet ? GUI.s_Tooltip : "";
			GUIUtility.focusName = null;
		}

		static void Dispatch(Event e, List<MonoBehaviour> behaviours, Action<MonoBehaviour> callOnGUI) {
			EventType type = e.type;
			if (type == EventType.Repaint) { GUI.s_Tooltip = ""; GUI.s_TooltipSet = false; }
			var ordered = behaviours.OrderBy(b => type == EventType.Repaint ? -DepthOf(b) : DepthOf(b)).ToList();
			foreach (MonoBehaviour b in ordered)
				if (b.useGUILayout) Call(b, new Event(e, EventType.Layout), callOnGUI);
			foreach (MonoBehaviour b in ordered) {
				Call(b, e, callOnGUI);
				if (e.type == EventType.Used) break;
			}
			if (type == EventType.MouseDown && e.type != EventType.Used) GUIUtility.keyboardControl = 0;
			foreach (object o in GUIUtility.states.Values) {
				var editor = o as TextEditor;
				if (editor != null && editor.hasFocus && editor.controlID != GUIUtility.keyboardControl) editor.hasFocus = false;
			}
		}

		static int DepthOf(MonoBehaviour b) { int d; return s_Depths.TryGetValue(b, out d) ? d : 0; }

		static void Call(MonoBehaviour b, Event e, Action<MonoBehaviour> callOnGUI) {
			int idBase;
			if (!s_Bases.TryGetValue(b, out idBase)) { s_Bases[b] = idBase = s_NextBase; s_NextBase += 10000; }
			s_Current = b;
			Event.current = e;
			GUIUtility.idBase = idBase; GUIUtility.idCount = 0; GUIUtility.nextName = null;
			GUI.Begin();
			callOnGUI(b);
		}
	}
}
