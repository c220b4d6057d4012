// Stand-in for the Unity engine (not the real engine): objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		static int nextId;
		[NonSerialized] internal int id = NewId();
		internal static int NewId() { return ++nextId; }
		[NonSerialized] internal bool destroyed;
		internal string _name = "";
		internal HideFlags _hideFlags;

		public string name {
			get { var c = this as Component; return c != null && c.go != null ? c.go._name : _name; }
			set { var c = this as Component; if (c != null && c.go != null) c.go._name = value; else _name = value; }
		}
		public HideFlags hideFlags { get { return _hideFlags; } set { _hideFlags = value; } }
		public int GetInstanceID() { return id; }

		internal virtual void DestroyNow() { destroyed = true; }

		public static void Destroy(Object obj) { if (obj) Host.destroyQueue.Add(obj); }
		public static void DestroyImmediate(Object obj) { if (obj) obj.DestroyNow(); }
		public static Object Instantiate(Object original) { return Serial.Instantiate(original); }

		public static Object FindObjectOfType(Type type) {
			foreach (var go in Host.objects)
				if (!go.destroyed && go.activeInHierarchy) {
					if (type.IsInstanceOfType(go)) return go;
					foreach (var c in go.components) if (type.IsInstanceOfType(c)) return c;
				}
			return null;
		}

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) {
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return !la && !lb && ((object)a == null || (object)b == null || ReferenceEquals(a, b));
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && !Alive(this); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelf = true;
		public int layer;

		public GameObject() {
			_name = "New Game Object";
			Host.objects.Add(this);
			var t = new Transform();
			t.go = this;
			components.Add(_transform = t);
		}

		[NonSerialized] Transform _transform;
		public Transform transform { get { return _transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (Get(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			Serial.Fill(c, 0);
			components.Add(c);
			var mb = c as MonoBehaviour;
			if (mb != null) {
				Host.behaviours.Add(mb);
				if (activeInHierarchy) mb.Activate(true);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)Get(typeof(T)); }
		internal Component Get(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Activate(this, !was);
		}

		internal static void Activate(GameObject go, bool active) {
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed) mb.Activate(active);
			foreach (var child in go.transform.children.ToList()) if (child.gameObject.activeSelf) Activate(child.gameObject, active);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, options); }

		public void SendMessageUpwards(string methodName, SendMessageOptions options) {
			bool found = false;
			for (var t = transform; t != null; t = t.parent) found |= Messages.Send(t.gameObject, methodName, null, SendMessageOptions.DontRequireReceiver);
			if (!found && options != SendMessageOptions.DontRequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal override void DestroyNow() {
			var t = transform;
			foreach (var child in t.children.ToList()) child.gameObject.DestroyNow();
			bool active = activeInHierarchy;
			foreach (var c in components.ToList()) c.Remove(active);
			destroyed = true;
			if (t._parent != null) t._parent.children.Remove(t);
			Host.objects.Remove(this);
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			var list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool inactive, List<T> list) where T : Component {
			if (!inactive && !t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.components.Where(c => !c.destroyed).OfType<T>());
			foreach (var child in t.children) Collect(child, inactive, list);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(go, methodName, value, options); }

		internal virtual void Remove(bool active) {
			destroyed = true;
			go.components.Remove(this);
		}

		/// <summary>
		/// Destroying a Transform does nothing in this stub, with no message, where Unity refuses
		/// and logs an error.
		/// </summary>
		internal override void DestroyNow() { if (!(this is Transform)) Remove(go.activeInHierarchy); }
	}

	public class Behaviour : Component {
		internal bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				var mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go.activeInHierarchy) Messages.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
		internal bool isActiveAndEnabled { get { return _enabled && go != null && go.activeInHierarchy; } }
	}

	public class Transform : Component, IEnumerable {
		internal Vector3 _localPosition, _localScale = Vector3.one;
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		internal Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }
		public Vector3 position {
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		/// <summary>
		/// Points are only scaled and offset here, with no rotation, unlike Unity, which also
		/// applies the transform's rotation.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 p) { return Vector3.Add(position, Vector3.Scale(lossyScale, p)); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Vector3.Div(p - position, lossyScale); }

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 pos = position, scale = lossyScale;
				SetParentRaw(value);
				position = pos;
				_localScale = value == null ? scale : Vector3.Div(scale, value.lossyScale);
			}
		}

		internal void SetParentRaw(Transform p) {
			bool was = go.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (was != go.activeInHierarchy) GameObject.Activate(go, !was);
		}

		public Transform FindChild(string name) {
			Transform t = this;
			foreach (var part in name.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
