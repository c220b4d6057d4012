// Stand-in for the Unity engine (not the real engine): meshes, materials, textures, renderers, audio, curves and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace UnityEngine {
	public sealed class Shader : Object { }

	public class Material : Object {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Shader shader;
		public Material(string contents) { shader = new Shader { _name = contents }; }
		public Material(Material source) { _name = source._name; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; shader = source.shader; }
		/// <summary>
		/// Always returns true and activates nothing, while Unity's SetPass sets the pass up for GL
		/// drawing and can return false.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	public sealed class MaterialPropertyBlock { }

	public class Texture : Object {
		internal int _width, _height;
		internal Color[] pixels;
		public int width { get { return _width; } set { _width = value; } }
		public int height { get { return _height; } set { _height = value; } }
		internal Color[] Pixels { get { return pixels ?? (pixels = new Color[_width * _height]); } }
	}

	public sealed class Texture2D : Texture {
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { _width = width; _height = height; }
		/// <summary>
		/// Uploads nothing to the GPU, unlike Unity.
		/// </summary>
		public void Apply() { }
		/// <summary>
		/// Coordinates are always clamped, while Unity clamps or repeats them by the texture's wrap
		/// mode.
		/// </summary>
		public Color GetPixel(int x, int y) {
			if (_width == 0 || _height == 0) return new Color();
			return Pixels[Math.Min(Math.Max(y, 0), _height - 1) * _width + Math.Min(Math.Max(x, 0), _width - 1)];
		}
		/// <summary>
		/// Copies no pixels and only leaves a record, while Unity reads the active render target
		/// into this texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) {
			Host.Draw("ReadPixels " + source + " into " + _name);
		}
	}

	public sealed class RenderTexture : Texture {
		public static RenderTexture active;
		public int depth;
		public RenderTextureFormat format;
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { _width = width; _height = height; this.depth = depth; this.format = format; }
	}

	public sealed class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Mesh() { }
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; }
		/// <summary>
		/// These three do nothing, so no bounds or normals are computed as they are in Unity.
		/// </summary>
		public void Optimize() { }
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
	}

	public sealed class MeshFilter : Component {
		public Mesh sharedMesh { get; set; }
	}

	public class Renderer : Component {
		internal Material[] shared = new Material[0];
		internal bool instanced;
		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public bool useLightProbes { get; set; }
		public Transform lightProbeAnchor { get; set; }
		public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { shared = new[] { value }; } }
		public Material[] sharedMaterials { get { return shared.ToArray(); } set { shared = value ?? new Material[0]; } }
		public Material material { get { return materials.FirstOrDefault(); } set { sharedMaterial = value; } }
		public Material[] materials {
			get {
				if (!instanced) { shared = shared.Select(m => m == null ? null : new Material(m) { _name = m._name + " (Instance)" }).ToArray(); instanced = true; }
				return shared.ToArray();
			}
			set { sharedMaterials = value; }
		}
		public void Render(int material) { Host.Draw("Render " + name + " material " + material); }
		public void SetPropertyBlock(MaterialPropertyBlock properties) { }
	}

	public sealed class MeshRenderer : Renderer { }
	public sealed class SkinnedMeshRenderer : Renderer { }

	public sealed class ParticleSystemRenderer : Renderer {
		public float cameraVelocityScale { get; set; }
		public float lengthScale { get; set; } = 2;
		public float maxParticleSize { get; set; } = 0.5f;
		public Mesh mesh { get; set; }
		public ParticleSystemRenderMode renderMode { get; set; }
		public float velocityScale { get; set; }
	}

	public sealed class AudioSource : Behaviour { }

	public sealed class TextAsset : Object {
		internal string _text;
		public string text { get { return _text; } }
		public override string ToString() { return _text; }
	}

	public struct Keyframe {
		internal float _time, value;
		internal Keyframe(float time, float value) { _time = time; this.value = value; }
		public float time { get { return _time; } }
	}

	public sealed class AnimationCurve {
		internal Keyframe[] _keys;
		internal AnimationCurve() { _keys = new Keyframe[0]; }
		internal AnimationCurve(params Keyframe[] keys) { _keys = keys; }
		public Keyframe[] keys { get { return _keys.ToArray(); } set { _keys = value.ToArray(); } }
		public int length { get { return _keys.Length; } }
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
		/// <summary>
		/// Blends with smoothstep between neighbouring keys, as if every tangent were zero, while
		/// Unity uses each key's tangents.
		/// </summary>
		public float Evaluate(float time) {
			if (_keys.Length == 0) return 0;
			if (time <= _keys[0]._time) return _keys[0].value;
			for (int i = 1; i < _keys.Length; i++) {
				Keyframe a = _keys[i - 1], b = _keys[i];
				if (time > b._time) continue;
				float dt = b._time - a._time, t = dt == 0 ? 1 : (time - a._time) / dt, t2 = t * t, t3 = t2 * t;
				return (2 * t3 - 3 * t2 + 1) * a.value + (-2 * t3 + 3 * t2) * b.value;
			}
			return _keys[_keys.Length - 1].value;
		}
	}

	public static class Resources {
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();

		/// <summary>
		/// Reads a file with any extension from a Resources folder on disk, while Unity loads
		/// assets built into the player.
		/// </summary>
		public static Object Load(string path) {
			Object asset;
			if (loaded.TryGetValue(path, out asset) && asset) return asset;
			var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			var dir = Path.GetDirectoryName(full);
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			if (file == null) return null;
			var text = File.ReadAllText(file);
			asset = Read(text) ?? new TextAsset { _text = text };
			asset._name = Path.GetFileName(path);
			return loaded[path] = asset;
		}

		internal static Object Read(string text) {
			if (!text.TrimStart().StartsWith("<")) return null;
			string root;
			try { using (var r = XmlReader.Create(new StringReader(text))) { r.MoveToContent(); root = r.LocalName; } }
			catch (XmlException) { return null; }
			var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; } })
				.FirstOrDefault(t => t.Name == root && typeof(ScriptableObject).IsAssignableFrom(t));
			if (type == null) return null;
			XmlSerializer xs;
			if (!serializers.TryGetValue(type, out xs)) serializers[type] = xs = new XmlSerializer(type, Serial.XmlOverrides(type));
			using (var r = new StringReader(text)) return (Object)xs.Deserialize(r);
		}

		/// <summary>
		/// Only forgets cache entries, while Unity frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) {
			foreach (var key in loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList()) loaded.Remove(key);
		}
	}
}
