/*
 * Component that writes a position, a size, their percent flags and a layout anchor into the
 * target container's position record. OnEnable registers it as the record's setter and OnDisable
 * removes it. Init reads the record back into the fields. UpdateSettings, while the component is
 * enabled, sets the anchor through the container settings and then writes each coordinate and its
 * flag.
 */
using UnityEngine;
using XGUISolution.Helpers;

[AddComponentMenu("XGUI/Setters/Position")]
public class XGUISetterPosition : XGUISetter
{
    public float x;
    public float y;
    public float width;
    public float height;
    public bool xInPercents;
    public bool yInPercents;
    public bool widthInPercents;
    public bool heightInPercents;
    public XGUIContainerEnums.LayoutAnchor layoutAnchor;
    public override void OnEnable()
    {
        base.OnEnable();
        if (TargetContainer)
            TargetContainer.containerSettings.position.setter = this;

    }
    public override void Init()
    {
        if (TargetContainer)
        {
            XGUISolution.Helpers.RectLayouted rl = TargetContainer.containerSettings.position;

            // Values are copied out one field at a time, so edits to this component reach the
            // record only through UpdateSettings.
            this.x = rl.x.value;
            this.y = rl.y.value;
            this.width = rl.width.value;
            this.height = rl.height.value;
            this.xInPercents = rl.x.inPercents;
            this.yInPercents = rl.y.inPercents;
            this.widthInPercents = rl.width.inPercents;
            this.heightInPercents = rl.height.inPercents;
            this.layoutAnchor = TargetContainer.containerSettings.layoutAnchor;

        }

    }

    void OnDisable()
    {
        if (TargetContainer)
        {
            TargetContainer.containerSettings.position.setter = null;
        }

    }

    public override void UpdateSettings()
    {
       
        if (!enabled) return;

        XGUISolution.Helpers.RectLayouted rl = TargetContainer.containerSettings.position;
        // SetValue rounds according to the inPercents flag, so x and y take their new flags
        // first. Width and height are stored without rounding.
        TargetContainer.containerSettings.SetLayoutAnchor(layoutAnchor);
        rl.x.inPercents = xInPercents;
        rl.y.inPercents = yInPercents;
        // For example, x = 12.7 is stored as 12 when xInPercents is false and stays 12.7 when it
        // is true.
        rl.x.SetValue(x);
        rl.y.SetValue(y);
        rl.width.value = width;
        rl.height.value = height;
        // The width and height flags are written after their values, so changing a flag here never
        // reinterprets a value already stored.
        rl.width.inPercents = widthInPercents;
        rl.height.inPercents = heightInPercents;


    }
}
