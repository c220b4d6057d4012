/*
 * Play, Stop or PingPong sound commands; an unset value reads as Play.
 */
namespace ACCESS.Action
{
    public enum ActionSoundType
    {
        Play = 0,
        Stop = 1,
        PingPong = 2
    }
}
