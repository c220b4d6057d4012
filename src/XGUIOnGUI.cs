/*
 * Keeps one scene component that draws every registered container on each OnGUI pass, optionally
 * into a RenderTexture sized from a layout rectangle. The Instance property creates a hidden
 * GameObject hosting the component whenever none exists. A visible instance enabled later replaces
 * that hidden one, and any other duplicate is flagged and removed in Start during play. Once the
 * main instance sees OnApplicationQuit, Instance returns null, so the static add and remove
 * helpers do nothing during teardown. OnGUI switches the render target for Repaint, calls
 * DrawOnGUI, then restores the previous target.
 */
using System;
using UnityEngine;
using XGUISolution.Helpers;

[AddComponentMenu("XGUI/OnGUI")]
[ExecuteInEditMode]
public class XGUIOnGUI : XGUIObject {

    /// <summary>
    /// OnEnable replaces this field with the object held by XGUISettings, so that object is what
    /// drawing reads.
    /// </summary>
    [HideInInspector, ShowInBox(1f, 1f, 1f, 1f)]
    public Settings3D settings3D;
    [Serializable]
    public class Settings3D
    {
        public bool renderToTexture;
        public RenderTexture renderTexture;
        public RectLayouted position;
        public XGUIContainerEnums.LayoutAnchor layoutAnchor;
        /// <summary>
        /// Holds the render target that was active before OnGUI switched to renderTexture, so the
        /// same target can be put back after drawing.
        /// </summary>
        [HideInInspector]
        public RenderTexture activeRenderTexture;
    }

    [Serializable]
    public class DebugSettings
    {
        public bool highlightSelected = true;
        public bool highlightWithGL = true;
        public bool doNotHighlightInPlay;

        public Action editorOnGUIdelegate = null;
    }

    public static DebugSettings xguiDebugSettings;

    public GUISkin defaultSkin;
    public bool drawGridInPlaymode;
    /// SINGLETON ///
    private static bool isShuttingDown;
    private static XGUIOnGUI _instance;
    /// <summary>
    /// Marks the instance that holds the singleton slot; only that instance may change the shutdown
    /// flag.
    /// </summary>
    private bool isMainOnGUI;
    private bool isDestroying;

    /// <summary>
    /// Return Singleton instance of "XGUIOnGUI" class
    /// </summary>
    public static XGUIOnGUI Instance
    {
        get
        {
            // Returning null here means no new hidden GameObject is created after quit has begun.
            if (isShuttingDown) return null;
            // The first read with no live instance builds the hidden host and stores it.
            return _instance ?? (_instance = MakeHideInstance());
        }
        private set 
        {
            // A flag left from a play session does not hold once play has stopped.
            if (isShuttingDown && Application.isPlaying) {
                return;
            }
            if (_instance != null) {
                // A hidden auto-made host gives way to a scene-placed one: if _instance carries
                // HideInHierarchy|HideInInspector and the newly enabled component has
                // HideFlags.None, the hidden object is destroyed at once and the new one becomes
                // main.
                if (_instance.gameObject.hideFlags != HideFlags.None && value.gameObject.hideFlags == HideFlags.None)
                {
                    DestroyImmediate(_instance.gameObject);

                    _instance = value;
                    value.isMainOnGUI = true;
                }
                else if (_instance != value)
                {
                    // Any other distinct instance, including a hidden one arriving while a visible
                    // one exists, only gets flagged; re-enabling the current instance changes
                    // nothing.
                    value.ForceDestoyOnStart();
                }
            }
            else
            {
                _instance = value;
                _instance.isMainOnGUI = true;
            }
        }
    }

    // if instance were destroyed
    private static XGUIOnGUI MakeHideInstance()
    {
        // These hide flags keep the auto-made object out of the hierarchy and inspector, and they
        // are what the setter checks to treat it as replaceable.
        var ngameObject = new GameObject()
        {
            name = "__XGUIOnGUI",
            hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector
        };
        var onGUI = ngameObject.AddComponent<XGUIOnGUI>();
        // Set directly so the new component counts as main whether or not its OnEnable has already
        // run.
        onGUI.isMainOnGUI = true;
        return onGUI;
    }

    // On quit shuting down instance
    private void OnApplicationQuit()
    {
        // Only the main instance raises the flag, so a duplicate that is being removed cannot make
        // Instance return null.
        if (isMainOnGUI)
        {
            isShuttingDown = true;
        }
    }

    private void OnDestroy()
    {
        // destroy instance, only when it is this one
        if (_instance == this) _instance = null;
    }

    /// <summary>
    /// Add container to instance of onGUI. 
    /// If it'll create new instance of <see cref="XGUIOnGUI"/> if it not exists and add object to it
    /// </summary>
    /// <param name="cnt">Add any container <see cref="XGUIContainer"/></param>
    public static void AddContainerToInstance(XGUIContainer cnt)
    {
        // Reading Instance may create the hidden host, so a container always gets a target except
        // during shutdown.
        XGUIOnGUI mono = XGUIOnGUI.Instance;
        if (mono == null) {
            return;
        }
        mono.AddContainer(cnt);
    }

    /// <summary>
    /// Remove container from OnGUI instance if it exists
    /// </summary>
    /// <param name="cnt">Container object <see cref="XGUIContainer"/></param>
    public static void RemoveContainerToInstance(XGUIContainer cnt)
    {
        // Reads the field rather than Instance, so removing a container never creates a host just
        // to remove from it.
        if (_instance == null) return;

        _instance.RemoveContainer(cnt);
    }

    /// <summary>
    /// On start disable GUILayout
    /// </summary>
    private void Start()
    {
        // With useGUILayout false, Unity skips the Layout event for this component's OnGUI, so
        // GUILayout calls cannot be used here.
        useGUILayout = false;
        // Destroy(this) removes only the component, and only in play mode; in the editor a flagged
        // duplicate stays in place.
        if (destroyOnStart && Application.isPlaying) Destroy(this);
    }

    /// <summary>
    /// Only hide instance destoyes on start
    /// </summary>
    private void ForceDestoyOnStart()
    {
        destroyOnStart = true;
    }

    /// <summary>
    /// Set by the Instance setter for duplicates and acted on in Start.
    /// </summary>
    private bool destroyOnStart;

    private void OnEnable()
    {
        // The setter must run first because it decides whether this instance becomes main and sets
        // isMainOnGUI.
        Instance = this;
        // Clearing the flag when the main instance comes back lets Instance work again after a
        // play session ends in the editor.
        if(isMainOnGUI) isShuttingDown = false;
        var settings = XGUISettings.Instance.OnGUISettings;
        settings3D = settings.Settings3D;
        drawGridInPlaymode = settings.drawGridInPlaymode;
    }

    /// <summary>
    /// Draws all containers, into the render texture if it is enabled
    /// </summary>
    public void OnGUI()
    {
        // With no container list nothing is drawn and the render target is left as it is.
        if (containers == null) return;

		// Draw to render texture if enabled
        if (settings3D.renderToTexture && Event.current.type == EventType.Repaint)
        {
            var textureRect = GetRenderTextureScreenRect();
            // The texture is rebuilt when its size differs from the rect truncated to ints; e.g. a
            // 640.7-wide rect gives 640, so an existing 640-wide texture is kept.
            if (settings3D.renderTexture == null || settings3D.renderTexture.width != (int) textureRect.width ||
                settings3D.renderTexture.height != (int) textureRect.height)
            {
                if (settings3D.renderTexture)
                {
                    // The replacement copies the old texture's depth and format.
                    RenderTexture newRT = new RenderTexture((int)textureRect.width, (int)textureRect.height, settings3D.renderTexture.depth, settings3D.renderTexture.format);
                    newRT.hideFlags = HideFlags.DontSaveInEditor;
                    // Only a texture made here is destroyed; an assigned asset texture is kept.
                    if (settings3D.renderTexture.hideFlags == HideFlags.DontSaveInEditor) DestroyImmediate(settings3D.renderTexture);
                    settings3D.renderTexture = newRT;
                }
                else if (Application.isPlaying)
                {
                    // In edit mode with no texture assigned none is created, so drawing goes to
                    // the screen; in play a 16-bit depth default-format texture is made.
                    settings3D.renderTexture = new RenderTexture((int)textureRect.width, (int)textureRect.height, 16, RenderTextureFormat.Default);
                    settings3D.renderTexture.hideFlags = HideFlags.DontSaveInEditor;
                }
            }
            if (settings3D.renderTexture && Event.current.type == EventType.Repaint)
            {
               // The current target is saved before switching so the restore after DrawOnGUI
               // returns to it.
               settings3D.activeRenderTexture = RenderTexture.active;
                if(settings3D.renderTexture != null)
                {
                    RenderTexture.active = settings3D.renderTexture;
                    // Clears colour only, to fully transparent, so the previous frame's GUI does
                    // not remain in the texture.
                    GL.Clear(false, true, new Color(0,0,0,0));
                }
            }
        }

        DrawOnGUI();

        // Same conditions as the switch above, so the target is restored only when it was changed.
        if (settings3D.renderToTexture && settings3D.renderTexture && Event.current.type == EventType.Repaint)
        {
            RenderTexture.active = settings3D.activeRenderTexture;
        }
    }

    private void EditorOnGUI()
    {        
    }

    /// <summary>
    /// Returns the texture rect in screen pixels: each field marked in percents is scaled by 1% of
    /// the screen; e.g. width 50% on a 1920-wide screen gives 19.2 × 50 = 960. The anchor is then
    /// applied against the full screen.
    /// </summary>
    private Rect GetRenderTextureScreenRect()
    {
        var orignRect = settings3D.position.GetRect();
        var calcRect = new Rect(orignRect);
        var parentRect = new Rect(0, 0, Screen.width, Screen.height);
        // calculate in percents
        if (settings3D.position.isUsePercents())
        {
            var width = parentRect.width*0.01f;
            var height = parentRect.height * 0.01f;
            if (settings3D.position.x.inPercents)
            {
                calcRect.x = orignRect.x*width;
            }
            if (settings3D.position.y.inPercents)
            {
                calcRect.y = orignRect.y*height;
            }
            if (settings3D.position.width.inPercents)
            {
                calcRect.width = width*orignRect.width;
            }
            if (settings3D.position.height.inPercents)
            {
                calcRect.height = height*orignRect.height;
            }
        }

        calcRect = calcRect.CalculateXGUILayouts(settings3D.layoutAnchor, parentRect);
        // Clamped to at least 1 pixel so the RenderTexture size above is never zero.
        if (calcRect.width < 1) calcRect.width = 1;
        if (calcRect.height < 1) calcRect.height = 1;

        return calcRect;
    }

    [Obsolete()]
    public void RescanHierarchy() { }

    [Obsolete()]
    public void RescanHierarchy(bool withChildrens) { }

    private void DrawOnGUI()
    {
        var current = Event.current;
        // DRAW GUI GRID
        if ((Application.isPlaying && drawGridInPlaymode) || !Application.isPlaying)
        {
            XGUIGrid.Draw();
        }
        // While rendering to a texture, mouse events are marked used before any container runs, so
        // containers receive them as Used.
        if (settings3D.renderToTexture && current.isMouse) {
            current.Use();
        }
        // The count is read once, so containers added during this loop are drawn from the next
        // pass.
        for (int i = 0, iMax = containers.Count; i < iMax; ++i)
        {
            XGUIContainer cnt = containers[i];
            // NULL CONTAINERS IN HIERARCHY// REQUIRES CLEARING
            if (cnt == null)
            {
                // Null entries are skipped but stay in the list.
                continue;
            }

            // SETTING CONTAINER'S SETTINGS IF NULL
            if (cnt.containerSettings == null)
            {
                // Default settings are created even for inactive containers, because this runs
                // before the active check.
                cnt.containerSettings = new XGUIContainer.Settings();
            }

            if (!cnt.gameObject.activeInHierarchy || !cnt.enabled)
            {
                continue;
            }
            // A null owner means the container is positioned as a top-level one.
            var positionRect = cnt.containerSettings.CalculatePosition(null, cnt, current);

            // RotateBegin and RotateEnd wrap every active container, including ones not drawn
            // below, so the two always run in pairs.
            cnt.containerSettings.rotationSettings.RotateBegin(cnt, positionRect);

            if (cnt._isInsideParentContainer)
            {
                // GUI.color is set per container and not restored afterwards.
                GUI.color = cnt.guiColor;

                cnt.OnXGUIBegin(current);

                // When DrawOptimizationTexture returns true, OnXGUI is skipped, but OnXGUIBegin
                // and OnXGUIEnd still run.
                if (!cnt.DrawOptimizationTexture())
                {

                    cnt.OnXGUI(current);
                }
                cnt.OnXGUIEnd(current);
            }
            cnt.containerSettings.rotationSettings.RotateEnd();
        }
    }
}
