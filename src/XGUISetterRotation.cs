/*
 * Component that drives the target container's rotation settings: angle, pivot anchor, mirror mode
 * and a pivot offset. OnEnable registers it and turns rotation on, and OnDisable turns rotation
 * off and unregisters it. Init loads the current settings into the fields, and UpdateSettings
 * copies the fields back while the component is enabled.
 */
using UnityEngine;

[AddComponentMenu("XGUI/Setters/Rotation")]
public class XGUISetterRotation : XGUISetter
{
    public float rotationAngle;
    public XGUIContainerEnums.LayoutAnchor rotationPivotPoint = XGUIContainerEnums.LayoutAnchor.MiddleCenter;
    public XGUIContainerEnums.RotationMirrorSetting mirror;
    public Vector2 movePivotPoint;

    public override void OnEnable()
    {
        base.OnEnable();
        TargetContainer.containerSettings.rotationSettings.setter = this;
        // Rotation is switched on at enable, so it applies with the container's existing angle and
        // pivot until UpdateSettings pushes this component's values.
        TargetContainer.containerSettings.rotationSettings.useRotation = true;
    }

    public override void Init()
    {
        if (TargetContainer)
        {
            // Reads the values through a new RotationSettings built from the container's settings.
            XGUIContainer.RotationSettings rs = new XGUIContainer.RotationSettings(TargetContainer.containerSettings.rotationSettings);

            this.rotationAngle = rs.rotationAngle;
            this.rotationPivotPoint = rs.rotationPivotPoint;
            this.mirror = rs.mirror;
            this.movePivotPoint = rs.movePivotPoint;

        }

    }


    void OnDisable()
    {
        if (TargetContainer)
        {
            TargetContainer.containerSettings.rotationSettings.useRotation = false;
            TargetContainer.containerSettings.rotationSettings.setter = null;
        }

    }

    public override void UpdateSettings()
    {

        if (!enabled) return;

        if (TargetContainer)
        {
            XGUIContainer.RotationSettings rs = TargetContainer.containerSettings.rotationSettings;
            // Given the early return, base.enabled is true here, so rotation stays on while this
            // component updates.
            rs.useRotation = base.enabled;
            rs.rotationAngle = this.rotationAngle;
            rs.rotationPivotPoint = this.rotationPivotPoint;
            rs.mirror = this.mirror;
            rs.movePivotPoint = this.movePivotPoint;
        }
    }
}
