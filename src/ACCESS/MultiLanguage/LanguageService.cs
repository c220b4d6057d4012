/*
 * Language table over an iLangProvider that holds the list the provider returns at construction.
 * Adding or removing tags and languages writes the whole list back at once, while SetTagText edits
 * only memory until Apply is called.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ACCESS.MultiLanguage {
	public class LanguageService : iMultilangService {
		private iLangProvider lanDataProvider;
		private List<SupportLanguages> languages;
		public LanguageService( iLangProvider lanDataProvider ) {
			this.lanDataProvider = lanDataProvider;
			languages = lanDataProvider.LoadLangData();
		}

		public void AddNewTag(MultiLangTagName tagName) {
			// There is no duplicate check: adding an existing tag gives each language a second
			// entry, and lookups then see only the first one.
			foreach( var lang in languages ) {
				lang.textForTags.Add( new TextForTags()
				{
					tag = tagName,
				} );
			}
			lanDataProvider.SaveLangData( languages );
		}

		public void RemoveTag(MultiLangTagName tagName) {
			foreach (var lang in languages) {
				// Only the first matching entry in each language is removed.
				var tag = lang.textForTags.Find(c => c.tag.Equals(tagName));
				if (tag != null) {
					lang.textForTags.Remove(tag);
				}
			}
			lanDataProvider.SaveLangData( languages );
		}

		public void AddSupportLanguage(SystemLanguage language) {
			languages.Add(new SupportLanguages() {
				language = language,
				textForTags = new List<TextForTags>()
			});
			lanDataProvider.SaveLangData( languages );
		}

		public void RemoveSupportLanguage(SystemLanguage language) {
			// A language not in the list leaves curLang null, so Remove does nothing, but the list
			// is still saved.
			var curLang = languages.Find(c => c.language.Equals(language));
			languages.Remove(curLang);
			lanDataProvider.SaveLangData( languages );
		}

		public List<SystemLanguage> SupportLanguages() {
			return languages.Select(c => c.language).ToList();
		}
	
		public string GetTagText(SystemLanguage language, MultiLangTagName tagName) {
			// A missing language gives an empty string. A language without the tag gives
			// tagName.ToString(), so untranslated labels show the tag itself.
			var languagecontainer = languages.Find(c => c.language.Equals(language));
			if ( languagecontainer == null )
			{
				return string.Empty;
			}
			var tag = languagecontainer.textForTags.Find(c => c.tag.Equals(tagName));
			return tag == null ? tagName.ToString() : tag.text;
		}

		public void SetTagText(SystemLanguage language, MultiLangTagName tagName, string text) {
			// The language must already be supported; otherwise curLang is null and the next line
			// throws a NullReferenceException.
			var curLang = languages.Find(c => c.language.Equals(language));
			var curText = curLang.textForTags.Find(c => c.tag.Equals(tagName));
			if (curText == null) {
				curText = new TextForTags()
					{
						tag = tagName
					};
				curLang.textForTags.Add(curText);
			}
			curText.text = text;
		}

		public void Apply() {
			lanDataProvider.SaveLangData( languages );
		}
	}
}
