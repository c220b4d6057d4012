/*
 * Edits a table of text keyed by language and tag. Tags and supported languages are added or
 * removed separately, and text is read or written for each language and tag pair. Apply is a
 * separate call with no arguments that follows the edits.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ACCESS.MultiLanguage
{
    public interface iMultilangService
    {
        void AddNewTag(MultiLangTagName tagName);
        void RemoveTag(MultiLangTagName tagName);

        void AddSupportLanguage(SystemLanguage language);
        void RemoveSupportLanguage(SystemLanguage language);

        List<SystemLanguage> SupportLanguages();

        string GetTagText(SystemLanguage language, MultiLangTagName tagName);

        void SetTagText(SystemLanguage language, MultiLangTagName tagName, string text);

        void Apply();
    }
}
