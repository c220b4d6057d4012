using UnityEngine;

/// <summary>
/// A custom handler that hides/unhides scene elements in your model
/// (Note: This requires a mask-out material on all the materials used by whatever should 
/// be visible or not)
/// </summary>
public class MaskOutBehaviour : MaskOutAbstractBehaviour
{
    #region PUBLIC_METHODS

    void Start()
    {
        // Materials are swapped only while QCAR is enabled; otherwise the originals stay.
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            // Only the count is used, so the shared array is read and no per-renderer copies are made.
            int numMaterials = renderer.sharedMaterials.Length;
            if (numMaterials == 1)
            {
                renderer.sharedMaterial = maskMaterial;
            }
            else
            {
                // Every slot gets the mask material; e.g. three materials give an array of three
                // maskMaterial references.
                Material[] materials = new Material[numMaterials];
                for (int i = 0; i < numMaterials; ++i)
                {
                    materials[i] = maskMaterial;
                }
                renderer.sharedMaterials = materials;
            }
        }
    }

    #endregion PUBLIC_METHODS
}
