// Stand-in for the Unity engine (not the real engine): cameras, box colliders and ray casts.
using System;
using System.Linq;

namespace UnityEngine {
	public sealed class Camera : Behaviour {
		internal bool orthographic, isMain;
		internal float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;

		public static Camera main {
			get {
				foreach (var go in Host.objects)
					foreach (var c in go.components.OfType<Camera>()) if (c.isMain && !c.destroyed && c.isActiveAndEnabled) return c;
				return null;
			}
		}

		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360); }
		float Aspect { get { return Screen.height == 0 ? 1 : (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Screen and world conversions here ignore the camera's rotation and assume it looks along
		/// +z, where Unity uses the full camera transform.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) {
			var d = p - transform.position;
			float h = HalfHeight(d.z);
			return new Vector3((d.x / (h * Aspect) + 1) / 2 * Screen.width, (d.y / h + 1) / 2 * Screen.height, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) {
			float h = HalfHeight(s.z);
			var d = new Vector3((s.x / Screen.width * 2 - 1) * h * Aspect, (s.y / Screen.height * 2 - 1) * h, s.z);
			return Vector3.Add(transform.position, d);
		}

		public Ray ScreenPointToRay(Vector3 s) {
			var origin = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(origin, orthographic ? new Vector3(0, 0, 1) : ScreenToWorldPoint(new Vector3(s.x, s.y, farClipPlane)) - origin);
		}
	}

	public struct RaycastHit {
		internal Collider _collider;
		internal Vector3 _point, _normal;
		internal Vector2 _uv;
		internal float distance;
		public Collider collider { get { return _collider; } }
		public Vector3 point { get { return _point; } }
		public Vector3 normal { get { return _normal; } }
		public Vector2 textureCoord { get { return _uv; } }
	}

	public class Collider : Component {
		internal bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			return _enabled && go.activeInHierarchy && Cast(ray, out hitInfo, maxDistance);
		}
		internal virtual bool Cast(Ray ray, out RaycastHit hit, float maxDistance) { hit = new RaycastHit(); return false; }
	}

	public sealed class BoxCollider : Collider {
		internal Vector3 _size = Vector3.one;
		public Vector3 size { get { return _size; } set { _size = value; } }

		/// <summary>
		/// The box is axis-aligned around the transform's position, with no center offset or
		/// rotation, unlike a Unity BoxCollider.
		/// </summary>
		internal override bool Cast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			var s = transform.lossyScale;
			var ext = Vector3.Scale(_size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			var c = transform.position;
			Vector3 min = c - Vector3.Mul(ext, 0.5f), max = Vector3.Add(c, Vector3.Mul(ext, 0.5f));
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-9f) { if (o < min[i] || o > max[i]) return false; continue; }
				float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
			}
			if (axis < 0 || tmin > tmax || tmin < 0 || tmin > maxDistance) return false;
			var p = Vector3.Add(ray.origin, Vector3.Mul(ray.direction, tmin));
			var n = new Vector3(); n[axis] = ray.direction[axis] > 0 ? -1 : 1;
			int u = axis == 0 ? 2 : 0, v = axis == 1 ? 2 : 1;
			// A box hit gets face-relative texture coordinates here, where Unity gives
			// Vector2.zero for hits on colliders other than a MeshCollider.
			hit = new RaycastHit { _collider = this, _point = p, _normal = n, distance = tmin, _uv = new Vector2(Frac(p, min, ext, u), Frac(p, min, ext, v)) };
			return true;
		}

		static float Frac(Vector3 p, Vector3 min, Vector3 ext, int i) { return ext[i] == 0 ? 0 : (p[i] - min[i]) / ext[i]; }
	}

	public sealed class Rigidbody : Component {
		public bool isKinematic { get; set; }
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			var ray = new Ray(origin, direction);
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (var go in Host.objects.ToList()) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (var c in go.components.OfType<Collider>()) {
					RaycastHit h;
					if (c._enabled && !c.destroyed && c.Cast(ray, out h, distance) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
				}
			}
			return found;
		}
	}
}
