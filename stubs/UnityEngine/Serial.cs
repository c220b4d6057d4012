// Stand-in for the Unity engine (not the real engine): serialized-field defaults, Instantiate and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace UnityEngine {
	public class ScriptableObject : Object {
		/// <summary>
		/// Constructing with new works silently here, where Unity warns that CreateInstance must be
		/// used; neither path calls Awake or OnEnable, which Unity calls on creation.
		/// </summary>
		public ScriptableObject() { _name = ""; Serial.Fill(this, 0); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	internal static class Serial {
		const int MaxDepth = 7;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly engine = typeof(Object).Assembly;

		static FieldInfo[] Fields(Type type) {
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields)) return fields;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || t.Assembly == engine))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool IsPlain(Type t) {
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string)
				&& !t.IsArray && !IsList(t) && (t.Assembly == engine ? Array.IndexOf(EngineTypes, t.Name) >= 0
				: t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"));
		}
		static readonly string[] EngineTypes = { "GUIContent", "GUIStyle", "GUIStyleState", "AnimationCurve" };

		static bool Serialized(Type t) {
			if (t.IsArray) return Serialized(t.GetElementType());
			if (IsList(t)) return Serialized(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsPlain(t);
		}

		static object New(Type t) {
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		internal static void Fill(object obj, int depth) {
			if (depth > MaxDepth) return;
			foreach (var f in Fields(obj.GetType())) {
				if (f.DeclaringType.Assembly == engine) continue;
				var t = f.FieldType;
				object v = f.GetValue(obj);
				if (v == null) {
					if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (IsList(t) || IsPlain(t) && !t.IsAbstract) v = New(t);
					else continue;
					f.SetValue(obj, v);
				}
				if (IsPlain(t) && t.Assembly != engine) Fill(v, depth + 1);
			}
		}

		internal static Object Instantiate(Object original) {
			var comp = original as Component;
			var go = comp != null ? comp.gameObject : original as GameObject;
			if (go == null) {
				var copy = (Object)New(original.GetType());
				CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
				copy.id = Object.NewId();
				copy._name = original._name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var root = Shell(go, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
			root._name = go._name + "(Clone)";
			Wake(root);
			return map[original];
		}

		static GameObject Shell(GameObject go, Dictionary<Object, Object> map) {
			var copy = new GameObject { _name = go._name, layer = go.layer, activeSelf = go.activeSelf, _hideFlags = go._hideFlags };
			map[go] = copy; map[go.transform] = copy.transform;
			foreach (var c in go.components.Skip(1)) {
				if (c.destroyed) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.go = copy;
				copy.components.Add(cc);
				map[c] = cc;
				if (cc is MonoBehaviour) Host.behaviours.Add((MonoBehaviour)cc);
			}
			foreach (var child in go.transform.children) {
				var cc = Shell(child.gameObject, map);
				cc.transform._parent = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		static void Wake(GameObject go) {
			if (!go.activeInHierarchy) return;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed) mb.Activate(true);
			foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth) {
			foreach (var f in Fields(from.GetType()))
				if (f.DeclaringType.Assembly == engine || Serialized(f.FieldType)) f.SetValue(to, Copy(f.GetValue(from), map, depth));
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth) {
			if (v == null) return null;
			var o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			var t = v.GetType();
			if (t.IsValueType || t == typeof(string)) return v;
			if (depth > MaxDepth) return null;
			if (t.IsArray) {
				var a = (Array)v; var r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return r;
			}
			if (IsList(t)) {
				var l = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) l.Add(Copy(e, map, depth + 1));
				return l;
			}
			if (!IsPlain(t)) return v;
			var copy = New(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	
		internal static XmlAttributeOverrides XmlOverrides(Type root) {
			var o = new XmlAttributeOverrides();
			Walk(root, o, new HashSet<Type>(), new HashSet<(Type, string)>());
			return o;
		}

		static void Walk(Type t, XmlAttributeOverrides o, HashSet<Type> seen, HashSet<(Type, string)> done) {
			if (t.IsArray) { Walk(t.GetElementType(), o, seen, done); return; }
			if (IsList(t)) { Walk(t.GetGenericArguments()[0], o, seen, done); return; }
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || !seen.Add(t)) return;
			var members = t.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>()
				.Concat(t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0));
			foreach (var m in members) {
				var mt = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
				var e = mt.IsArray ? mt.GetElementType() : IsList(mt) ? mt.GetGenericArguments()[0] : mt;
				bool ignore = typeof(Object).IsAssignableFrom(e) || !Serialized(mt) || !e.IsVisible
					|| e.IsClass && e != typeof(string) && (e.IsAbstract || e.GetConstructor(Type.EmptyTypes) == null);
				if (!ignore) { Walk(mt, o, seen, done); continue; }
				foreach (var owner in new[] { m.DeclaringType, t })
					if (done.Add((owner, m.Name))) o.Add(owner, m.Name, new XmlAttributes { XmlIgnore = true });
			}
		}
	}
}
