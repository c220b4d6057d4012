/*
 * Once or PingPong playback; an unset field defaults to Once.
 */
namespace ACCESS.Action
{
    public enum AnimationPlayType
    {
        Once = 0,
        PingPong = 1
    }
}
