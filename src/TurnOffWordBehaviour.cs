using UnityEngine;

/// <summary>
/// A custom handler that turns off the renderer of a word prefab and removes its text child.
/// This should be attached on the parent object of a word prefab
/// </summary>
public class TurnOffWordBehaviour : MonoBehaviour
{
    #region UNTIY_MONOBEHAVIOUR_METHODS

    void Awake()
    {
        // With QCAR disabled, the renderer and the text child are both kept.
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            // destroy the mesh renderers
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            Destroy(meshRenderer);

            // find any text meshes and destroy the child object. These are always added as a child object.
            Transform textObject = transform.FindChild("Text");
            if (textObject != null)
            {
                Destroy(textObject.gameObject);
            }
        }
    }

    #endregion //UNTIY_MONOBEHAVIOUR_METHODS
}
