/*
 * Lazily builds one shared language behaviour on first read, with Russian as the starting language
 * and text read through a LanguageService over the runtime PrefabLanguageService resource. Every
 * later read returns that same instance.
 */
using UnityEngine;
using ACCESS.MultiLanguage;

public static class GameSetting
{
    private static iLangBehaviour langBehaviour;

    public static iLangBehaviour LanguageBehaviour
    {
        get
        {
            if (langBehaviour == null)
            {
                var curLang = SystemLanguage.Russian;
				var prefabName =  PrefabLanguageService.prefabName;
                iMultilangService lanService = new LanguageService(new LangClientProvider(prefabName));
                langBehaviour = new ClientMultiLanguage(lanService, curLang);
            }
            return langBehaviour;
        }
    }
}
