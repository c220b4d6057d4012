/*
 * Picks position, rotation or scale; a default-initialized value is Position.
 */
namespace ACCESS.Action
{
    public enum ActionTransformationType
    {
        Position = 0,
        Rotation = 1,
        Scale = 2
    }
}
