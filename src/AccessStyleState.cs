/// <summary>
/// Eight style states; each ON_ member equals its plain counterpart plus four.
/// </summary>
public enum AccessStyleState
{
    NORMAL = 0,
    ACTIVE,
    HOVER,
    FOCUSED,
    ON_NORMAL,
    ON_ACTIVE,
    ON_HOVER,
    ON_FOCUSED
}
