/*
 * Keeps the current language and looks up text by passing it, with the tag, to the multilanguage
 * service. ChangeLanguage swaps the language and then calls OnChangeLanguage on every registered
 * observer so each can fetch its text again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ACCESS.MultiLanguage {
	public class ClientMultiLanguage : iLangTextObserable, iLangBehaviour {
		private iMultilangService langService;
	
		private SystemLanguage language;
		/// <summary>
		/// Duplicates are allowed: an observer added twice is notified twice, and each remove call
		/// drops only one of its entries.
		/// </summary>
		private List<iLangTextObserver> observers = new List<iLangTextObserver>();
	
		public ClientMultiLanguage(iMultilangService langService, SystemLanguage language) {
			this.langService = langService;
			this.language = language;
		}
	
		public void AddObserable(iLangTextObserver observer) {
			observers.Add(observer);
		}
	
		public void RemObserable(iLangTextObserver observer) {
			observers.Remove(observer);
		}
	
		private void Notify() {
			foreach (var langTextObserver in observers) {
				langTextObserver.OnChangeLanguage();
			}
		}
	
		public void ChangeLanguage(SystemLanguage lang) {
			language = lang;
			Notify();
		}

		public string GetTextForTag(MultiLangTagName tagName) {
			return langService.GetTagText( language, tagName );
		}
	}
}
