// Stand-in for the Unity engine (not the real engine): the host that runs frames, feeds input and records log and drawing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Runs the fake engine one frame at a time. Input queued by MouseMove, MouseDown, Key, Type
	/// and the others waits for the next Frame. That frame calls Start on awoken behaviours not yet
	/// started, then Update, the coroutines, LateUpdate, OnGUI through GUIPass, end-of-frame
	/// coroutines and queued destroys, in that order. Game time then advances by the fixed
	/// deltaTime, 0.02 unless changed, not by measured time as in Unity.
	/// </summary>
	internal enum HostInputKind { MouseMove, MouseDown, MouseUp, Scroll, Key, Char }

	internal struct HostInput {
		public HostInputKind Kind;
		public Vector2 position;
		public int button;
		public float delta;
		public KeyCode key;
		public char character;
	}

	public static class Host {
		public static float deltaTime = 0.02f;
		public static bool isClient;
		public static List<string> Log { get; } = new List<string>();
		public static List<string> Drawn { get; } = new List<string>();
		public static bool Quit { get; internal set; }

		internal static List<HostInput> frameInput = new List<HostInput>();
		static List<HostInput> pending = new List<HostInput>();
		static Vector2 pendingMouse;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static double time, realTime;
		internal static int frame;
		internal static int width = 800, height = 600;

		public static void Reset(int width = 800, int height = 600) {
			foreach (var go in objects.ToList()) if (!go.destroyed && go.transform._parent == null) go.DestroyNow();
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear();
			Log.Clear(); Drawn.Clear(); frameInput.Clear(); pending.Clear();
			pendingMouse = Vector2.zero;
			Input.Clear();
			time = realTime = 0; frame = 0;
			Host.width = width; Host.height = height;
			isClient = false; Quit = false;
			RenderTexture.active = null;
			Resources.loaded.Clear();
			UnityEditor.AssetDatabase.assets.Clear();
		}

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		public static void Frame() {
			Drawn.Clear();
			frameInput = pending; pending = new List<HostInput>();
			Input.Apply(frameInput);
			for (int i = 0; i < behaviours.Count; i++) {
				var b = behaviours[i];
				if (!b.destroyed && !b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; Messages.Call(b, "Start"); }
			}
			Run("Update");
			Coroutine.Step(false);
			Run("LateUpdate");
			var gui = behaviours.Where(b => !b.destroyed && b.started && b.isActiveAndEnabled && Messages.Find(b.GetType(), "OnGUI") != null).ToList();
			GUIPass.Run(gui, b => { if (!b.destroyed && b.isActiveAndEnabled) Messages.Call(b, "OnGUI"); });
			Coroutine.Step(true);
			var queue = destroyQueue.ToList(); destroyQueue.Clear();
			foreach (var o in queue) if (!o.destroyed) o.DestroyNow();
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
			time += deltaTime; realTime += deltaTime; frame++;
		}

		static void Run(string message) {
			int count = behaviours.Count;
			for (int i = 0; i < count; i++) {
				var b = behaviours[i];
				if (!b.destroyed && b.started && b.isActiveAndEnabled) Messages.Call(b, message);
			}
		}

		public static void MouseMove(float x, float y) { pendingMouse = new Vector2(x, y); Add(HostInputKind.MouseMove, 0, 0, 0, '\0'); }
		public static void MouseDown(int button = 0) { Add(HostInputKind.MouseDown, button, 0, 0, '\0'); }
		public static void MouseUp(int button = 0) { Add(HostInputKind.MouseUp, button, 0, 0, '\0'); }
		public static void Scroll(float delta) { Add(HostInputKind.Scroll, 0, delta, 0, '\0'); }
		public static void Key(KeyCode key, char character = '\0') { Add(HostInputKind.Key, 0, 0, key, character); }
		public static void Type(string text) { foreach (char c in text) Add(HostInputKind.Char, 0, 0, 0, c); }

		static void Add(HostInputKind kind, int button, float delta, KeyCode key, char c) {
			pending.Add(new HostInput { Kind = kind, position = pendingMouse, button = button, delta = delta, key = key, character = c });
		}

		public static Camera MainCamera(Vector3 position, bool orthographic = true, float size = 5) {
			var go = new GameObject { name = "Main Camera" };
			go.transform.position = position;
			var cam = go.AddComponent<Camera>();
			cam.isMain = true; cam.orthographic = orthographic;
			if (orthographic) cam.orthographicSize = size; else cam.fieldOfView = size;
			return cam;
		}

		public static void SetPixels(Texture texture, Color[] pixels) { texture.pixels = pixels; }

		internal static void Draw(string line) { Drawn.Add(line); }

		internal static void AddLog(string line) { Log.Add(line); Console.WriteLine(line); }
	}
}
