/*
 * Exercises the ACCESS core under xUnit: Manager's message bus, FSMCore's state switching, event
 * handlers running state-gated and delayed actions, table-driven executors, platform and network
 * triggers, and Rect extension helpers. Manager and FSMCore are reached through static calls, so
 * every test except the Rect one begins with Host.Reset. Act attaches a recording action to a
 * handler with its gate states, and Row fills an executor's private serialized tables by
 * reflection, as a loaded scene would.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ACCESS;
using ACCESS.Action;
using ACCESS.FSM;
using ACCESS.Message;
using UnityEngine;
using Xunit;

/// <summary>
/// Records the first argument of each run, or "-" for a run without data, showing whether an action
/// ran and with what.
/// </summary>
public class AcoreAction : AccessActionBase
{
    public List<object> got = new List<object>();
    public override void DoAction(params object[] data) { got.Add(data.Length > 0 ? data[0] : "-"); }
}

/// <summary>
/// Fires the handler from OnGUI, since Unity allows GUI drawing only there, so a GUIExecutor's
/// Label can draw.
/// </summary>
public class AcoreGuiFire : MonoBehaviour
{
    public AccessEventHandler handler;
    void OnGUI() { handler.OnEvent(); }
}

public class AccessCoreTests
{
    /// <summary>
    /// Adds the action beside the handler and appends it to the handler's list; passing no states
    /// leaves an empty array, which the error-path test expects never to run.
    /// </summary>
    static T Act<T>(GameObject go, AccessEventHandler handler, params FSMStates[] states) where T : AccessActionBase
    {
        T a = go.AddComponent<T>();
        a.fsmStates = states;
        handler.actions.Add(a);
        return a;
    }

    // Fills a serialized private list as the scene would: Row(obj, listField, field, value, ...)
    static void Row(object o, string list, params object[] fv)
    {
        // Element objects may have non-public constructors. fv alternates public field name and
        // value, and each value must match its field's type exactly, as 2.5f does for a float, or
        // SetValue throws.
        FieldInfo f = o.GetType().GetField(list, BindingFlags.NonPublic | BindingFlags.Instance);
        object item = Activator.CreateInstance(f.FieldType.GetGenericArguments()[0], true);
        for (int i = 0; i < fv.Length; i += 2)
            item.GetType().GetField((string)fv[i]).SetValue(item, fv[i + 1]);
        ((IList)f.GetValue(o)).Add(item);
    }

    [Fact]
    public void Messages_RegisterCallUnregister()
    {
        Host.Reset();
        var got = new List<string>();
        object me = new object();
        // Registered by the enum, called by the string, and given a Transform for a Component
        // parameter: the listener still gets it, named after its GameObject.
        Manager.MessageRegister<Component>(me, MessageName.Game_Start, c => got.Add("comp " + c.name));
        var box = new GameObject();
        box.name = "box";
        Manager.MessageCall(this, "Game_Start", box.transform);
        Assert.Equal(new[] { "comp box" }, got);

        // A handler unregisters a later listener and registers a new one while the message is delivered.
        Manager.AllInOne b = () => got.Add("b");
        Manager.AllInOne c2 = () => got.Add("c");
        // Trace: (1, "x") adds "1x", drops b before its turn and adds c2 without running it. (2,
        // "y") adds "2y", re-adds c2 as an ignored duplicate and runs it once, though c2 takes no
        // parameters.
        Manager.MessageRegister<int, string>(me, "AcoreM", (n, s) =>
        {
            got.Add(n + s);
            Manager.MessageUnRegister(me, "AcoreM", b);
            Manager.MessageRegister(me, "AcoreM", c2);
        });
        Manager.MessageRegister(me, "AcoreM", b);
        got.Clear();
        Manager.MessageCall(this, "AcoreM", 1, "x");
        Manager.MessageCall(this, "AcoreM", 2, "y");
        Assert.Equal(new[] { "1x", "2y", "c" }, got);

        // A second delegate made from the same method must match the first when unregistering, so
        // the call with 6 adds nothing.
        void OnEnd(int n) { got.Add("end" + n); }
        Manager.MessageRegister(me, MessageName.Game_End, OnEnd);
        Manager.MessageCall(this, MessageName.Game_End, 5);
        Manager.MessageUnRegister<int>(me, MessageName.Game_End, OnEnd);
        Manager.MessageCall(this, MessageName.Game_End, 6);
        Assert.Equal("end5", got[got.Count - 1]);

        Manager.AllInOne both = () => got.Add("A");
        both += () => got.Add("B");
        Manager.MessageRegister(me, "AcoreBoth", both);
        got.Clear();
        Manager.MessageCall(this, "AcoreBoth");
        Assert.Equal(new[] { "A", "B" }, got);

        // Call.OnPress(1) still reaches the parameterless listener; after unregistering no call
        // does, so presses ends at 2.
        int presses = 0;
        Manager.AllInOne onPress = () => presses++;
        ACCESS.Event.Register.OnPress(me, onPress);
        ACCESS.Event.Call.OnPress();
        ACCESS.Event.Call.OnPress(1);
        ACCESS.Event.UnRegister.OnPress(me, onPress);
        ACCESS.Event.Call.OnPress();
        Assert.Equal(2, presses);
    }

    [Fact]
    public void States_SwitchWithinMachine_NotifyListeners()
    {
        Host.Reset();
        // VIDEOSECURE_ON must survive VIDEO_ON and the calendar states, while June ends May: a
        // switch stays within its own machine.
        FSMCore.SetActive(FSMStates.ASTRAHAN_VIDEOSECURE_ON, this);
        FSMCore.SetActive(FSMStates.ASTRAHAN_VIDEO_ON, this);
        FSMCore.SetActive(FSMStates.Calendar_May, this);
        var heard = new List<FSMStates>();
        object me = new object();
        Action<FSMStates> cb = heard.Add;
        FSMCore.RegisterForStateChange(me, cb, new[] { FSMStates.Calendar_May, FSMStates.Calendar_June });
        // Between them, these two calls must report May and then June, once each, to the listener
        // of both states.
        FSMCore.SetStateActive(FSMStates.Calendar_June, this);
        FSMCore.SetActive(FSMStates.Calendar_June, this);
        Assert.Equal(new[] { FSMStates.Calendar_May, FSMStates.Calendar_June }, heard);
        Assert.False(FSMCore.IsActive(FSMStates.Calendar_May));
        Assert.True(FSMCore.IsActive(FSMStates.ASTRAHAN_VIDEOSECURE_ON));
        // True when one listed state is active; false when none is, for an empty array and for
        // null.
        Assert.True(FSMCore.IsAnyStateActive(new[] { FSMStates.Calendar_May, FSMStates.Calendar_June }));
        Assert.False(FSMCore.IsAnyStateActive(new[] { FSMStates.Calendar_May }));
        Assert.False(FSMCore.IsAnyStateActive(new FSMStates[0]));
        Assert.False(FSMCore.IsAnyStateActive(null));
        FSMCore.UnRegisterForStateChange(me, cb, new[] { FSMStates.Calendar_May, FSMStates.Calendar_June });
        FSMCore.SetActive(FSMStates.Calendar_May, this);
        Assert.Equal(2, heard.Count);
    }

    [Fact]
    public void Handler_RunsGatedDelayedActionsWithData()
    {
        Host.Reset();
        var go = new GameObject();
        var h = go.AddComponent<AccessOnClick>();
        // later also lists SOUND_OFF yet runs, since SOUND_ON, one of its gate states, is active,
        // but only after its 0.05 s wait.
        var now = Act<AcoreAction>(go, h, FSMStates.ASTRAHAN_SOUND_ON);
        var later = Act<AcoreAction>(go, h, FSMStates.ASTRAHAN_SOUND_OFF, FSMStates.ASTRAHAN_SOUND_ON);
        later.waitBeforeAction = 0.05f;
        FSMCore.SetActive(FSMStates.ASTRAHAN_SOUND_ON, this);
        h.OnEvent("d");
        Assert.Equal(new object[] { "d" }, now.got);
        Assert.Same(h, later.GetHandler());
        // Two frames fall short of the wait, leaving inAction true with nothing recorded; five
        // frames later the action has run with the same "d".
        Host.Frames(2);
        Assert.Empty(later.got);
        Assert.True(later.inAction);
        Host.Frames(3);
        Assert.Equal(new object[] { "d" }, later.got);
        Assert.False(later.inAction);
    }

    [Fact]
    public void Executors_ApplyTables()
    {
        Host.Reset();
        FSMCore.SetActive(FSMStates.ASTRAHAN_SOUND_ON, this);
        var go = new GameObject();
        var h = go.AddComponent<AccessOnClick>();
        // Each itemTable row links an item id to a row number, matched by uin in the table named
        // after the member; method true sends it to the method's argument table instead of a
        // variable's value table.
        var scr = Act<ScreenExecutor>(go, h, FSMStates.ASTRAHAN_SOUND_ON);
        Row(scr, "itemTable", "itemNameUin", 1877080148, "itemNumber", 3, "method", true);
        Row(scr, "MethodArgumentIntwidthIntheightBoolfullscreenItems", "uin", 3, "width", 640, "height", 480, "fullscreen", true);
        Row(scr, "itemTable", "itemNameUin", 87295069, "itemNumber", 4);
        Row(scr, "VariableDataIntsleepTimeoutItems", "uin", 4, "sleepTimeout", 30);
        Row(scr, "itemTable", "itemNameUin", -525323264, "itemNumber", 5);
        Row(scr, "VariableDataBoolfullScreenItems", "uin", 5, "fullScreen", false);
        var psr = go.AddComponent<ParticleSystemRenderer>();
        var par = Act<ParticleSystemRendererExecutor>(go, h, FSMStates.ASTRAHAN_SOUND_ON);
        par.GetType().GetField("targetParticleSystemRenderer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(par, psr);
        // Both particle rows use number 1 in different tables, so uin is looked up per table and
        // both values apply.
        Row(par, "itemTable", "itemNameUin", 413832057, "itemNumber", 1);
        Row(par, "VariableDataFloatlengthScaleItems", "uin", 1, "lengthScale", 2.5f);
        Row(par, "itemTable", "itemNameUin", -2012602935, "itemNumber", 1);
        Row(par, "VariableDataParticleSystemRenderModerenderModeItems", "uin", 1, "renderMode", ParticleSystemRenderMode.Stretch);
        h.OnEvent();
        Assert.Equal(640, Screen.width);
        Assert.Equal(480, Screen.height);
        // fullScreen ends false though the method row passed true: the variable row of uin 5 wins.
        Assert.False(Screen.fullScreen);
        Assert.Equal(30, Screen.sleepTimeout);
        Assert.Equal(2.5f, psr.lengthScale);
        Assert.Equal(ParticleSystemRenderMode.Stretch, psr.renderMode);

        var go2 = new GameObject();
        var h2 = go2.AddComponent<AccessOnClick>();
        var gui = Act<GUIExecutor>(go2, h2, FSMStates.ASTRAHAN_SOUND_ON);
        Row(gui, "itemTable", "itemNameUin", 1241919249, "itemNumber", 1);
        Row(gui, "VariableDataColorcolorItems", "uin", 1, "color", new Color(1, 0, 0, 1));
        Row(gui, "itemTable", "itemNameUin", 1464485172, "itemNumber", 2, "method", true);
        Row(gui, "MethodArgumentRectpositionStringtextItems", "uin", 2, "position", new Rect(10, 20, 100, 30), "text", "hello");
        go2.AddComponent<AcoreGuiFire>().handler = h2;
        Host.Frame();
        // GUI.color is static; resetting it keeps the executor's red out of later tests.
        GUI.color = new Color(1, 1, 1, 1);
        Assert.Contains(Host.Drawn, l => l.StartsWith("Label (10,20,100,30) \"hello\"") && l.Contains("color=RGBA(1,0,0,1)"));
    }

    [Fact]
    public void PlatformDetected_SetsStateInAwake()
    {
        Host.Reset();
        FSMCore.SetActive(FSMStates.ASTRAHAN_MODE_SERVER, this);
        var go = new GameObject();
        // Unity delays Awake of a component added to an inactive GameObject until activation, so
        // the settings are in place when the handler reads them there.
        go.SetActive(false);
        var p = go.AddComponent<AccessOnPlatformDetected>();
        // The entry with an empty list matches no platform; the one with the current platform sets
        // CLIENT, which must end SERVER, active before.
        p.settings = new List<AccessOnPlatformDetected.PlatformSettings> {
            new AccessOnPlatformDetected.PlatformSettings { ifPlatformDetected = new List<RuntimePlatform>(), platformState = FSMStates.ASTRAHAN_MODE_SERVER },
            new AccessOnPlatformDetected.PlatformSettings { ifPlatformDetected = new List<RuntimePlatform> { Application.platform }, platformState = FSMStates.ASTRAHAN_MODE_CLIENT } };
        go.SetActive(true);
        Assert.True(FSMCore.IsActive(FSMStates.ASTRAHAN_MODE_CLIENT));
        Assert.False(FSMCore.IsActive(FSMStates.ASTRAHAN_MODE_SERVER));
    }

    [Fact]
    public void Network_FsmOverRpc_AndPlayerEvents()
    {
        Host.Reset();
        Host.isClient = true;
        FSMCore.SetActive(FSMStates.ASTRAHAN_VIDEO_OFF, this);
        var go = new GameObject();
        go.SetActive(false);
        var net = go.AddComponent<AccessOnFsmOverNetwork>();
        // While Host.isClient is true, a switch into the observed VIDEO_ON fires once and the
        // switch back fires nothing; with isClient false, a new switch into VIDEO_ON fires
        // nothing.
        net.observedStates = new[] { FSMStates.ASTRAHAN_VIDEO_ON };
        var fired = Act<AcoreAction>(go, net, FSMStates.ASTRAHAN_VIDEO_ON);
        go.SetActive(true);
        FSMCore.SetActive(FSMStates.ASTRAHAN_VIDEO_ON, this);
        FSMCore.SetActive(FSMStates.ASTRAHAN_VIDEO_OFF, this);
        Assert.Single(fired.got);
        Host.isClient = false;
        FSMCore.SetActive(FSMStates.ASTRAHAN_VIDEO_ON, this);
        Assert.Single(fired.got);
        go.SetActive(false);

        FSMCore.SetActive(FSMStates.ASTRAHAN_SERVER_WAITING, this);
        var go2 = new GameObject();
        var con = go2.AddComponent<AccessOnNetworkPlayerConnected>();
        // usingFsm gates the handler itself on SERVER_CONNECTED, apart from its action's VIDEO_ON
        // gate, still active from above.
        con.usingFsm = true;
        con.fsmStates = new[] { FSMStates.ASTRAHAN_SERVER_CONNECTED };
        var onCon = Act<AcoreAction>(go2, con, FSMStates.ASTRAHAN_VIDEO_ON);
        var dis = go2.AddComponent<AccessOnNetworkPlayerDisconnected>();
        var onDis = Act<AcoreAction>(go2, dis, FSMStates.ASTRAHAN_VIDEO_ON);
        // SendMessage reaches every script on go2, so dis hears the disconnect too; this first
        // connect is ignored because SERVER_CONNECTED is not yet active.
        con.SendMessage("OnPlayerConnected", default(NetworkPlayer), SendMessageOptions.DontRequireReceiver);
        Assert.Empty(onCon.got);
        FSMCore.SetActive(FSMStates.ASTRAHAN_SERVER_CONNECTED, this);
        con.SendMessage("OnPlayerConnected", default(NetworkPlayer), SendMessageOptions.DontRequireReceiver);
        con.SendMessage("OnPlayerDisconnected", default(NetworkPlayer), SendMessageOptions.DontRequireReceiver);
        Assert.Single(onCon.got);
        Assert.Single(onDis.got);
    }

    [Fact]
    public void Extender_RectHelpers()
    {
        var a = new Rect(0, 0, 10, 10);
        // Intersect counts a shared edge (x = 10) but not a gap (x = 11); Contains needs the whole
        // rect inside, so (8, 8, 3, 3), reaching 11, fails.
        Assert.True(a.Intersect(new Rect(10, 0, 5, 5)));
        Assert.False(a.Intersect(new Rect(11, 0, 5, 5)));
        Assert.True(a.Contains(new Rect(2, 2, 3, 3)));
        Assert.False(a.Contains(new Rect(8, 8, 3, 3)));
        // OverlapArea clips to the common part, 8 to 10 on both axes, or gives a zero rect;
        // Multiply scales position and size: (1, 2, 10, 10) times 2 is (2, 4, 20, 20).
        Assert.Equal(new Rect(8, 8, 2, 2), a.OverlapArea(new Rect(8, 8, 3, 3)));
        Assert.Equal(new Rect(0, 0, 0, 0), a.OverlapArea(new Rect(20, 20, 1, 1)));
        Assert.Equal(new Vector3(5, 5, 0), a.GetCenter());
        Assert.Equal(new Rect(2, 4, 20, 20), new Rect(1, 2, 10, 10).Multiply(2));
    }

    [Fact]
    public void ErrorPaths_NoListener_UnknownUnregister_DeadListener_InactiveAction()
    {
        Host.Reset();
        object me = new object();
        // A call with no listener and an unregister of an unknown listener must both pass without
        // throwing.
        Manager.MessageCall(this, "AcoreNobody", 1);
        Manager.MessageUnRegister<int>(me, "AcoreNobody", n => { });

        int calls = 0;
        var dead = new GameObject();
        Manager.AllInOne count = () => calls++;
        // The duplicate registration runs once, and the string listener is skipped for the int 5;
        // once dead is destroyed its listener stops, so calls stays 1.
        Manager.MessageRegister(dead, "AcoreDead", count);
        Manager.MessageRegister(dead, "AcoreDead", count);
        Manager.MessageRegister<string>(me, "AcoreDead", s => calls += 10);
        Manager.MessageCall(this, "AcoreDead", 5);
        UnityEngine.Object.DestroyImmediate(dead);
        Manager.MessageCall(this, "AcoreDead", 5);
        Assert.Equal(1, calls);

        FSMCore.SetActive(FSMStates.ASTRAHAN_SOUND_ON, this);
        var go = new GameObject();
        var h = go.AddComponent<AccessOnClick>();
        // off's only gate state is inactive and none has no gate states: neither runs, even after
        // a frame, and off never enters inAction.
        var off = Act<AcoreAction>(go, h, FSMStates.ASTRAHAN_SOUND_OFF);
        var none = Act<AcoreAction>(go, h);
        h.OnEvent("d");
        Host.Frame();
        Assert.Empty(off.got);
        Assert.Empty(none.got);
        Assert.False(off.inAction);
    }
}
