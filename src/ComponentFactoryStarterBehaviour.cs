using UnityEngine;

/// <summary>
/// This is a component that needs to be part of the scene so that Vuforia's
/// component factory can be replaced by a platform-specific component factory.
/// </summary>
public class ComponentFactoryStarterBehaviour : MonoBehaviour
{
    /// <summary>
    /// Done in Awake so the factory is replaced before any component's Start runs.
    /// </summary>
    void Awake()
    {
        BehaviourComponentFactory.Instance = 
            new VuforiaBehaviourComponentFactory();
    }
}
