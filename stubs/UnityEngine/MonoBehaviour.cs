// Stand-in for the Unity engine (not the real engine): script behaviours, their messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Script messages are found by name through reflection, searching up the base types for the
	/// first method with at most one parameter, and the result is cached per type. Host advances
	/// coroutines each frame, and an exception thrown by a routine is logged and ends that routine.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;
		public bool useGUILayout = true;

		internal void Activate(bool active) {
			if (active) {
				if (!awoken) { awoken = true; Messages.Call(this, "Awake"); }
				if (_enabled && !destroyed && go.activeInHierarchy) Messages.Call(this, "OnEnable");
			} else {
				if (awoken && _enabled) Messages.Call(this, "OnDisable");
				StopAllCoroutines();
			}
		}

		internal override void Remove(bool active) {
			if (active && awoken && _enabled) Messages.Call(this, "OnDisable");
			if (awoken) Messages.Call(this, "OnDestroy");
			StopAllCoroutines();
			base.Remove(active);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			var m = Messages.Find(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
			return routine == null ? null : Coroutine.Start(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { foreach (var c in Host.coroutines) if (c.owner == this && c.name == methodName) c.done = true; }
		public void StopAllCoroutines() { foreach (var c in Host.coroutines) if (c.owner == this) c.done = true; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
		public WaitForEndOfFrame() { }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done, endOfFrame;
		internal int frame;
		internal double until;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name) {
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			Host.coroutines.Add(c);
			c.MoveNext();
			return c;
		}

		void MoveNext() {
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Messages.Report(e); more = false; }
			if (!more) { done = true; return; }
			object y = routine.Current;
			// Only WaitForEndOfFrame and WaitForSeconds change when the routine resumes. Any other
			// yielded value, a nested Coroutine included, resumes it on the next frame, while
			// Unity waits for a yielded Coroutine to finish.
			frame = Host.frame; endOfFrame = y is WaitForEndOfFrame;
			until = y is WaitForSeconds ? Host.time + ((WaitForSeconds)y).seconds : 0;
		}

		internal static void Step(bool endOfFrame) {
			for (int i = 0; i < Host.coroutines.Count; i++) {
				var c = Host.coroutines[i];
				if (c.done || c.owner.destroyed || c.endOfFrame != endOfFrame) continue;
				if ((endOfFrame || c.frame < Host.frame) && Host.time >= c.until) c.MoveNext();
			}
		}
	}

	internal static class Messages {
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name) {
			MethodInfo m;
			if (cache.TryGetValue((type, name), out m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return cache[(type, name)] = m;
		}

		internal static bool Call(MonoBehaviour b, string name, object arg = null) {
			var m = Find(b.GetType(), name);
			if (m == null) return false;
			try {
				var r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator && (name == "Start" || name == "Awake")) b.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (ArgumentException e) { Report(e); }
			return true;
		}

		internal static bool Send(GameObject go, string name, object arg, SendMessageOptions options) {
			bool found = false;
			if (go.activeInHierarchy)
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
					if (!mb.destroyed) found |= Call(mb, name, arg);
			if (!found && options != SendMessageOptions.DontRequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return found;
		}

		internal static void Report(Exception e) {
			Debug.LogError(e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e);
		}
	}
}
