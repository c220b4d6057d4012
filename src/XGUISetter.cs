/*
 * Base component for setters on an XGUIContainer; it falls back to the container on its own object
 * and is active only when enabled with a target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class XGUISetter : MonoBehaviour
{
    public XGUIContainer TargetContainer;

    public virtual void OnEnable()
    {
        if(TargetContainer == null)
        {
            TargetContainer = this.GetComponent<XGUIContainer>();
        }
    }

    public virtual void UpdateSettings()
    {

    }

    public virtual void Init()
    {

    }

    public virtual bool isActive()
    {
        return TargetContainer != null && this.enabled;
    }
}
