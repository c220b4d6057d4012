/*
 * Builds ACCESS GUI widgets in code under an orthographic camera and drives them frame by frame
 * through Host's simulated mouse, checking the messages they send, their flags and their
 * transforms. Each test starts from Root, which resets Host and makes a fresh camera and GUI root;
 * the builder helpers then nest layout components beneath it and return the parts a test needs.
 * Positions are read in world units, where 1 unit is 60 px, so expected pixel values are divided
 * by 60. The static fields hold the camera, scrollbar parts and slide area from the latest builder
 * call, so helpers reading them must run after that builder, and tests must not overlap, which the
 * assembly's disabled test parallelization ensures.
 */
using System;
using System.Collections.Generic;
using ACCESS.FSM;
using ACCESS.Message;
using UnityEngine;
using Xunit;

public class AccessWidgetTests
{
    /// <summary>
    /// Camera made by the latest Root; MoveTo projects through it, so it has to be the camera the
    /// GUI root uses.
    /// </summary>
    static Camera cam;

    // An empty scene with an orthographic GUI camera (5 world units = 300 px) and the GUI root.
    static AccessGUIScript Root()
    {
        Host.Reset();
        // At z = -10 the camera looks along +z toward the origin, where the GUI objects are built.
        cam = Host.MainCamera(new Vector3(0, 0, -10));
        AccessGUIScript gui = new GameObject().AddComponent<AccessGUIScript>();
        gui.guiCamera = cam;
        return gui;
    }

    // A layout element w x h px under parent (aligned left/top unless set says otherwise).
    static T El<T>(Component parent, float w, float h, Action<T> set = null) where T : AccessLayoutScript
    {
        GameObject go = new GameObject();
        // Naming by type makes clones come out as "<Type>(Clone)", which the added slide-panel
        // pages show in SlidePanel_SetSwitchAddPage.
        go.name = typeof(T).Name;
        // The parent is set before the component is added, so the element is already in the
        // hierarchy when AddComponent runs; a null parent leaves it at the scene root.
        if (parent != null) go.transform.parent = parent.transform;
        T t = go.AddComponent<T>();
        t.width = w;
        t.height = h;
        // set runs after width and height, so it can override them or switch on fill, which Fill
        // uses to stretch a 0 x 0 element.
        if (set != null) set(t);
        return t;
    }

    static T Fill<T>(Component parent, Action<T> set = null) where T : AccessLayoutScript
    {
        // Size 0 x 0 with fill ALL, so the element's size comes from its parent; set still runs
        // afterwards for padding or other flags.
        return El<T>(parent, 0, 0, t => { t.fill = AccessLayoutScript.Fill.ALL; if (set != null) set(t); });
    }

    /// <summary>
    /// Every button gets a collider so presses hit it; down, held and up are the messages for the
    /// press, each held frame and the release, as Button_PressHoldRelease checks.
    /// </summary>
    static AccessButtonBaseScript Button(Component parent, float w, float h, MessageName down, MessageName held, MessageName up, Action<AccessButtonBaseScript> set = null)
    {
        return El<AccessButtonBaseScript>(parent, w, h, b =>
        {
            b.addCollider = true;
            b.downMessageName = down;
            b.messageName = held;
            b.upMessageName = up;
            if (set != null) set(b);
        });
    }

    /// <summary>
    /// Projects the component's world position to screen pixels and moves the mouse there; screen y
    /// grows upward, so a positive dy puts the pointer that many pixels above, as used to hit the
    /// track above a scrollbar handle.
    /// </summary>
    static void MoveTo(Component c, float dy = 0)
    {
        Vector3 p = cam.WorldToScreenPoint(c.transform.position);
        Host.MouseMove(p.x, p.y + dy);
    }

    /// <summary>
    /// Presses and runs one frame, so the press is handled at once; the button stays down until
    /// Release.
    /// </summary>
    static void Press(Component c, float dy = 0)
    {
        MoveTo(c, dy);
        Host.MouseDown();
        Host.Frame();
    }

    static void Release()
    {
        Host.MouseUp();
        Host.Frame();
    }

    /// <summary>
    /// Parts of the latest ScrollView call; a later call, such as the one inside List, overwrites
    /// them.
    /// </summary>
    static AccessVScrollbarHandleScript handle;
    static AccessButtonBaseScript uButton, dButton;

    // A scroll view: panel and area (sized from content) on the left, a 20 px scrollbar on the
    // right with up and down buttons at its ends and the handle's track between them.
    static AccessScrollViewScript ScrollView(Component parent, float w, float h, Action<AccessScrollAreaScript> content)
    {
        AccessScrollViewScript view = El<AccessScrollViewScript>(parent, w, h);
        // Right padding of 20 px keeps the panel clear of the 20 px bar on the right.
        AccessScrollPanelScript panel = Fill<AccessScrollPanelScript>(view, p => p.paddingRight = 20);
        // The area sizes itself from its content, so the scroll range comes from what content
        // adds, e.g. 800 px of content in a 200 px panel.
        content(Fill<AccessScrollAreaScript>(panel, a => a.isSizeFromContent = true));
        AccessVScrollbarScript bar = El<AccessVScrollbarScript>(view, 20, 0, b => { b.fill = AccessLayoutScript.Fill.Y; b.alignHorizontal = AccessLayoutScript.AlignHorizontal.RIGHT; });
        // Built through El because Button always makes a plain AccessButtonBaseScript and the up
        // button needs its own type; 20 px tall, it sits at the top by the default alignment.
        uButton = El<AccessVScrollbarUButtonScript>(bar, 0, 20, b =>
        {
            b.fill = AccessLayoutScript.Fill.X;
            b.addCollider = true;
            b.downMessageName = MessageName.Access_GUILayout_VScrollbarUButtonDown;
            b.messageName = MessageName.Access_GUILayout_VScrollbarUButton;
            b.upMessageName = MessageName.Access_GUILayout_VScrollbarUButtonUp;
        });
        // Bottom-aligned so it takes the bar's last 20 px.
        dButton = Button(bar, 0, 20, MessageName.Access_GUILayout_VScrollbarDButtonDown, MessageName.Access_GUILayout_VScrollbarDButton, MessageName.Access_GUILayout_VScrollbarDButtonUp, b =>
        {
            b.fill = AccessLayoutScript.Fill.X;
            b.alignVertical = AccessLayoutScript.AlignVertical.BOTTOM;
        });
        // Padding of 20 px at each end matches the buttons, so a 200 px view leaves a 160 px
        // track; the track's collider takes presses that miss the handle.
        AccessVScrollbarAreaScript track = Fill<AccessVScrollbarAreaScript>(bar, a => { a.addCollider = true; a.paddingTop = 20; a.paddingBottom = 20; });
        // Height 0: the handle gets its height from the panel-to-content ratio, e.g. 200 of 800 px
        // gives 40 px of the 160 px track.
        handle = El<AccessVScrollbarHandleScript>(track, 0, 0, x => { x.fill = AccessLayoutScript.Fill.X; x.addCollider = true; });
        return view;
    }

    // A list as its prefab would be: 20 px rows (item with collider and text) in a table in a scroll view.
    static AccessListScript List(Component parent, params string[] items)
    {
        // An inactive parent keeps the row template out of the live layout; the list only holds it
        // as listRowPrefab.
        Transform prefabs = new GameObject().transform;
        prefabs.gameObject.SetActive(false);
        AccessRowScript row = El<AccessRowScript>(prefabs, 0, 20, r => r.fill = AccessLayoutScript.Fill.X);
        // Each row is an item with a collider, so it can be pressed, and a text filling it; Texts
        // and the row checks read these.
        Fill<AccessTextScript>(Fill<AccessListItemScript>(row, i => i.addCollider = true));
        AccessListScript list = El<AccessListScript>(parent, 200, 0, l =>
        {
            // Three rows of 20 px are shown, so the scroll panel is 60 px tall.
            l.numItemsShown = 3;
            l.listRowPrefab = row.gameObject;
            l.items = new List<string>(items);
            l.selChangedMessageName = MessageName.Demo_List_BoxSelChanged;
            l.selSetMessageName = MessageName.Demo_List_BoxSelSet;
        });
        // The scroll view fills the list, and its area holds a table stretched to its width.
        ScrollView(list, 0, 0, a => El<AccessTableScript>(a, 0, 0, t => t.fill = AccessLayoutScript.Fill.X)).fill = AccessLayoutScript.Fill.ALL;
        return list;
    }

    static string Texts(Component c)
    {
        // All texts under c in hierarchy order joined by commas, e.g. "a,b,c,d,e".
        return string.Join(",", Array.ConvertAll(c.GetComponentsInChildren<AccessTextScript>(), t => t.text));
    }

    /// <summary>
    /// Area of the latest SlidePanel; Pages reads its children and its x.
    /// </summary>
    static Transform slideArea;

    // A 300 x 200 px slide panel at the top of the screen: an area with pages at -1, 0 and 1; new pages
    // come from a prefab.
    static AccessSlidePanelScript SlidePanel(Component parent)
    {
        Transform prefabs = new GameObject().transform;
        prefabs.gameObject.SetActive(false);
        AccessSlidePanelScript panel = El<AccessSlidePanelScript>(parent, 300, 200, s =>
        {
            // posXMin -1 matches the leftmost of the three pages, which Pages reports at -1, 0 and
            // 1.
            s.posXMin = -1;
            // AddPage clones this fill element, so added pages come out named
            // "AccessLayoutScript(Clone)".
            s.pagePrefab = Fill<AccessLayoutScript>(prefabs).gameObject;
        });
        slideArea = Fill<AccessLayoutScript>(panel).transform;
        // Three pages named Page0 to Page2 in order; after a frame the panel has placed them at
        // -1, 0 and 1 panel widths.
        for (int i = 0; i < 3; i++) Fill<AccessLayoutScript>(slideArea).name = "Page" + i;
        return panel;
    }

    // Page name and local x (in panel widths) in the area, and the area's x, in the order of the x.
    static string Pages()
    {
        // Keyed by x so the string lists pages from left to right; two pages at the same x would
        // keep only the later one.
        var pages = new SortedDictionary<float, string>();
        // Dividing by 5 turns world units into panel widths, since 300 px is 5 units; adding 0.0
        // turns a rounded -0 into 0 so it prints "0" and not "-0".
        foreach (Transform t in slideArea) pages[t.localPosition.x / 5] = t.name + "@" + (Math.Round(t.localPosition.x / 5, 2) + 0.0);
        return string.Join(" ", pages.Values) + " area@" + (Math.Round(slideArea.localPosition.x / 5, 2) + 0.0);
    }

    // Buttons 100 x 40 px side by side at the bottom of the screen, sending on press.
    static AccessButtonBaseScript[] Buttons(Component parent, params MessageName[] down)
    {
        return Array.ConvertAll(down, m => Button(parent, 100, 40, m, MessageName.NONE, MessageName.NONE, b =>
        {
            b.alignVertical = AccessLayoutScript.AlignVertical.BOTTOM;
            // Each button starts 110 px right of the one before, leaving 10 px gaps; IndexOf finds
            // the first match, so repeated message names would put buttons on one spot.
            b.spacingLeft = 110 * Array.IndexOf(down, m);
        }));
    }

    /// <summary>
    /// A bare object carrying only T, for sample scripts whose fields the test fills in.
    /// </summary>
    static T Sample<T>() where T : MonoBehaviour
    {
        return new GameObject().AddComponent<T>();
    }

    /// <summary>
    /// A press and a release, two frames in all.
    /// </summary>
    static void Click(Component c)
    {
        Press(c);
        Release();
    }

    /// <summary>
    /// Local y in world units; multiply by 60 for pixels.
    /// </summary>
    static float Y(Component c) { return c.transform.localPosition.y; }

    [Fact]
    public void Button_PressHoldRelease()
    {
        AccessGUIScript gui = Root();
        AccessButtonBaseScript button = Button(gui, 100, 50, MessageName.Demo_Button_LButtonDown, MessageName.Demo_Button_LButton, MessageName.Demo_Button_LButtonUp);
        var got = new List<string>();
        // Each handler turns the sender into a word, so a message from any other button shows as
        // "?".
        Manager.MessageRegister<AccessButtonBaseScript>(cam, MessageName.Demo_Button_LButtonDown, b => got.Add(b == button ? "down" : "?"));
        Manager.MessageRegister<AccessButtonBaseScript>(cam, MessageName.Demo_Button_LButton, b => got.Add(b == button ? "held" : "?"));
        Manager.MessageRegister<AccessButtonBaseScript>(cam, MessageName.Demo_Button_LButtonUp, b => got.Add(b == button ? "up" : "?"));
        Host.Frame();
        // The press frame sends down and the first held; the two frames after it send two more
        // held.
        Press(button);
        Host.Frames(2);
        // Moved off the button before releasing: up is still sent, and the release frame adds no
        // held.
        Host.MouseMove(700, 100);
        Release();
        Host.Frame();
        Assert.Equal(new[] { "down", "held", "held", "held", "up" }, got);

        // Gated by a state that is off, a click sends nothing, nor does the state turning on.
        button.usingFsm = true;
        button.fsmStates = new[] { FSMStates.Orientation_Portrait };
        FSMCore.SetActive(FSMStates.Orientation_LandscapeLeft, this);
        Click(button);
        FSMCore.SetActive(FSMStates.Orientation_Portrait, this);
        Host.Frame();
        Assert.Equal(5, got.Count);
    }

    [Fact]
    public void Checkbox_ClickFlipsAndSends()
    {
        AccessGUIScript gui = Root();
        AccessCheckboxScript box = El<AccessCheckboxScript>(gui, 40, 40, c => { c.addCollider = true; c.changedMessageName = MessageName.Demo_Checkbox_ShowObjCheckChanged; });
        var got = new List<bool>();
        // The handler records isChecked when the message arrives, so the list shows the state
        // after each flip.
        Manager.MessageRegister<AccessCheckboxScript>(cam, MessageName.Demo_Checkbox_ShowObjCheckChanged, c => got.Add(c.isChecked));
        Host.Frame();
        Click(box);
        Click(box);
        Assert.Equal(new[] { true, false }, got);
        Assert.False(box.isChecked);
    }

    [Fact]
    public void ScrollView_ScrollbarMovesContent()
    {
        // Panel 200 px over 800 px of content: the area's local y runs from -300 px (top) to 300 px.
        AccessGUIScript gui = Root();
        AccessLayoutScript content = null;
        AccessScrollViewScript view = ScrollView(gui, 200, 200, a => content = El<AccessLayoutScript>(a, 180, 800));
        // One button step is 10 px, given in world units since 1 unit is 60 px.
        view.deltaScrollButtons = new Vector2(0, 10 / 60f);
        Host.Frames(2);
        Transform area = content.transform.parent;
        Assert.Equal(-5, Y(area), 3);
        Assert.Equal(1, Y(handle), 3); // track 160 px, handle 40 px: 60 px up
        // at checks both in pixels; the area moves 5 px per handle px, since its 600 px of travel
        // maps onto the handle's 160 - 40 = 120 px.
        Action<float, float> at = (areaPx, handlePx) => { Assert.Equal(areaPx / 60, Y(area), 3); Assert.Equal(handlePx / 60, Y(handle), 3); };

        MoveTo(view.scrollPanel);
        // One wheel step down scrolls 30 px: area -300 to -270, handle 60 to 54.
        Host.Scroll(-1);
        Host.Frames(2);
        at(-270, 54);

        // The press frame itself moves one 10 px step.
        Press(dButton);
        at(-260, 52);
        Host.Frames(20); // the first repeat after 0.3 s, then one every 0.03 s
        Assert.InRange(Y(area) * 60, -240.1f, -229.9f);
        // Held long enough to reach the bottom: the area stops at 300 px and the handle at -60.
        Host.Frames(200);
        Release();
        at(300, -60);

        // One step up from the bottom: area 300 to 290, handle -60 to -58.
        Click(uButton);
        at(290, -58);

        Press(handle, 40);   // on the track 20 px above the handle: its centre jumps there
        Release();
        // The handle centre goes from -58 to -58 + 40 = -18 px, so the area is at -5 × -18 = 90
        // px.
        at(90, -18);
        Press(handle, 5);    // grab 5 px above the centre and drag 300 px up: clamped at the top
        MoveTo(handle, 305);
        Host.Frame();
        Release();
        at(-300, 60);

        // Already at the top: the up button changes nothing.
        Click(uButton);
        at(-300, 60);

        content.height = 200; // content exactly fills the panel: the handle fills the track, centred
        // Recreate makes the area pick up the new content height before the next frame.
        area.GetComponent<AccessScrollAreaScript>().Recreate();
        Host.Frame();
        at(0, 0);
    }

    [Fact]
    public void List_RowsSelectionScroll()
    {
        AccessGUIScript gui = Root();
        AccessListScript list = List(gui, "a", "b", "c", "d", "e");
        var got = new List<string>();
        // changed comes from pressing a row and set from assigning Selection; each handler records
        // the selection when its message arrives.
        Manager.MessageRegister<AccessListScript>(cam, MessageName.Demo_List_BoxSelChanged, l => got.Add("changed " + l.sel));
        Manager.MessageRegister<AccessListScript>(cam, MessageName.Demo_List_BoxSelSet, l => got.Add("set " + l.sel));
        Host.Frame();
        Assert.Equal("a,b,c,d,e", Texts(list));
        // AddItem appends and EditItem replaces by index; the shown texts change after the next
        // frame.
        list.AddItem("f");
        list.EditItem(1, "B");
        Host.Frame();
        Assert.Equal("a,B,c,d,e,f", Texts(list));
        AccessListItemScript[] rows = list.GetComponentsInChildren<AccessListItemScript>();

        // Pressing row 1 selects it and sends only changed; assigning Selection then sends only
        // set.
        Press(rows[1]);
        Release();
        list.Selection = 2;
        Host.Frame();
        Assert.Equal(new[] { "changed 1", "set 2" }, got);
        // Of the first three rows only row 2 is on: the earlier pick of row 1 is off again.
        Assert.Equal(new[] { false, false, true }, Array.ConvertAll(list.GetComponentsInChildren<AccessListItemScript>(), r => r.isOn)[0..3]);

        // 6 rows (120 px) in a 60 px panel: the last item brings the area's bottom to the panel's bottom,
        // and only the rows then in view are shown and can be pressed.
        Transform area = list.GetComponentInChildren<AccessScrollAreaScript>().transform;
        // Item 5 is the last: the area moves at once, before any frame, to +30 px, the end of its
        // -30 to 30 px range for 120 px of rows in 60 px.
        list.ScrollToItem(5);
        Assert.Equal(30 / 60f, Y(area), 3);
        Host.Frame();
        // Rows 3 to 5 are the ones in view, and after a frame only they have colliders and text
        // renderers on.
        Assert.Equal("000111 000111", string.Concat(Array.ConvertAll(rows, r => r.collider.enabled ? "1" : "0")) + " "
            + string.Concat(Array.ConvertAll(rows, r => r.GetComponentInChildren<AccessTextScript>().renderer.enabled ? "1" : "0")));
        Press(rows[5]);
        Release();
        // A row scrolled into view can be pressed and selects its item.
        Assert.Equal("changed 5", got[^1]);
        list.ScrollToItem(0);
        // Item 0 takes the area back to -30 px, the start of its range.
        Assert.Equal(-30 / 60f, Y(area), 3);
    }

    [Fact]
    public void SlidePanel_SetSwitchAddPage()
    {
        AccessGUIScript gui = Root();
        AccessSlidePanelScript panel = SlidePanel(gui);
        Host.Frame();
        // After the first frame the pages are at -1, 0 and 1 and the area at 0.
        Assert.Equal("Page0@-1 Page1@0 Page2@1 area@0", Pages());
        // SetPage moves the area at once, with no frame: page 1 is in view with the area at -1.
        panel.SetPage(1);
        Assert.Equal("Page0@-1 Page1@0 Page2@1 area@-1", Pages());
        // SwitchPage animates: the area is halfway, at 0, after 15 frames and has covered the two
        // panel widths to 1 after 31.
        panel.SwitchPage(-1);
        Host.Frames(15);
        Assert.Equal("Page0@-1 Page1@0 Page2@1 area@0", Pages());
        Host.Frames(16);
        Assert.Equal("Page0@-1 Page1@0 Page2@1 area@1", Pages());

        // One page past each end widens the range to -2 and 2; the area stays at 1.
        panel.AddPage(panel.posXMax + 1);
        panel.AddPage(panel.posXMin - 1);
        Assert.Equal(-2, panel.posXMin);
        Assert.Equal(2, panel.posXMax);
        Assert.Equal("AccessLayoutScript(Clone)@-2 Page0@-1 Page1@0 Page2@1 AccessLayoutScript(Clone)@2 area@1", Pages());
    }

    [Fact]
    public void Samples_ButtonAndCheckbox()
    {
        AccessGUIScript gui = Root();
        AccessButtonBaseScript left = Button(gui, 100, 40, MessageName.Demo_Button_LButtonDown, MessageName.Demo_Button_LButton, MessageName.Demo_Button_LButtonUp);
        AccessButtonBaseScript right = Button(gui, 100, 40, MessageName.Demo_Button_RButtonDown, MessageName.Demo_Button_RButton, MessageName.Demo_Button_RButtonUp, b => b.alignHorizontal = AccessLayoutScript.AlignHorizontal.RIGHT);
        TestButton sample = Sample<TestButton>();
        // The sample moves this object; its x changes in steps of 0.01.
        sample.obj = new GameObject();
        Host.Frame();
        Press(left);
        Host.Frames(24); // one step, then after 0.3 s one every 0.03 s (two frames)
        Release();
        // Six steps of 0.01 to the left from the press and its repeats.
        Assert.Equal(-0.06f, sample.obj.transform.position.x, 4);
        Click(right);
        // One click on the right button steps 0.01 back.
        Assert.Equal(-0.05f, sample.obj.transform.position.x, 4);

        gui = Root();
        AccessCheckboxScript box = El<AccessCheckboxScript>(gui, 40, 40, c => { c.addCollider = true; c.changedMessageName = MessageName.Demo_Checkbox_ShowObjCheckChanged; });
        TestCheckbox shower = Sample<TestCheckbox>();
        shower.obj = new GameObject();
        Renderer r = shower.obj.AddComponent<MeshRenderer>();
        // Starts hidden, so the first click must turn it on and the second off.
        r.enabled = false;
        Host.Frame();
        Click(box);
        Assert.True(r.enabled);
        Click(box);
        Assert.False(r.enabled);
    }

    [Fact]
    public void Samples_List()
    {
        AccessGUIScript gui = Root();
        TestList sample = Sample<TestList>();
        sample.list = List(gui, "0", "1", "2", "3", "4", "5", "6", "7");
        for (int i = 0; i < 8; i++)
        {
            sample.objs[i] = new GameObject();
            sample.objs[i].AddComponent<BoxCollider>();
            // Eight objects in a row at y = -4, 1.2 units apart from x = -5; each has a collider
            // so it can be clicked in the scene.
            sample.objs[i].transform.position = new Vector3(-5 + 1.2f * i, -4, 0);
        }
        // X marks each object whose x scale is above 0.35.
        Func<string> big = () => string.Join("", Array.ConvertAll(sample.objs, o => o.transform.localScale.x > 0.35f ? "X" : "."));
        Host.Frame();
        Assert.Equal("X.......", big());
        // Clicking an object selects its item in the list; further down, clicking a list row
        // enlarges that row's object.
        Click(sample.objs[3].transform);
        Assert.Equal("...X....", big());
        Assert.Equal(3, sample.list.sel);
        Click(sample.list.GetComponentsInChildren<AccessListItemScript>()[1]);
        Assert.Equal(".X......", big());
    }

    [Fact]
    public void Samples_SlidePanels()
    {
        AccessGUIScript gui = Root();
        AccessSlidePanelScript panel = SlidePanel(gui);
        Sample<TestSlidePanel>().slidePanel = panel;
        AccessButtonBaseScript[] b = Buttons(gui, MessageName.Demo_SlidePanel_SetPage3, MessageName.Demo_SlidePanel_SwitchPage1);
        Host.Frame();
        Click(b[0]);
        // The same area position SetPage(1) gives in SlidePanel_SetSwitchAddPage.
        Assert.Equal("Page0@-1 Page1@0 Page2@1 area@-1", Pages());
        Click(b[1]);
        // Thirty frames after the click, the switch has reached 1.
        Host.Frames(30);
        Assert.Equal("Page0@-1 Page1@0 Page2@1 area@1", Pages());

        gui = Root();
        panel = SlidePanel(gui);
        Sample<TestSlidePanelAddPage>().slidePanel = panel;
        b = Buttons(gui, MessageName.Demo_SlidePanelAddPage_AddFront, MessageName.Demo_SlidePanelAddPage_AddBack, MessageName.Demo_SlidePanelAddPage_Recreate);
        Host.Frame();
        Click(b[0]);
        Click(b[1]);
        Assert.Equal(new[] { -2, 2 }, new[] { panel.posXMin, panel.posXMax });
        string pages = Pages();
        // Recreate keeps every page and position, so Pages reads the same before and after.
        Click(b[2]);
        Assert.Equal(pages, Pages());
    }

    [Fact]
    public void Edges_FullHandleAndStrayPresses()
    {
        // A list grows to as many rows as it shows: content and panel are equally tall, the handle
        // fills the track and stays put, also when pressed.
        AccessGUIScript gui = Root();
        AccessListScript list = List(gui, "a", "b");
        Host.Frame();
        // Three items in three shown rows: content and panel are both 60 px, so the handle sits
        // centred at 0.
        list.AddItem("c");
        Host.Frame();
        Assert.Equal(0, Y(handle), 4);
        Press(handle);
        Release();
        Assert.Equal(0, Y(handle), 4);
        Assert.Equal(0, Y(list.GetComponentInChildren<AccessScrollAreaScript>()), 4);
        handle.collider.enabled = false; // the press lands on the track behind the handle
        Press(handle);
        Release();
        Assert.Equal(0, Y(handle), 4);
        Assert.Equal(0, Y(list.GetComponentInChildren<AccessScrollAreaScript>()), 4);

        // A checkbox pressed but released elsewhere stays as it was.
        gui = Root();
        AccessCheckboxScript box = El<AccessCheckboxScript>(gui, 40, 40, c => c.addCollider = true);
        Host.Frame();
        Press(box);
        // Released near the far corner of the 800 x 600 screen, away from the box, so no click
        // completes.
        Host.MouseMove(790, 590);
        Release();
        Assert.False(box.isChecked);
    }
}
