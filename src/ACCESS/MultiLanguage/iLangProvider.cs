/*
 * Loads the full list of SupportLanguages data and saves either a single entry or a whole list.
 */
using System.Collections.Generic;

namespace ACCESS.MultiLanguage
{
    public interface iLangProvider
    {
        List<SupportLanguages> LoadLangData();

        void SaveLangData(SupportLanguages langData);

        void SaveLangData(List<SupportLanguages> languageses);
    }
}
