// Stand-in for the Vuforia AR SDK (not the real SDK): the replaceable factory of the SDK's components.
public interface IBehaviourComponentFactory { }

public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory { }

public static class BehaviourComponentFactory
{
    public static IBehaviourComponentFactory Instance { get; set; }
}
