// Stand-in for the Unity editor (not the real editor): the asset database, over the file format of Resources.
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor {
	public static class AssetDatabase {
		public static Object LoadAssetAtPath(string assetPath, Type type) {
			if (!File.Exists(assetPath)) return null;
			var asset = Resources.Read(File.ReadAllText(assetPath));
			if (!type.IsInstanceOfType(asset)) return null;
			asset.name = Path.GetFileNameWithoutExtension(assetPath);
			return asset;
		}

		public static void CreateAsset(Object asset, string path) {
			asset.name = Path.GetFileNameWithoutExtension(path);
			using (var w = new StreamWriter(path)) new XmlSerializer(asset.GetType(), Serial.XmlOverrides(asset.GetType())).Serialize(w, asset);
		}
	}
}
