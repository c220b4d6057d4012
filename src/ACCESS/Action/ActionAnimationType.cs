/*
 * Four animation commands, numbered explicitly from 0 for Run to 3 for Continue.
 */
namespace ACCESS.Action
{
    public enum ActionAnimationType
    {
        Run = 0,
        Stop = 1,
        Pause = 2,
        Continue = 3
    }
}
