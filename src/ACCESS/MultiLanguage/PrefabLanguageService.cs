/*
 * Serializable language data: each SupportLanguages pairs a SystemLanguage with its tag/text
 * entries, and the PrefabLanguageService asset, loaded under prefabName, holds the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ACCESS.MultiLanguage {
	[System.Serializable]
	public class TextForTags {
		public MultiLangTagName tag;
		public string text;
	}
	[System.Serializable]
	public class SupportLanguages {
		public SystemLanguage language;
		public List<TextForTags> textForTags;
	}

	public class PrefabLanguageService : ScriptableObject {
		public const string prefabName = "PrefabLanguageService";
		public List<SupportLanguages> languages ;
    }
}
