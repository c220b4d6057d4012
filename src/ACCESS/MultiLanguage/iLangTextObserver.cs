/*
 * A single callback, OnChangeLanguage, that carries no data about the new language.
 */
namespace ACCESS.MultiLanguage
{
    public interface iLangTextObserver
    {
        void OnChangeLanguage();
    }
}
