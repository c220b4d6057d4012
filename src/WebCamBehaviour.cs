using UnityEngine;

/// <summary>
/// Empty subclass of WebCamAbstractBehaviour; RequireComponent ensures a Camera on the same object.
/// </summary>
[RequireComponent(typeof(Camera))]
public class WebCamBehaviour : WebCamAbstractBehaviour
{
}
