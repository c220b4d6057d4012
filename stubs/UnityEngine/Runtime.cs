// Stand-in for the Unity engine (not the real engine): application, time, input, screen, log, network, enums and attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Application {
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform {
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}
		public static void Quit() {
			foreach (var b in Host.behaviours.ToList()) if (!b.destroyed && b.go.activeInHierarchy) Messages.Call(b, "OnApplicationQuit");
			Host.Quit = true;
		}
	}

	public static class Time {
		public static float time { get { return (float)Host.time; } }
		public static float deltaTime { get { return Host.deltaTime; } }
		public static float realtimeSinceStartup { get { return (float)Host.realTime; } }
		public static int renderedFrameCount { get { return Host.frame; } }
	}

	public static class Debug {
		public static void Log(object message) { Host.AddLog("Log: " + message); }
		public static void LogError(object message) { Host.AddLog("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogWarning(object message, Object context) { Host.AddLog("Warning: " + message); }
	}

	public static class Input {
		static Vector2 mouse;
		static float scroll;
		static readonly HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		internal static void Clear() { mouse = Vector2.zero; scroll = 0; held.Clear(); down.Clear(); up.Clear(); keys.Clear(); }

		internal static void Apply(List<HostInput> changes) {
			down.Clear(); up.Clear(); keys.Clear(); scroll = 0;
			foreach (var e in changes) {
				mouse = e.position;
				if (e.Kind == HostInputKind.MouseDown) { held.Add(e.button); down.Add(e.button); }
				else if (e.Kind == HostInputKind.MouseUp) { held.Remove(e.button); up.Add(e.button); }
				else if (e.Kind == HostInputKind.Scroll) scroll += e.delta;
				else if (e.Kind == HostInputKind.Key) keys.Add(e.key);
				else if (e.Kind == HostInputKind.Char) keys.Add(e.character == '\n' ? KeyCode.Return : (KeyCode)char.ToLowerInvariant(e.character));
			}
		}

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return held.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Every axis other than the scroll wheel reads 0 here, where Unity reads the configured
		/// input axes and throws for names it does not know.
		/// </summary>
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scroll : 0; }
		/// <summary>
		/// Touches and IME composition are never reported in this stub: Unity returns the live
		/// touch count and composition text.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static string compositionString { get { return ""; } }
	}

	public static class Screen {
		public static int width { get { return Host.width; } }
		public static int height { get { return Host.height; } }
		/// <summary>
		/// The new size takes effect at once here, while Unity applies a resolution change only
		/// after the current frame; the refresh rate in the overload below is ignored.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Host.width = width; Host.height = height; fullScreen = fullscreen; }
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
		public static bool fullScreen { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; }
	}

	public static class Network {
		public static bool isClient { get { return Host.isClient; } }
	}

	public struct NetworkPlayer { }

	public sealed class NetworkView : Behaviour {
		/// <summary>
		/// Unlike Unity, nothing is sent over a network and the mode is ignored: each script on
		/// this GameObject that has a matching method marked RPC is called directly.
		/// </summary>
		public void RPC(string name, RPCMode mode, params object[] args) {
			bool found = false;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) {
				MethodInfo m = null;
				for (var t = mb.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.IsDefined(typeof(RPC), true));
				if (m == null || mb.destroyed) continue;
				found = true;
				try { m.Invoke(mb, args); }
				catch (TargetInvocationException e) { Messages.Report(e.InnerException); }
				catch (ArgumentException e) { Messages.Report(e); }
			}
			if (!found) Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + go.name + "'");
		}
	}

	public enum RPCMode { Server = 0 }
	public enum SendMessageOptions { DontRequireReceiver = 1 }
	public enum KeyCode { Tab = 9, Return = 13, Escape = 27, KeypadEnter = 271 }
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
	[Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, DontSave = 4 | 16 | 32, HideAndDontSave = 1 | 4 | 8 | 16 | 32 }
	public enum SystemLanguage { English = 10, Russian = 30 }
	public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4 }
	public enum TextureFormat { ARGB32 = 5 }
	public enum RenderTextureFormat { Default = 7 }

	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
	[AttributeUsage(AttributeTargets.Field, Inherited = true)] public abstract class PropertyAttribute : Attribute { protected PropertyAttribute() { } }
	public sealed class RangeAttribute : PropertyAttribute {
		public RangeAttribute(float min, float max) { }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
