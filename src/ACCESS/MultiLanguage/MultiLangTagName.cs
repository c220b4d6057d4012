/*
 * Text tags for lookups; NONE is 0, and the others have explicit, non-sequential values.
 */
namespace ACCESS.MultiLanguage
{
    public enum MultiLangTagName
    {
        NONE = 0,
        Game_Settings_Back = -22922942,
        Game_Settings_Close = 370815589,
        Game_Settings_Languages = -1568880528
    }
}
