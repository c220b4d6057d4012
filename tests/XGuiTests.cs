/*
 * Builds XGUI containers as a saved scene would hold them and drives them frame by frame through
 * Host, checking the draw commands of the latest frame and the values and callbacks of the
 * controls. Make adds each container to an inactive object, sets its rect, text and extra fields,
 * then activates it, so the container starts with its fields already set; children go under their
 * owner and are drawn relative to it. Mouse helpers take GUI coordinates, with y down from the
 * top, and turn them into Host's y-up screen coordinates on an 800 x 600 screen. Drawn accepts the
 * expected line prefixes as an ordered subsequence, so other draw lines may come between them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using XGUISolution.Helpers;
using Xunit;

public class XGuiTests
{
    /// <summary>
    /// Receiver for SendMessage: Ping appends P, and MouseOver3DScreen stores the texture
    /// coordinate reported by the 3D screen.
    /// </summary>
    public class Probe : MonoBehaviour
    {
        public string got = "";
        public Vector2 uv;
        void Ping() { got += "P"; }
        void MouseOver3DScreen(Vector2 textureCoord) { uv = textureCoord; }
    }

    /// <summary>
    /// Wraps a plain value; fields such as inPercents are left as they are.
    /// </summary>
    static floatLayouted F(float v) { return new floatLayouted { value = v }; }

    // A container as a saved scene holds it: fields set while inactive, then activated.
    static T Make<T>(string text, float x, float y, float w, float h, Component parent = null, Action<T> set = null) where T : XGUIContainer
    {
        var go = new GameObject { name = text };
        // Inactive while being set up, so the container's Awake and OnEnable only run at
        // SetActive(true), after every field is set.
        go.SetActive(false);
        // Unity's bool check on a component is false for null and for destroyed objects.
        if (parent) go.transform.parent = parent.transform;
        var c = go.AddComponent<T>();
        var p = c.containerSettings.position;
        p.x = F(x); p.y = F(y); p.width = F(w); p.height = F(h);
        c.guiContent.text = text;
        if (set != null) set(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// Converts GUI y, down from the top, to screen y, up from the bottom, using Screen.height.
    /// </summary>
    static void Mouse(float x, float y) { Host.MouseMove(x, Screen.height - y); }
    /// <summary>
    /// Down and up both come before the frame, so the whole click is handled in one frame; button 1
    /// is the right button.
    /// </summary>
    static void Click(float x, float y, int button = 0) { Mouse(x, y); Host.MouseDown(button); Host.MouseUp(button); Host.Frame(); }
    // Presses at the first x, y pair and moves through the others, one frame each.
    static void Drag(params float[] xy)
    {
        // Values are read in x, y pairs, so xy needs an even length; the button stays down after
        // the last point, and callers release it with Host.MouseUp.
        for (int i = 0; i < xy.Length; i += 2)
        {
            Mouse(xy[i], xy[i + 1]);
            if (i == 0) Host.MouseDown();
            Host.Frame();
        }
    }

    // The last frame drew lines starting with these, in this order.
    static void Drawn(params string[] starts)
    {
        int i = 0;
        // Greedy: each drawn line can only match the next expected prefix, so prefixes must be
        // given in draw order and unmatched lines are skipped.
        foreach (var l in Host.Drawn) if (i < starts.Length && l.StartsWith(starts[i])) i++;
        Assert.True(i == starts.Length, "not drawn: " + (i < starts.Length ? starts[i] : "") + "\n" + string.Join("\n", Host.Drawn));
    }

    static XGUIOnGUI PlacedOnGUI()
    {
        // A named host with a Probe, so messages the host sends to its own object reach the Probe.
        var go = new GameObject { name = "XGUI" };
        var on = go.AddComponent<XGUIOnGUI>();
        go.AddComponent<Probe>();
        return on;
    }

    [Fact]
    public void ContainersRegisterAndDrawInOrderInsideTheirOwner()
    {
        Host.Reset();
        var a = Make<XGUIContainer>("A", 10, 10, 200, 100);
        Make<XGUIContainer>("B", 5, 5, 50, 20, a, c => c.containerSettings.drawingOrder = 2);
        Make<XGUIContainer>("C", 60, 5, 50, 20, a, c => c.containerSettings.drawingOrder = 1);
        var off = Make<XGUIContainer>("Off", 0, 0, 9, 9, a);
        var dis = Make<XGUIContainer>("Dis", 0, 0, 9, 9, a);
        Host.Frames(2);
        Assert.Equal(HideFlags.HideInHierarchy | HideFlags.HideInInspector, XGUIOnGUI.Instance.gameObject.hideFlags);
        // Only the top-level container registers with the host; A holds its four children, Off and
        // Dis included while they are still active.
        Assert.Equal(new XGUIContainer[] { a }, XGUIOnGUI.Instance.containers);
        Assert.Equal(4, a.containers.Count);
        off.gameObject.SetActive(false);
        dis.enabled = false;
        Host.Frame();
        // C (drawingOrder 1) draws before B (2); child rects are offset by A's (10, 10), so C at
        // (60, 5) draws at (70, 15).
        Drawn("Box (10,10,200,100) \"A\"", "Box (70,15,50,20) \"C\"", "Box (15,15,50,20) \"B\"");
        Assert.DoesNotContain(Host.Drawn, l => l.Contains("\"Off\"") || l.Contains("\"Dis\""));
        // Disabling A draws it and each child as disabled.
        a.guiEnabled = false;
        Host.Frames(2);
        Drawn("Box (10,10,200,100) \"A\" style=box color=RGBA(1,1,1,1) disabled", "Box (70,15,50,20) \"C\" style=box color=RGBA(1,1,1,1) disabled",
            "Box (15,15,50,20) \"B\" style=box color=RGBA(1,1,1,1) disabled");
        // The cache reads the container's strip, counted from the bottom of the frame.
        a.useOptTexture = true;
        // The strip starts at y = 600 - 10 - 100 = 490 on the 600 px screen.
        Host.Frame();
        Drawn("ReadPixels (x:10.0, y:490.0, width:200.0, height:100.0)");
        // A placed host stays the instance when a duplicate host is destroyed.
        var on = PlacedOnGUI();
        UnityEngine.Object.Destroy(PlacedOnGUI().gameObject);
        Host.Frames(2);
        Assert.Same(on, XGUIOnGUI.Instance);
    }

    [Fact]
    public void LayoutResolvesPercentsAnchorsAndKeepsPlaceOnReparent()
    {
        Host.Reset();
        // All four values are percents of the 800 x 600 screen: 10% and 50% give (80, 60, 400,
        // 300).
        var a = Make<XGUIContainer>("A", 10, 10, 50, 50, null, c => { var p = c.containerSettings.position; p.x.inPercents = p.y.inPercents = p.width.inPercents = p.height.inPercents = true; });
        for (int i = 1; i <= 9; i++)
        {
            var anchor = (XGUIContainerEnums.LayoutAnchor)i;
            // Anchors 1 to 9 run row by row from the upper left with zero offset; width 20.4 is
            // drawn as 20 by pixel-perfect rounding.
            Make<XGUIContainer>("N" + i, 0, 0, 20.4f, 10, a, c => c.containerSettings.layoutAnchor = anchor);
        }
        // At (10.4, 5) inside A, M draws at (90, 65) with its x rounded.
        var m = Make<XGUIContainer>("M", 10.4f, 5, 30, 20, a);
        // Not pixel-perfect, so x keeps its fraction, 10.4.
        Make<XGUIContainer>("P", 10.4f, 500, 30, 20, null, c => c.containerSettings.pixelPerfect = false);
        Host.Frames(2);
        // Left, centre and right x are 80, 80 + (400 - 20) / 2 = 270 and 80 + 400 - 20 = 460; y
        // works the same way with the 10 px height: 60, 205, 350.
        var xs = new[] { 80, 270, 460 };
        var ys = new[] { 60, 205, 350 };
        Drawn(new[] { "Box (80,60,400,300) \"A\"" }.Concat(Enumerable.Range(0, 9).Select(i => "Box (" + xs[i % 3] + "," + ys[i / 3] + ",20,10) \"N" + (i + 1) + "\""))
            .Concat(new[] { "Box (90,65,30,20) \"M\"", "Box (10.4,500,30,20) \"P\"" }).ToArray());
        // Moved to the scene root, M keeps its place on screen, and its stored rect becomes the
        // absolute (90, 65).
        m.transform.parent = null;
        Host.Frames(2);
        Assert.Equal(new Rect(90, 65, 30, 20), m.containerSettings.position.GetRect());
        Drawn("Box (90,65,30,20) \"M\"");
        m.containerSettings.SetLayoutAnchor(XGUIContainerEnums.LayoutAnchor.LowerRight);
        Host.Frame();
        // Lower-right anchoring stores offsets from the screen's lower right: 90 - (800 - 30) =
        // -680 and 65 - (600 - 20) = -515, while the drawn place stays the same.
        Assert.Equal(new Rect(-680, -515, 30, 20), m.containerSettings.position.GetRect());
        Drawn("Box (90,65,30,20) \"M\"");
        var r = new RectLayouted();
        // With no parent the pixel rect comes back as screen percents: 80 / 800 = 10% and 400 /
        // 800 = 50%.
        r.SetPositionRect(null, new Rect(80, 60, 400, 300));
        Assert.Equal(new Rect(10, 10, 50, 50), r.GetRect());
        Assert.True(new ShowColoredEditorGuiAttribute(1, 1, 1, 1, true).guiBackgroundColor);
    }

    [Fact]
    public void PointerCallbacksFire()
    {
        Host.Reset();
        var a = Make<XGUIContainer>("A", 10, 10, 200, 100);
        string got = "";
        int over = 0;
        a.OnMouseEnter = () => got += "E"; a.OnMouseExit = () => got += "X"; a.OnMouseOver = () => over++;
        a.OnMouseDown = () => got += "D"; a.OnMouseUp = () => got += "U"; a.OnMouseScrollWheel = () => got += "S"; a.OnMouseContextClick = () => got += "C";
        Host.Frames(2);
        Click(50, 50);
        Host.Scroll(1); Host.Frame();
        Click(50, 50, 1);
        Mouse(500, 500); Host.Frame();
        // Enter, down and up for the left click, scroll, down and up for the right click plus its
        // context click, then exit when the mouse leaves.
        Assert.Equal("EDUSDUCX", got);
        // Over fires on each frame the mouse stays inside.
        Assert.True(over >= 5);
    }

    [Fact]
    public void ButtonClickCallsBackAndSendsMessages()
    {
        Host.Reset();
        var target = new GameObject().AddComponent<Probe>();
        var child = new GameObject();
        child.transform.parent = target.transform;
        var b = Make<XGUIButtonUnityMessage>("B", 10, 10, 100, 30, null, c => { c.unityMessages = new[] { "Ping" }; c.targetObjects = new[] { target.gameObject }; });
        // Sent upward from the child, the message reaches the Probe on its parent.
        Make<XGUIButtonUnityMessage>("Up", 10, 50, 100, 30, null, c => { c.unityMessages = new[] { "Ping" }; c.targetObjects = new[] { child }; c.sendMessageUpwards = true; });
        Make<XGUIButton>("S", 10, 90, 100, 30, null, c => c.drawInsideScrollView = true);
        int pressed = 0;
        b.onButtonPressed += () => pressed++;
        Host.Frames(2);
        Mouse(20, 20); Host.MouseDown(); Host.Frame();
        // While held the button is drawn active; the callback and the message only come on
        // release.
        Drawn("Button (10,10,100,30) \"B\" style=box color=RGBA(1,1,1,1) active");
        Host.MouseUp(); Host.Frame();
        Assert.Equal(1, pressed);
        Assert.Equal("P", target.got);
        // A scroll-view button pressed and released outside leaves other buttons free.
        Drag(20, 100, 300, 300); Host.MouseUp(); Host.Frame();
        Click(20, 60);
        Assert.Equal("PP", target.got);
    }

    [Fact]
    public void LabelDrawsShadowAndLabelFxTypesText()
    {
        Host.Reset();
        Make<XGUILabel>("Hello", 10, 10, 100, 30, null, c => c.shadowSettings.drawShadow = true);
        var fx = Make<XGUILabelFx>("Typed", 10, 50, 100, 30, null, c => c.labelFxType = XGUILabelFx.LabelFxType.fx1);
        var seen = new List<string>();
        for (int i = 0; i < 40; i++)
        {
            Host.Frame();
            // Collects the revealing label's text on each frame from the second on.
            if (i > 0) seen.Add(Host.Drawn.Single(l => l.StartsWith("Label (10,50,100,30)")).Split('"')[1]);
        }
        // The shadow is drawn first, black, 2 px down and right and 2 px smaller, then the label
        // itself.
        Drawn("Label (12,12,98,28) \"Hello\" style=box color=RGBA(0,0,0,1)", "Label (10,10,100,30) \"Hello\" style=box color=RGBA(1,1,1,1)");
        // fx1 reveals one letter at a time; Distinct drops frames that repeat a step.
        Assert.Equal(new[] { "T", "Ty", "Typ", "Type", "Typed" }, seen.Distinct());
        // Disabled mid-reveal, the label keeps its full text.
        fx.enabled = false; fx.enabled = true; Host.Frames(3); fx.enabled = false; Host.Frames(30);
        Assert.Equal("Typed", fx.Text);
    }

    [Fact]
    public void TextEntryFieldsTakeTypedText()
    {
        Host.Reset();
        var tf = Make<XGUITextField>("", 10, 10, 100, 30);
        var ta = Make<XGUITextArea>("", 10, 50, 100, 30, null, c => c.maxLenght = 4);
        var pf = Make<XGUIPasswordField>("", 10, 90, 100, 30);
        var inf = Make<XGUIIntField>("", 10, 130, 100, 30);
        var ff = Make<XGUIFloatField>("", 10, 170, 100, 30);
        string got = "";
        // Letters per event: F focus, C each change, R return, T tab, L focus lost.
        tf.onTextHasFocus = () => got += "F"; tf.OnTextLostFocus = () => got += "L"; tf.OnTextReturnKeyDown = () => got += "R";
        tf.OnTextHasTabKeyDown = () => got += "T"; tf.OnTextHasChanged = () => got += "C";
        Host.Frames(2);
        Click(20, 20); Host.Type("ab"); Host.Key(KeyCode.Return); Host.Key(KeyCode.Tab); Host.Frame();
        Assert.Equal("ab", tf.Text);
        // Two changes for two letters, and Tab leaves focus in place.
        Assert.Equal("FCCRT", got);
        Click(20, 60); Host.Type("abcdef"); Host.Frame();
        // maxLenght 4 cuts the six letters to abcd; clicking the area took focus from the field,
        // adding L.
        Assert.Equal("abcd", ta.Text);
        Assert.Equal("FCCRTL", got);
        Click(20, 100); Host.Type("pw"); Host.Frame();
        Assert.Equal("pw", pf.Text);
        // The password is drawn with one * per letter.
        Drawn("Cursor (10,90,100,30) \"**\"");
        // Clicked near the right end; after the backspace, the letter a is not taken, leaving 12.
        Click(105, 140); Host.Type("\b12a"); Host.Frames(2);
        Assert.Equal(12, inf.fieldValue);
        // Four backspaces clear the old text before 1.5 is typed.
        Click(105, 180); Host.Type("\b\b\b\b1.5"); Host.Frames(2);
        Assert.Equal(1.5f, ff.fieldValue);
        ff.SetFieldValue(-2.5f); Host.Frames(2);
        Assert.Equal(-2.5f, ff.fieldValue);
        var culture = CultureInfo.CurrentCulture;
        // Under German culture, where the decimal separator is a comma, SetFieldValue(2.5) still
        // reads back as 2.5.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { ff.SetFieldValue(2.5f); Host.Frames(2); } finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(2.5f, ff.fieldValue);
        // Focus given from code still fires F, then C for the letter.
        tf.SetFocusOnThis(); Host.Frame(); Host.Type("c"); Host.Frame();
        Assert.Equal("abc", tf.Text);
        Assert.Equal("FCCRTLFC", got);
        // Fields disabled before their first begin still draw, with a change handler set.
        Make<XGUITextField>("", 10, 210, 100, 30, null, c => { c.guiEnabled = false; c.OnTextHasChanged = () => got += "C"; });
        Make<XGUITextArea>("", 10, 250, 100, 30, null, c => { c.guiEnabled = false; c.OnTextHasChanged = () => got += "C"; });
        Host.Frame();
        Assert.Empty(Host.Log.FindAll(l => l.StartsWith("Error")));
    }

    [Fact]
    public void ToggleAndSlidersFollowThePointer()
    {
        Host.Reset();
        var t = Make<XGUIToggle>("T", 10, 10, 100, 30);
        var h = Make<XGUIHorizontalSlider>("H", 10, 50, 200, 40, null, c => c.drawAsIntSlider = true);
        var v = Make<XGUIVerticalSlider>("V", 300, 10, 40, 200);
        Host.Frames(2);
        Click(20, 20);
        Assert.True(t.value);
        Drag(20, 75, 120, 75); Host.MouseUp(); Host.Frame();
        // drawAsIntSlider keeps the dragged value whole.
        Assert.Equal(5f, h.sliderValue);
        Drag(320, 20, 320, 110); Host.MouseUp(); Host.Frame();
        Assert.Equal(5.14f, v.sliderValue, 2);
        // Sliders are drawn inset in their boxes, e.g. (10, 50, 200, 40) as (20, 64, 185, 20).
        Drawn("Toggle (10,10,100,30) \"T\" style=box color=RGBA(1,1,1,1) on", "HorizontalSlider (20,64,185,20) style=box color=RGBA(1,1,1,1) value=5 ",
            "VerticalSlider (314,15,20,185) style=box color=RGBA(1,1,1,1) value=5.14");
    }

    [Fact]
    public void ColorPickerPicksTheClickedPixel()
    {
        Host.Reset();
        var tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        // SetPixels fills rows from the bottom: black and white below, red and green on top.
        Host.SetPixels(tex, new[] { Color.black, Color.white, new Color(1, 0, 0, 1), new Color(0, 1, 0, 1) });
        var p = Make<XGUIColorPicker>("", 10, 10, 2, 2, null, c => c.guiContent.image = tex);
        Host.Frames(2);
        // (11.5, 10.5) is the upper right pixel in GUI coordinates, so green.
        Click(11.5f, 10.5f);
        Assert.Equal(new Color(0, 1, 0, 1), p.selectedColor);
        // (10.5, 11.5) is the lower left pixel, black: texture rows count up while GUI y counts
        // down.
        Click(10.5f, 11.5f);
        Assert.Equal(Color.black, p.selectedColor);
    }

    [Fact]
    public void ImagesDrawTextureTexCoordsAndMaterial()
    {
        Host.Reset();
        var tex = new Texture2D(64, 32, TextureFormat.ARGB32, false) { name = "img" };
        // A 64 x 32 image in a 64 x 64 box is cut to the middle half of its width: uv (0.25, 0,
        // 0.5, 1).
        Make<XGUITexture>("", 10, 10, 64, 64, null, c => c.guiContent.image = tex);
        var t = Make<XGUITextureWithTexCoords>("", 100, 10, 64, 32, null, c => { c.guiContent.image = tex; c.texCoords = new Rect(0, 0, 0.5f, 1); });
        var m = Make<XGUIMaterial>("", 200, 10, 128, 64, null, c => c.material = new Material("m") { mainTexture = tex });
        int pressed = 0;
        // One small button in each, 5 px in from the owner's corner; both must draw over the image
        // and take clicks.
        foreach (var o in new XGUIContainer[] { t, m }) Make<XGUIButton>("", 5, 5, 20, 10, o, c => c.onButtonPressed = () => pressed++);
        Host.Frames(2);
        // The material is drawn as a GL quad over its 128 x 64 box, from (200, 74) at the bottom
        // left round to (328, 74).
        Drawn("DrawTexture (10,10,64,64) tex=img color=RGBA(1,1,1,1) uv=(0.25,0,0.5,1)", "DrawTexture (100,10,64,32) tex=img color=RGBA(1,1,1,1) uv=(0,0,0.5,1)",
            "Button (105,15,20,10)", "GL.QUADS (200,74) (200,10) (328,10) (328,74) color=RGBA(1,1,1,1)", "Button (205,15,20,10)");
        Click(110, 20); Click(210, 20);
        Assert.Equal(2, pressed);
    }

    [Fact]
    public void ScrollViewMobileLaysOutDragsAndSlidesOn()
    {
        Host.Reset();
        // Auto layout stacks the items, each 20 px item plus 10 px vertical padding putting them
        // 30 px apart.
        var s = Make<XGUIScrollViewMobile>("S", 10, 10, 200, 100, null, c => { var a = c.autoLayoutSettings; a.autoLayouting = true; a.horizontalPadding = 5; a.verticalPadding = 10; });
        for (int i = 0; i < 20; i++) Make<XGUIContainer>("I" + i, 0, 0, 50, 20, s);
        Host.Frames(70);
        Drawn("Box (13,19,50,20) \"I0\"", "Box (13,49,50,20) \"I1\"", "Box (13,79,50,20) \"I2\"");
        // Dragging up 40 px over three frames (10, 20 and 10 px) scrolls the content 40 px.
        Drag(50, 100, 50, 90, 50, 70, 50, 60);
        Assert.Equal(40f, s.scrollPosition.y);
        Host.MouseUp(); Host.Frames(30);
        // Released at 10 px a frame, each step 0.8 px shorter to rest: 40 + 10 + 9.2 + ... + 0.4.
        Assert.InRange(s.scrollPosition.y, 107.5f, 107.7f);
    }

    [Fact]
    public void TooltipeShowsHoveredTooltipAfterDelayNearMouse()
    {
        Host.Reset();
        Make<XGUIButton>("B", 10, 100, 100, 30, null, c => c.guiContent.tooltip = "Press me");
        // Drawing order 10 puts the tooltip after the button; it waits 0.1 s before showing.
        Make<XGUITooltipe>("", 0, 0, 10, 10, null, c => { c.containerSettings.drawingOrder = 10; c.waitBeforeShow = 0.1f; });
        Host.Frames(2);
        Mouse(50, 110); Host.Frames(5);
        // Five frames of hovering are not yet enough.
        Assert.DoesNotContain(Host.Drawn, l => l.Contains("Press me"));
        Host.Frames(3);
        // After eight frames the text is drawn near the mouse at (50, 110): 15 px right and 25 px
        // up, at (65, 85).
        Drawn("Button (10,100,100,30) \"B\"", "Label (65,85,62,16) \"Press me\" style=box color=RGBA(1,1,1,1) target");
    }

    [Fact]
    public void MotionFxGrowsOnStartAndFadesInOnPlayFx()
    {
        Host.Reset();
        var a = Make<XGUIContainer>("A", 10, 10, 100, 40);
        var b = Make<XGUIContainer>("B", 10, 100, 100, 40);
        var go = new GameObject();
        go.SetActive(false);
        // A uses the default effect and starts by itself; B fades its alpha and waits for a PlayFx
        // message.
        go.AddComponent<XGUIMotionFx>().observed = new List<XGUIMotionFx.TargetContainerSettings> {
            new XGUIMotionFx.TargetContainerSettings { containers = new List<XGUIContainer> { a } },
            new XGUIMotionFx.TargetContainerSettings { containers = new List<XGUIContainer> { b }, workAs = XGUIMotionFx.WorkAs.Alpha, workBy = XGUIMotionFx.WorkBy.ByUnityMessage } };
        go.SetActive(true);
        Host.Frame();
        // On the first frame neither container is drawn.
        Assert.Empty(Host.Drawn);
        Host.Frames(25);
        // Halfway through growing, A is drawn at half size, 50 x 20, from its top left corner.
        Drawn("Box (10,10,50,20) \"A\"");
        Assert.DoesNotContain(Host.Drawn, l => l.Contains("\"B\""));
        go.SendMessage("PlayFx", SendMessageOptions.DontRequireReceiver);
        Host.Frames(25);
        // PlayFx starts B's fade; A has finished growing by then.
        Drawn("Box (10,10,100,40) \"A\"", "Box (10,100,100,40) \"B\" style=box color=RGBA(1,1,1,0.");
        Host.Frames(30);
        Drawn("Box (10,100,100,40) \"B\" style=box color=RGBA(1,1,1,1)");
        // Empty slots before the containers: both effects still reach them, and a disable mid-effect restores them.
        foreach (var t in go.GetComponent<XGUIMotionFx>().observed) t.containers.Insert(0, null);
        go.SetActive(false); go.SetActive(true);
        go.SendMessage("PlayFx", SendMessageOptions.DontRequireReceiver);
        Host.Frames(26);
        Drawn("Box (10,10,50,20) \"A\"", "Box (10,100,100,40) \"B\" style=box color=RGBA(1,1,1,0.");
        go.SetActive(false); Host.Frame();
        Drawn("Box (10,10,100,40) \"A\"", "Box (10,100,100,40) \"B\" style=box color=RGBA(1,1,1,1)");
    }

    [Fact]
    public void RotationSetterRotatesAndMirrors()
    {
        Host.Reset();
        var a = Make<XGUIContainer>("A", 100, 100, 100, 40);
        // Turned 90° about its centre (150, 120), the 100 x 40 box becomes 40 x 100 at (130, 70).
        a.gameObject.AddComponent<XGUISetterRotation>().rotationAngle = 90;
        var b = Make<XGUIContainer>("B", 300, 100, 100, 40);
        var r = b.gameObject.AddComponent<XGUISetterRotation>();
        // Mirrored left to right about the upper left corner, B's x goes from 300 to 300 - 100 =
        // 200.
        r.mirror = XGUIContainerEnums.RotationMirrorSetting.MirrorLeftRight;
        r.rotationPivotPoint = XGUIContainerEnums.LayoutAnchor.UpperLeft;
        Host.Frames(2);
        Drawn("Box (130,70,40,100) \"A\"", "Box (200,100,100,40) \"B\"");
    }

    [Fact]
    public void SettersPushPositionFontSizeAndCopy()
    {
        Host.Reset();
        var a = Make<XGUIContainer>("A", 0, 0, 10, 10);
        var p = a.gameObject.AddComponent<XGUISetterPosition>();
        // Width 50% of 800 is 400.
        p.x = 20; p.y = 30; p.width = 50; p.widthInPercents = true; p.height = 40;
        // Half font size, drawn as size 20.
        a.gameObject.AddComponent<XGUISetterFonts>().fontSizeInPercents = 50;
        // The saved scene holds the copy flag the editor pushed into the container.
        var b = Make<XGUIContainer>("B", 0, 0, 10, 10, null, c => c.containerSettings.copySettingsFrom.copyInEditorOnly = false);
        var copy = b.gameObject.AddComponent<XGUISetterCopyFrom>();
        // B copies A's settings except position x, so it draws at (0, 30, 400, 40).
        copy.copyFrom = a; copy.copyInEditorOnly = false; copy.PositionX = false;
        Host.Frames(2);
        Drawn("Box (20,30,400,40) \"A\" style=box size=20", "Box (0,30,400,40) \"B\" style=box color");
        // Init fills the setter from the container's copy source.
        var c2 = Make<XGUIContainer>("C", 0, 0, 10, 10, null, c => c.containerSettings.copySettingsFrom.copyFrom = a).gameObject.AddComponent<XGUISetterCopyFrom>();
        c2.Init();
        Assert.Same(a, c2.copyFrom);
    }

    [Fact]
    public void RenderToTextureFeeds3DScreenAndReportsHits()
    {
        Host.Reset();
        Host.MainCamera(new Vector3(0, 0, -10));
        var on = PlacedOnGUI();
        // The GUI is drawn into a 400 x 300 render texture placed at (0, 0).
        on.settings3D = new XGUIOnGUI.Settings3D { renderToTexture = true, position = new RectLayouted { x = F(0), y = F(0), width = F(400), height = F(300) } };
        Make<XGUIContainer>("A", 10, 10, 100, 40);
        var go = new GameObject();
        go.SetActive(false);
        // A 4 x 3 unit collider at the origin, facing the camera.
        go.AddComponent<BoxCollider>().size = new Vector3(4, 3, 0.1f);
        var screen = go.AddComponent<XGUI3DScreen>();
        screen.xGuiOnGuiController = on;
        screen.materialWithRenderTexture = new Material("screen");
        go.SetActive(true);
        var bare = new GameObject();
        bare.AddComponent<BoxCollider>();
        // A screen with no controller, which must log nothing.
        bare.AddComponent<XGUI3DScreen>().materialWithRenderTexture = new Material("bare");
        // 100 px right and 75 px up of the centre of 800 x 600 is (1.67, 1.25) units at 60 px per
        // unit; on the 4 x 3 collider that gives u = 3.67 / 4 ≈ 0.92 and, counted from the top, v
        // = 0.25 / 3 ≈ 0.08.
        Host.MouseMove(500, 375);
        Host.Frames(2);
        Drawn("GL.Clear color=RGBA(0,0,0,0) target=RenderTexture", "Box (10,10,100,40) \"A\" style=box color=RGBA(1,1,1,1) target=RenderTexture");
        Assert.Equal(new Vector2(400, 300), new Vector2(on.settings3D.renderTexture.width, on.settings3D.renderTexture.height));
        Assert.Same(on.settings3D.renderTexture, screen.materialWithRenderTexture.mainTexture);
        Assert.Equal(0.92f, on.GetComponent<Probe>().uv.x, 2);
        Assert.Equal(0.08f, on.GetComponent<Probe>().uv.y, 2);
        Assert.Empty(Host.Log);
        // An assigned texture of another size is replaced, not resized or destroyed.
        var mine = new RenderTexture(64, 64, 24, RenderTextureFormat.Default);
        on.settings3D.renderTexture = mine;
        Host.Frame();
        Assert.True(mine && mine.width == 64);
        Assert.Equal(400, on.settings3D.renderTexture.width);
    }

    [Fact]
    public void GridDrawsInPlayModeWhenSet()
    {
        Host.Reset();
        var s = XGUISettings.Instance;
        try
        {
            // XGUISettings.Instance is shared, so finally resets every field this test changes.
            s.GridSettings.Enabled = true;
            s.GridSettings.Offset = 99;
            PlacedOnGUI();
            Make<XGUIContainer>("A", 10, 10, 100, 40);
            Host.Frames(2);
            // With only the grid turned on, no lines are drawn in play mode.
            Assert.DoesNotContain(Host.Drawn, l => l.StartsWith("GL.LINES"));
            s.OnGUISettings.drawGridInPlaymode = true;
            Host.Reset();
            PlacedOnGUI();
            Make<XGUIContainer>("A", 10, 10, 100, 40);
            Host.Frames(2);
            // With drawGridInPlaymode on, fourteen lines are drawn before the container.
            Assert.Equal(14, Host.Drawn.Count(l => l.StartsWith("GL.LINES")));
            Drawn("GL.LINES (0,0) (0,600)", "GL.LINES (700,0) (700,600)", "GL.LINES (0,500) (800,500)", "Box (10,10,100,40) \"A\"");
        }
        finally
        {
            s.GridSettings.Enabled = s.OnGUISettings.drawGridInPlaymode = false;
            s.GridSettings.Offset = 0;
        }
    }

    [Fact]
    public void ClicksThatMustNotPressAButton()
    {
        Host.Reset();
        var b = Make<XGUIButton>("B", 10, 10, 100, 30);
        int pressed = 0;
        b.onButtonPressed = () => pressed++;
        Host.Frames(2);
        // Pressed on the button but released off it.
        Drag(20, 20, 200, 200); Host.MouseUp(); Host.Frame();
        // A click while the button is disabled.
        b.guiEnabled = false;
        Host.Frames(2);
        Click(20, 20);
        b.guiEnabled = true;
        // In render-to-texture mode the click on the screen presses nothing either.
        PlacedOnGUI().settings3D = new XGUIOnGUI.Settings3D { renderToTexture = true, position = new RectLayouted() };
        Host.Frames(2);
        Click(20, 20);
        Assert.Equal(0, pressed);
    }

    [Fact]
    public void ShortDragsAndUnfocusedTypingChangeNothing()
    {
        Host.Reset();
        var s = Make<XGUIScrollViewMobile>("S", 10, 10, 200, 100);
        for (int i = 0; i < 10; i++) Make<XGUIContainer>("I" + i, 0, i * 30, 50, 20, s);
        var tf = Make<XGUITextField>("x", 300, 10, 100, 30);
        Host.Frames(2);
        // An 8 px drag is too short to scroll, so the position stays at zero.
        Drag(50, 100, 50, 92); Host.MouseUp(); Host.Frames(10);
        Assert.Equal(Vector2.zero, s.scrollPosition);
        // Hovering without a click gives no focus, so typing leaves the text as x.
        Mouse(350, 20); Host.Type("ab"); Host.Frame();
        Assert.Equal("x", tf.Text);
    }

    [Fact]
    public void TooltipeWaitsWhileMouseMovesAndHidesWhenItLeaves()
    {
        Host.Reset();
        Make<XGUIButton>("B", 10, 100, 100, 30, null, c => c.guiContent.tooltip = "Press me");
        var tip = Make<XGUITooltipe>("", 0, 0, 10, 10, null, c => { c.containerSettings.drawingOrder = 10; c.waitBeforeShow = 0.1f; });
        string got = "";
        tip.onTooltipeAppear = () => got += "A"; tip.onTooltipeDisappear = () => got += "D";
        Host.Frames(2);
        // Moving one pixel each frame for ten frames keeps the tooltip from appearing.
        for (int i = 0; i < 10; i++) { Mouse(20 + i, 110); Host.Frame(); }
        Assert.Equal("", got);
        // Eight still frames show it (A); leaving the button hides it (D).
        Host.Frames(8);
        Mouse(500, 500); Host.Frames(2);
        Assert.Equal("AD", got);
        Assert.DoesNotContain(Host.Drawn, l => l.Contains("Press me"));
    }

    [Fact]
    public void DisabledSettersLeaveTheContainerAlone()
    {
        Host.Reset();
        var a = Make<XGUIContainer>("A", 100, 100, 100, 40);
        a.gameObject.AddComponent<XGUISetterRotation>().rotationAngle = 90;
        a.gameObject.AddComponent<XGUISetterFonts>().fontSizeInPercents = 50;
        var b = Make<XGUIContainer>("B", 0, 0, 10, 10, null, c => c.containerSettings.copySettingsFrom.copyInEditorOnly = false);
        var copy = b.gameObject.AddComponent<XGUISetterCopyFrom>();
        copy.copyFrom = a; copy.copyInEditorOnly = false;
        // With rotation, font and copy setters all disabled, A draws at its own rect and B keeps
        // (0, 0, 10, 10).
        foreach (var setter in a.GetComponents<XGUISetter>().Concat(b.GetComponents<XGUISetter>())) setter.enabled = false;
        Host.Frames(2);
        Drawn("Box (100,100,100,40) \"A\" style=box color", "Box (0,0,10,10) \"B\"");
    }
}
