/*
 * Switches the active SystemLanguage, returns text for a tag and accepts change observers.
 */
using UnityEngine;

namespace ACCESS.MultiLanguage
{
    public interface iLangBehaviour : iLangTextObserable
    {
        void ChangeLanguage(SystemLanguage language);

        string GetTextForTag(MultiLangTagName tagName);
    }
}
