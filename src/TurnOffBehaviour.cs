using UnityEngine;

/// <summary>
/// Removes the mesh renderer and mesh filter of this object upon Awake when QCAR is enabled.
/// </summary>
public class TurnOffBehaviour : TurnOffAbstractBehaviour
{
    #region UNTIY_MONOBEHAVIOUR_METHODS

    void Awake()
    {
        // With QCAR disabled the mesh stays. The object keeps its transform and children; only its
        // own mesh components go, at the end of the frame.
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            // Stop rendering the mesh
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            Destroy(meshRenderer);
            
            // hide the mesh
            MeshFilter meshFilter = GetComponent<MeshFilter>();
            Destroy(meshFilter);
        }
    }

    #endregion //UNTIY_MONOBEHAVIOUR_METHODS
}
