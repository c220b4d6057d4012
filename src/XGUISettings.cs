/*
 * Project-wide XGUI settings asset holding GUI skins, grid options and OnGUI options, loaded on
 * first access from a resource named XGUISettings.
 */
using UnityEngine;

public class XGUISettings : ScriptableObject
{
    #region Public Properties

    public static XGUISettings Instance
    {
        // A failed load or an asset of the wrong type leaves the cache null, so the load runs
        // again on the next access.
        get { return _cachedSettings ?? (_cachedSettings = Resources.Load("XGUISettings") as XGUISettings); }
    }

    public GUISkin Skin;
    public GUISkin EditorSkin;

    #endregion
    #region Variables

    private static XGUISettings _cachedSettings;

    public XGUIOnGUISettings OnGUISettings = new XGUIOnGUISettings();
    public XGUIGridSettings GridSettings = new XGUIGridSettings();

    [System.Serializable]
    public class XGUIGridSettings
    {
        public bool Enabled;
        public int Offset;
        public Color Color;
    }

    [System.Serializable]
    public class XGUIOnGUISettings
    {
        public XGUIOnGUI.DebugSettings Debug = new XGUIOnGUI.DebugSettings();

        public bool drawGridInPlaymode;

        [HideInInspector]
        public XGUIOnGUI.Settings3D Settings3D = new XGUIOnGUI.Settings3D();
    }
    #endregion
}
