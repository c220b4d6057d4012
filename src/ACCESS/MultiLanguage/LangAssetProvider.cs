/*
 * Editor-side language store backed by a PrefabLanguageService asset at
 * Assets/Resources/<prefabName>.asset. If no asset is found there, one is created with an empty
 * language list. Reads hand back the asset's own list, and writes change that list in memory.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEditor;

namespace ACCESS.MultiLanguage {
	public class LangAssetProvider : iLangProvider {
		private const string defAssetPath = "Assets/Resources/";

		private PrefabLanguageService asset;
		private string assetPath = string.Empty;

		public LangAssetProvider( string prefabName ) {
			assetPath = defAssetPath + prefabName + ".asset";
			asset = LoadOrCreateAsset();
		}

		private PrefabLanguageService LoadOrCreateAsset() {
			asset = (PrefabLanguageService)AssetDatabase.LoadAssetAtPath(assetPath, typeof(PrefabLanguageService));
			if (asset == null) {
				asset = ScriptableObject.CreateInstance<PrefabLanguageService>();
				asset.languages = new List<SupportLanguages>();
				AssetDatabase.CreateAsset(asset, assetPath);
			}
			return asset;
		}

		public List<SupportLanguages> LoadLangData() {
			return asset.languages;
		}

		public void SaveLangData(SupportLanguages langData) {
			// Replaces any entry for the same language. With no match, Find yields null,
			// Remove(null) does nothing, and the new entry is simply appended.
			var curLang = asset.languages.Find(c => c.language == langData.language);
			asset.languages.Remove(curLang);
			asset.languages.Add(langData);
		}

		public void SaveLangData( List<SupportLanguages> languageses ) {
			asset.languages = languageses;
		}
	}
}
