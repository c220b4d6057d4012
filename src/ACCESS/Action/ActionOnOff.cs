/*
 * On, Off, PingPong or None; None is 3, so an unset value reads as On.
 */
namespace ACCESS.Action
{
    public enum ActionOnOff
    {
        On = 0,
        Off = 1,
        PingPong = 2,
        None = 3
    }
}
