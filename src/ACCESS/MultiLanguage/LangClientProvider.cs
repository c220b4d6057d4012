/*
 * Read-only language source for runtime: it loads the named resource and works on an instantiated
 * copy, and both save calls throw NotSupportedException.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ACCESS.MultiLanguage {
	public class LangClientProvider : iLangProvider {
		private PrefabLanguageService instance;
		public LangClientProvider(string prefabName) {
			// Throws if the resource is missing or is not a PrefabLanguageService.
			instance = (PrefabLanguageService)Object.Instantiate( Resources.Load( prefabName ) );
		}
		public List<SupportLanguages> LoadLangData() {
			return instance.languages;
		}

		public void SaveLangData(SupportLanguages langData) {
			throw new System.NotSupportedException();
		}

		public void SaveLangData( List<SupportLanguages> languageses ) {
			throw new System.NotSupportedException();
		}
	}
}
