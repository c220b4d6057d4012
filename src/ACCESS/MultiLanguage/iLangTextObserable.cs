/*
 * Registers and unregisters iLangTextObserver instances that are told of language changes.
 */
namespace ACCESS.MultiLanguage
{
    public interface iLangTextObserable
    {
        void AddObserable(iLangTextObserver observer);

        void RemObserable(iLangTextObserver observer);
    }
}
