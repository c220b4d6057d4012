// Stand-in for the Unity editor (not the real editor): the asset database, over the file format of Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor {
	public static class AssetDatabase {
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object LoadAssetAtPath(string assetPath, Type type) {
			Object asset;
			if ((!assets.TryGetValue(assetPath, out asset) || !asset) && File.Exists(assetPath))
				assets[assetPath] = asset = Resources.Read(File.ReadAllText(assetPath));
			if (!asset || !type.IsInstanceOfType(asset)) return null;
			asset.name = Path.GetFileNameWithoutExtension(assetPath);
			return asset;
		}

		public static void CreateAsset(Object asset, string path) {
			assets[path] = asset;
			asset.name = Path.GetFileNameWithoutExtension(path);
			// Writes XML through XmlSerializer, while Unity writes its own serialized asset
			// format.
			using (var w = new StreamWriter(path)) new XmlSerializer(asset.GetType(), Serial.XmlOverrides(asset.GetType())).Serialize(w, asset);
		}
	}
}
