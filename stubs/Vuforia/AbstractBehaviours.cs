// Stand-in for the Vuforia AR SDK (not the real SDK): the other abstract behaviours, plain MonoBehaviours.
using UnityEngine;

public abstract class MaskOutAbstractBehaviour : MonoBehaviour
{
    public Material maskMaterial;
}

/// <summary>
/// Empty here, unlike the SDK's classes of these names, which carry their own fields and methods.
/// </summary>
public abstract class BGRenderingAbstractBehaviour : MonoBehaviour { }
public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
public abstract class KeepAliveAbstractBehaviour : MonoBehaviour { }
public abstract class SetBGCameraLayerAbstractBehaviour : MonoBehaviour { }
public abstract class SmartTerrainAbstractBehaviour : MonoBehaviour { }
public abstract class TextRecoAbstractBehaviour : MonoBehaviour { }
public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }
public abstract class WebCamAbstractBehaviour : MonoBehaviour { }
